using UnityEngine;

/// <summary>
/// Shows the HUD buttons that MainGameUI keeps hidden until their feature unlocks.
/// </summary>
public class FeatureHighlight : MonoBehaviour {
    public GameObject shopButton, x2Button, missionButton, homeButton;

    public void UnlockShop() {
        shopButton.SetActive(true);
    }

    public void UnlockGoldX2() {
        x2Button.SetActive(true);
    }

    public void UnlockMission() {
        missionButton.SetActive(true);
    }

    public void UnlockRoom() {
        homeButton.SetActive(true);
    }
}
