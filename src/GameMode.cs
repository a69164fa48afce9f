/// <summary>
/// Starts at 1, so Options.SetGameMode turns 1f into Practice.
/// </summary>
public enum GameMode {
	Practice = 1, Chapters = 2
}
