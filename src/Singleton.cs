using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;
    public static T Instance
    {
        // found again after a scene reload; a destroyed instance (MainGameUI destroys the TutorialManager component after tutorial 4) is kept while no other is found, so Singleton<TutorialManager>.Instance.isFinish keeps working
        get { if (instance == null) instance = FindObjectOfType<T>() ?? instance; return instance; }
    }
}
