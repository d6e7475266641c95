/*
 * Declares an empty abstract reward type and one empty subclass for unlocking a slot.
 */
using UnityEngine;

public abstract class GameReward
{

}

public class UnlockSlotReward : GameReward
{

}
