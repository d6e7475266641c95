/// <summary>
/// Currency kinds a reward can pay, Gold or Diamonds.
/// </summary>
public enum RewardType
{
    Gold,
    Diamonds,
}
