using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;
    public static T Instance
    {
        // Found again after a scene reload. A destroyed instance is kept while none other is found:
        // MainGameUI destroys TutorialManager after tutorial 4, and its isFinish is still called.
        get { if (instance == null) instance = FindObjectOfType<T>() ?? instance; return instance; }
    }
}
