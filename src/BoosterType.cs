/// <summary>
/// Booster kinds: one for fishing earnings, one for shop discounts.
/// </summary>
public enum BoosterType
{
    FishingEarning,
    ShopDiscount,
}
