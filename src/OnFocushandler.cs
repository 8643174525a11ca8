/*
 * Clears the attached InputField's text whenever this object is enabled.
 */
using UnityEngine;using UnityEngine.UI;

public class OnFocushandler : MonoBehaviour
{
    private void OnEnable()
    {
        this.GetComponent<InputField>().text = string.Empty;
    }
}
