using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StoryLine : MonoBehaviour
{
    public List<string> contents; 
    public int ID;
    private int index;
    public Text textContent;
    public TutorialManager tutorialManager;
    public Button closeButton;

    private void OnEnable()
    {
        // Each enable restarts from the first line, so contents must not be empty. The close
        // button shows at once when that line is also the last.
        index = 0;
        textContent.text = contents[index];
        if (closeButton)
        {
            closeButton.gameObject.SetActive(index == contents.Count-1);
        }
    }

    public void Next()
    {
        index += 1;
        // The close button appears only on the last line.
        if (index == contents.Count-1 && closeButton)
        {
            closeButton.gameObject.SetActive(true);
        }
        // Advancing past the last line ends the story with this ID and hides the dialog.
        if (index > contents.Count-1)
        {
            MMEventManager.TriggerEvent(new MMEndStoryLine(ID));
            gameObject.SetActive(false);
        }
        else
        {
            textContent.text = contents[index];
        }
    }

}
