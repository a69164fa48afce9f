/// <summary>
/// Two languages, Eng and Russ, with default values 0 and 1.
/// </summary>
public enum GameLanguage {
	Eng, Russ
}
