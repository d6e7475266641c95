/// <summary>
/// Enum with two values, one and two, numbered 0 and 1.
/// </summary>
public enum TestEnum
{
    one,
    two
}
