/*
 * Drives the game end to end: each test sets Data.level, builds the scene through Game, runs
 * Engine frames and reads the board back through sprite names, slot positions, rotation and
 * TableroBehavior's static fields. Game.Next runs the first frame, so Start has laid out the
 * pieces before a test goes on.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The board keeps its state in static members, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each thing the game does, through the scene and the input of the start.
public class GameTests {
	/// <summary>
	/// The level is set before the load, since the first frame lays out that level's picture.
	/// </summary>
	static TableroBehavior Begin(int level) {
		Data.level = level;
		Game.Next();
		return Game.board;
	}

	[Fact]
	public void StartLaysThePicturesPiecesOnAGridOnePieceApartAtAnyScale() {
		Data.level = 1;
		TableroBehavior board = Game.Load();
		// The world scale here is 6, yet slot c still sits at (c % 3 - 1, 1 - c / 3); slot 5, for
		// one, is at (1, 0).
		board.transform.localScale = new Vector3(2, 2, 1);
		board.transform.parent.localScale = new Vector3(3, 3, 1);
		Engine.Frame();
		for (int c = 0; c < 9; c++) {
			Assert.Equal("1-" + c, Game.SpriteName(c));
			Assert.Equal(c % 3 - 1, Game.Slot(c).localPosition.x, 4);
			Assert.Equal(1 - c / 3, Game.Slot(c).localPosition.y, 4);
		}
		Assert.Equal("hint 1", Game.HintName());
	}

	[Fact]
	public void ShuffleAfterOneSecondHidesTheLastPieceAndLeavesOneGap() {
		Begin(0);
		Transform last = Game.PieceOn(8);
		// Waiting 0.9 s keeps the clock short of the one-second shuffle, and the next 0.2 s passes
		// it.
		Game.Wait(0.9f);
		Assert.All(Enumerable.Range(0, 9), c => Assert.Equal("0-" + c, Game.SpriteName(c)));
		Game.Wait(0.2f);
		Assert.False(last.gameObject.activeSelf);
		Assert.Null(last.parent);
		string[] names = Enumerable.Range(0, 9).Select(Game.SpriteName).ToArray();
		Assert.Equal(Enumerable.Range(0, 8).Select(c => "0-" + c), names.Where(s => s != ".").OrderBy(s => s));
		Assert.Equal(".", names[TableroBehavior.freePositionId]);
		Assert.Equal(Game.Slot(TableroBehavior.freePositionId).localPosition.x, TableroBehavior.freeX);
		Assert.Equal(Game.Slot(TableroBehavior.freePositionId).localPosition.y, TableroBehavior.freeY);
	}

	[Fact]
	public void DragTiltsAtMostFifteenDegreesAndReleaseEasesBackOverTenFrames() {
		Transform board = Begin(0).transform;
		Game.Drag(100, 40);
		// The y tilt of -5 reads back wrapped into 0 to 360, as 355.
		Assert.Equal(2, board.eulerAngles.x, 3);
		Assert.Equal(355, board.eulerAngles.y, 3);
		Game.Drag(1000, -1000);
		// Both axes stop at -15, read back as 345, however far the mouse goes.
		Assert.Equal(345, board.eulerAngles.x, 3);
		Assert.Equal(345, board.eulerAngles.y, 3);
		Game.Release();
		// The release frame already brings x to 350, that is -10, and ten more frames reach 0.
		Assert.Equal(350, board.eulerAngles.x, 3);
		for (int i = 0; i < 10; i++) Engine.Frame();
		Assert.Equal(0, board.eulerAngles.x, 3);
		Assert.Equal(0, board.eulerAngles.y, 3);
	}

	[Fact]
	public void ClickMovesOnlyAPieceNextToTheGapAndMovesTheGap() {
		Begin(0);
		Game.Wait(1);
		int gap = TableroBehavior.freePositionId;
		string before = Game.Show();
		// A piece that is not beside the gap must not move, so the whole printout stays the same.
		Game.Click(Enumerable.Range(0, 9).First(n => n != gap && TableroBehavior.SetFreeDirection(n) == 0));
		Assert.Equal(before, Game.Show());
		int next = Enumerable.Range(0, 9).First(n => TableroBehavior.SetFreeDirection(n) != 0);
		string piece = Game.SpriteName(next);
		Game.Click(next);
		Assert.Equal(piece, Game.SpriteName(gap));
		Assert.Equal(".", Game.SpriteName(next));
		Assert.Equal(next, TableroBehavior.freePositionId);
		Assert.Equal(Game.Slot(next).localPosition.x, TableroBehavior.freeX);
		Assert.Equal(Game.Slot(next).localPosition.y, TableroBehavior.freeY);
	}

	[Fact]
	public void SetFreeDirectionNamesTheSideOfTheGapOnlyForItsNeighbours() {
		TableroBehavior.freePositionId = 4;
		// With the gap at 4, the slot above answers 3, left 2, right 4 and below 1, and all others
		// 0.
		Assert.Equal(new[] { 0, 3, 0, 2, 0, 4, 0, 1, 0 }, Enumerable.Range(0, 9).Select(TableroBehavior.SetFreeDirection));
		TableroBehavior.freePositionId = 3;
		// Slots 2 and 3 are consecutive numbers but sit on different rows.
		Assert.Equal(0, TableroBehavior.SetFreeDirection(2));
	}

	[Fact]
	public void TheMoveThatSolvesTheBoardWinsAndTheLastPictureWrapsToTheFirst() {
		TableroBehavior board = Begin(1);
		Transform[] pieces = Enumerable.Range(0, 9).Select(Game.PieceOn).ToArray();
		Game.Wait(1);
		for (int c = 0; c < 8; c++) {
			// Pieces 0 to 6 go home, piece 7 onto slot 8 and the gap to 7, so one click on 8
			// solves the board.
			pieces[c].parent = Game.Slot(c == 7 ? 8 : c);
			pieces[c].GetComponent<PieceBehavior>().SetParent();
		}
		TableroBehavior.freePositionId = 7;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Game.Click(8);
		Assert.Equal("1-7", Game.SpriteName(7));
		Assert.Equal(Game.Slot(8), pieces[8].parent);
		Assert.True(pieces[8].gameObject.activeSelf);
		Assert.True(board.soundEnd.isPlaying);
		Assert.Contains("LevelComplete", output.ToString());
		Assert.True(board.winPopup.activeSelf);
		Assert.Equal(0, Data.level);
	}

	[Fact]
	public void SpaceWinsAtOnceOnAShuffledBoard() {
		TableroBehavior board = Begin(0);
		Game.Wait(1);
		Game.Space();
		Assert.True(board.winPopup.activeSelf);
		Assert.True(board.soundEnd.isPlaying);
		Assert.Equal(1, Data.level);
	}

	[Fact]
	public void TheSceneLoadedAgainAfterAWinShowsTheNextPicture() {
		Begin(0);
		// Space wins even before the shuffle, and Next then loads level 1.
		Game.Space();
		Game.Next();
		Assert.Equal("1-4", Game.SpriteName(4));
		Assert.Equal("hint 1", Game.HintName());
	}
}
