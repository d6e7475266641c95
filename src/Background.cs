using UnityEngine;

public class Background : MonoBehaviour
{
    public GameObject rock;
    // Start is called before the first frame update
    void Start()
    {
        var screenWidth = CameraCache.Main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height)).x;
        var screenHeight = CameraCache.Main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height)).y;
        // screenWidth is the world x of the screen's right edge, so the rock sits 0.7 units beyond
        // it.
        rock.transform.SetX(screenWidth + 0.7f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
