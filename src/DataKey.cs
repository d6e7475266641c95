/// <summary>
/// String keys under which DataLoadSupport registers and loads entries in the data service, and
/// under which ShopUI and ServiceCenter read them back. Each value equals its constant's name,
/// except X2DATA and X5DATA.
/// </summary>
public static class DataKey
{
	public const string CAT_PRICE = "CAT_PRICE";
    public const string CAT_DATA_COLLECTION = "CAT_DATA_COLLECTION";
    public const string LEVEL_ARCHIVERMENT = "LEVEL_ARCHIVERMENT";
	public const string PLAYER_DATA = "PLAYER_DATA";
    public const string MERGE_EXP = "MERGE_EXP";
	public const string SLOT_DATA = "SLOT_DATA";
	public const string TEMPLATE = "TEMPLATE";
	public const string X2DATA = "X2_DATA";
	public const string X5DATA = "X5_DATA"; 
    public const string MiSSION_COLLECTION = "MiSSION_COLLECTION";
    public const string BOOSTER_COLLECTION = "BOOSTER_COLLECTION";
    public const string MISSION_DATA = "MISSION_DATA";

}
