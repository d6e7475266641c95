/// <summary>
/// Three difficulty levels, Easy to Hard, numbered 0 to 2.
/// </summary>
public enum Difficulty {
	Easy,
	Medium,
	Hard,
}
