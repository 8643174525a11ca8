/*
 * Fills one saved-user card and reacts to clicks on it. A left click logs in again with the stored
 * credentials and, when the server reports the account active, hands off to
 * GameController.GetChannels without refresh. A right click shows the logout object and records
 * the username for GameController.Delete. The server reply is stored on the shared
 * APIhandler.logininfo, so other readers see the result of the latest card clicked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ManageUser : MonoBehaviour, IPointerClickHandler
{
    private USERDATA userdata;

    [SerializeField]
    private Text nickname_text;
    [SerializeField]
    private Text Url_txt;
    [SerializeField]
    private Text userName_text;

    [SerializeField]
    private Text CreationData;

    /// <summary>
    /// The Button's onClick listeners are removed, so clicks on the card are handled by
    /// OnPointerClick. The creation text puts the server time on its own line.
    /// </summary>
    public void Init(USERDATA userdata)
    {
        this.userdata = userdata;
        this.GetComponent<Button>().onClick.RemoveAllListeners();
        nickname_text.text = userdata.user_info.nickName;
        Url_txt.text = "URL : " + userdata.server_info.url;
        userName_text.text = "Username : " + userdata.user_info.username;
        CreationData.text = "Created at " + System.Environment.NewLine + userdata.server_info.time_now;
    }

    IEnumerator Login()
    {
        WWWForm form = new WWWForm();
        // Credentials are percent-encoded with EscapeDataString so characters such as & or = can't
        // break the query. The protocol string is used as stored, unlike in CreateURL.
        string url = userdata.server_info.server_protocol + "://" +
                     userdata.server_info.url + ":" +
                     userdata.server_info.port + "/" +
                     GameController.Instance.APIhandlerInstance.loginApi + "username=" + System.Uri.EscapeDataString(userdata.user_info.username) + "&password=" + System.Uri.EscapeDataString(userdata.user_info.password);
        using (WWW www = new WWW(url))
        {

            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {

                GameController.Instance.APIhandlerInstance.logininfo = JsonUtility.FromJson<USERDATA>(www.text);
                // auth 0 means the login was rejected. Otherwise status decides: "Expired" and any
                // other value that isn't "Active" show an error, the latter with the server's
                // message, and only "Active" continues.
                if (GameController.Instance.APIhandlerInstance.logininfo.user_info.auth == 0)
                {
                    ErrorManager.Instance.showError("Invalid Username or Password ! please try again");
                    yield return www.error;
                }
                else
                {
                    if (GameController.Instance.APIhandlerInstance.logininfo.user_info.status == "Expired")
                    {
                        ErrorManager.Instance.showError("Your account status has expired!");
                        yield return www.error;
                    }
                    else if (GameController.Instance.APIhandlerInstance.logininfo.user_info.status != "Active")
                    {
                        ErrorManager.Instance.showError(GameController.Instance.APIhandlerInstance.logininfo.user_info.message);
                        yield return www.error;
                    }
                    else
                    {
                        GameController.Instance.GetChannels(userdata.user_info.username, CreateURL(), false);
                    }
                }
            }
            else
            {
                ErrorManager.Instance.showError(www.error);
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            // A left click runs the login coroutine; a right click only prepares deletion and
            // doesn't delete anything.
            StartCoroutine(Login());
        }else if (eventData.button == PointerEventData.InputButton.Right)
        {
            GameController.Instance.logout.SetActive(true);
            GameController.Instance.currentDeleteUser= userdata.user_info.username;
        }

    }

    /// <summary>
    /// Maps only "http" to http and everything else to https, like GameController.CreateClientUrl
    /// but for this card's user.
    /// </summary>
    private string CreateURL()
    {
        if (userdata.server_info.server_protocol == "http")
        {
            return "http://" +
                 userdata.server_info.url + ":" +
                 userdata.server_info.port;
        }else
        {
            return "https://" +
                 userdata.server_info.url + ":" +
                 userdata.server_info.port;
        }
    }
}
