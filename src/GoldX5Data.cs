/// <summary>
/// Holds the serializable state of a timed five-times gold boost; AddTime extends the remaining
/// time by time with no upper limit and marks it active, and Reset clears both.
/// </summary>
[System.Serializable]
public class GoldX5Data
{
    public int diamondCost;
    public int time;
    public bool isX5Active;
    public float currentCoolDown;

    public GoldX5Data(int diamondCost, int time, bool isX2Active, int currentCoolDown)
    {
        this.diamondCost = diamondCost;
        this.time = time;
        isX5Active = isX2Active;
        this.currentCoolDown = currentCoolDown;
    }

    public void AddTime()
    {
        currentCoolDown += time;
        isX5Active = true;
    }

    public void Reset()
    {
        currentCoolDown = 0;
        isX5Active = false;
    }
}
