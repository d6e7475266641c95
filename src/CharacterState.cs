/// <summary>
/// Character states, traveling, idle or resting, numbered 0 to 2.
/// </summary>
public enum CharacterState
{
    Travel,
    Idle,
    Rest,
}
