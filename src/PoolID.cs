/// <summary>
/// Pool identifiers for drop, merge, unlock, coin and cat objects, plus None.
/// </summary>
public enum PoolID
{
    DropCat,
    MergeCat,
    UnlockCat,
    CollectCoin,
    Cat,
    None
}
