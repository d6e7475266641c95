/// <summary>
/// String keys for object references; each value equals its constant's name.
/// </summary>
public static class ObjectKey
{
    public const string PICKAXE = "PICKAXE";
    public const string GEMMANAGER = "GEMMANAGER";
}
