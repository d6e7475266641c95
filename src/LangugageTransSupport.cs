using UnityEngine;
using UnityEngine.UI;

public class LangugageTransSupport : MonoBehaviour
{
    Text textGame;
    string originalText;
    private void OnEnable()
    {

    }
}
