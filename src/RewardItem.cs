/// <summary>
/// Reward kinds: gems, gold, and normal or gem spots.
/// </summary>
public enum RewardItem
{
    Gem,
    Gold,
    NormalSpot,
    GemSpot,
}
