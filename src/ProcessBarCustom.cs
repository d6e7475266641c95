using UnityEngine;
using UnityEngine.UI;

public class ProcessBarCustom : MonoBehaviour {
    public Image bar;

    /// <summary>
    /// process runs from 0 (empty) to 1 (full).
    /// </summary>
    public void SetCurrentProcess(float process) {
        bar.fillAmount = process;
    }
}
