/*
 * Fills the booster info popup's name, ID, description and picture from a Booster; BoosterObject
 * calls Setup and then activates the popup.
 */
using UnityEngine;

public class BoosterInforPopup : MonoBehaviour
{
    public UnityEngine.UI.Text boosterName;
    public UnityEngine.UI.Text boosterID;
    public UnityEngine.UI.Text boosterDescription;
    public UnityEngine.UI.Image boosterImage;
    void Start ()
    {
	
	}

    public void Setup(Booster booster)
    {
        boosterName.text = booster.boosterName;
        boosterID.text = booster.ID;
        boosterDescription.text = booster.description;
        boosterImage.sprite = booster.image;
        // Resizes the image to the new sprite's own size.
        boosterImage.SetNativeSize();

    }

}
