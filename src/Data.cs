/// <summary>
/// Game state that outlives a scene: the picture being played.
/// </summary>
public class Data {
	public static int level = 0;
}
