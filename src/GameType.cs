/// <summary>
/// Numbered from 1, so Options.SetGameType indexes its codes at value minus one.
/// </summary>
public enum GameType {
	Find_Pair = 1, Find_Answer, Find_Equation, True_or_False, More_less_or_Equals
}
