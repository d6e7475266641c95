/*
 * On enable, places this object at the shop button's position plus a fixed offset. If a canvas is
 * set, it also scales the object to 85% of that canvas's scale factor.
 */
using UnityEngine;

public class FollowShop : MonoBehaviour
{
    public Vector3 changePosition;
    public Canvas canvas;
    public GameObject shopBtn;

    private void OnEnable() {
        this.transform.position = shopBtn.transform.position + changePosition;
        if (canvas) {
            this.transform.ScaleByXY(canvas.scaleFactor * 0.85f, canvas.scaleFactor * 0.85f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
