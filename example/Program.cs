// The start: does the engine's part for the game's scripts. It builds the scene that the game's scene
// file would hold, runs frames and turns typed commands into the mouse and keys.
using System;
using System.Globalization;
using UnityEngine;

public static class Game {
	public static TableroBehavior board;

	// Drops the scene that ran before and builds a new one; its first frame has not run yet.
	public static TableroBehavior Load() {
		Engine.Unload();
		board = Child(new GameObject("Root"), "Board").AddComponent<TableroBehavior>();
		Child(board.gameObject, "Hint").AddComponent<SpriteRenderer>();
		GameObject prefab = new GameObject("Piece");
		prefab.AddComponent<PieceBehavior>();
		Child(prefab, "SpriteChild").AddComponent<SpriteRenderer>();
		board.prefab = prefab.transform;
		board.sprites = new Sprite[18];
		for (int i = 0; i < board.sprites.Length; i++) {
			board.sprites[i] = new Sprite { name = i / 9 + "-" + i % 9 };
		}
		board.hintSprites = new[] { new Sprite { name = "hint 0" }, new Sprite { name = "hint 1" } };
		board.winPopup = new GameObject("WinPopup");
		board.winPopup.SetActive(false);
		board.soundEnd = new GameObject("SoundEnd").AddComponent<AudioSource>();
		return board;
	}

	static GameObject Child(GameObject parent, string name) {
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	public static void Next() {
		Load();
		Engine.Frame();
	}

	public static Transform Slot(int n) {
		return board.transform.FindChild("Position" + n);
	}

	// The piece shown on slot n, or null on the gap.
	public static Transform PieceOn(int n) {
		foreach (Transform piece in Slot(n)) {
			if (piece.gameObject.activeSelf) return piece;
		}
		return null;
	}

	public static string SpriteName(int n) {
		Transform piece = PieceOn(n);
		return piece == null ? "." : piece.FindChild("SpriteChild").GetComponent<SpriteRenderer>().sprite.name;
	}

	public static string HintName() {
		return board.transform.FindChild("Hint").GetComponent<SpriteRenderer>().sprite.name;
	}

	// The mouse goes down on slot n, whose piece gets OnMouseDown, and up again the next frame.
	public static void Click(int n) {
		Input.mouseHeld = true;
		Transform piece = PieceOn(n);
		if (piece != null) piece.gameObject.SendMessage("OnMouseDown");
		Engine.Frame();
		Release();
	}

	// The mouse goes down, then is held dx, dy pixels away.
	public static void Drag(float dx, float dy) {
		Input.mousePosition = Vector3.zero;
		Input.mouseHeld = true;
		Engine.Frame();
		Input.mousePosition = new Vector3(dx, dy, 0);
		Engine.Frame();
	}

	public static void Release() {
		Input.mouseHeld = false;
		Engine.Frame();
	}

	public static void Space() {
		Input.keyDown = KeyCode.Space;
		Engine.Frame();
	}

	public static void Wait(float seconds) {
		for (float end = Engine.time + seconds; Engine.time < end; ) Engine.Frame();
	}

	public static string Show() {
		string text = "";
		for (int n = 0; n < 9; n++) {
			text += SpriteName(n).PadRight(5) + (n % 3 == 2 ? "\n" : "");
		}
		Vector3 r = board.transform.eulerAngles;
		return text + "hint: " + HintName() + ", level: " + Data.level
			+ string.Format(CultureInfo.InvariantCulture, ", rotation: ({0:0.##}, {1:0.##})", r.x, r.y)
			+ ", win popup: " + (board.winPopup.activeSelf ? "shown" : "hidden")
			+ ", end sound: " + (board.soundEnd.isPlaying ? "played" : "not played");
	}
}

public static class Program {
	const string Commands = "commands: click N (slot 0 top left to 8 bottom right), drag DX DY, release, space, wait S, next, quit";

	public static void Main() {
		Game.Next();
		Console.WriteLine(Commands + "\n" + Game.Show());
		for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit"; ) {
			Console.WriteLine(Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) ? Game.Show() : Commands);
		}
	}

	// Plays one command; false when the words are no command.
	static bool Run(string[] words) {
		float[] numbers = new float[words.Length];
		for (int i = 1; i < words.Length; i++) {
			if (!float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i])) return false;
		}
		string command = words.Length == 0 ? "" : words[0] + " " + (words.Length - 1);
		if (command == "click 1" && numbers[1] >= 0 && numbers[1] <= 8 && numbers[1] % 1 == 0) Game.Click((int)numbers[1]);
		else if (command == "drag 2") Game.Drag(numbers[1], numbers[2]);
		else if (command == "release 0") Game.Release();
		else if (command == "space 0") Game.Space();
		else if (command == "wait 1" && numbers[1] >= 0) Game.Wait(numbers[1]);
		else if (command == "next 0") Game.Next();
		else return false;
		return true;
	}
}
