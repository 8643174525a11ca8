/*
 * Shows a message in a popup; Instance is set in Awake, and each showError replaces the previous
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ErrorManager : MonoBehaviour
{
    public static ErrorManager Instance;

    [SerializeField] private GameObject ErrorPopup;
    [SerializeField] private Text ErrorText;

    private void Awake() => Instance = this;

    public void showError(string message)
    {
        ErrorText.text = message;
        ErrorPopup.SetActive(true);
    }
}
