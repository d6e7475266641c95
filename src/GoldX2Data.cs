/// <summary>
/// Holds the serializable state of a timed double-gold boost: the remaining time in
/// currentCoolDown, the amount each use adds, a cap and an active flag. AddTime and SetTime both
/// clamp to maxTime and switch the boost on; Reset clears both.
/// </summary>
[System.Serializable]
public class GoldX2Data
{
    public int diamondCost;
    public int time;
    public bool isX2Active;
    public float currentCoolDown;
    public float maxTime;

    public GoldX2Data(int diamondCost, int time, bool isX2Active, int currentCoolDown, float maxTime)
    {
        this.diamondCost = diamondCost;
        this.time = time;
        this.isX2Active = isX2Active;
        this.currentCoolDown = currentCoolDown;
        this.maxTime = maxTime;
    }

    public void AddTime()
    {
        // Example: time 300, maxTime 900 and currentCoolDown 800 give 1100, which is clamped to
        // 900.
        currentCoolDown += time;
        
        if (currentCoolDown > maxTime)
        {
            currentCoolDown = maxTime;
        }

        isX2Active = true;
    }

    public void SetTime(int newTime)
    {
        currentCoolDown = newTime;
        
        if (currentCoolDown > maxTime)
        {
            currentCoolDown = maxTime;
        }

        isX2Active = true;
    }

    public void Reset()
    {
        currentCoolDown = 0;
        isX2Active = false;
    }
}
