/// <summary>
/// What a finished rewarded ad grants: score, time or life.
/// </summary>
public enum RewardType {
	Score, Time, Life
}
