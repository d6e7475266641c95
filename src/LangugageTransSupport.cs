/*
 * Translates a UI Text on each enable. It always starts from the text captured on the first
 * enable, so a second enable never re-translates translated text.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangugageTransSupport : MonoBehaviour
{
    Text textGame;
    string originalText;
    private void OnEnable()
    {
        if (textGame == null)
        {
            textGame = GetComponent<Text>();
            originalText = textGame.text;
        }
        textGame.text = LanguageManager.Instance.Text(originalText);
    }
}
