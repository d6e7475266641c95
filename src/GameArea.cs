/// <summary>
/// Two play areas, Yard and Room, numbered 0 and 1.
/// </summary>
public enum GameArea {
	Yard,
	Room,
}
