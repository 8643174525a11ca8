/*
 * Gives access to the login fields and search boxes and shows user details. It also moves the
 * video image between its own parent and a full-screen panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
    public Toggle toggleCheckbox;
    public Sprite[] check_uncheck;
    public bool blnSearch;
    public bool blnSearchMovie;
    public InputField channelSearchBox;
    public InputField movieSearchBox;

    [SerializeField] private InputField userName, password, link, nickName;
    [SerializeField] private GameObject manageUsersButton;
    [SerializeField] private Text loggedInText, expDateText;
    [SerializeField] private Image fullScreenPanel;

    private Transform playerParent;

    public string UserName() => userName.text;

    public string Password() => password.text;

    public string Link() => link.text;

    public string NickName() => nickName.text;

    public void ManageUserVisiablity(bool visible) => manageUsersButton.SetActive(visible);

    public void SetLoggedIn(string nickName) => loggedInText.text = nickName;

    /// <summary>
    /// exp_date must be Unix seconds as text, since null, empty or non-numeric text makes
    /// long.Parse throw. The month name follows the current culture.
    /// </summary>
    public void SetExpDate(string exp_date) => expDateText.text = DateTimeOffset.FromUnixTimeSeconds(long.Parse(exp_date)).ToString("dd MMM yyyy");

    public void ShowHideSearchBox(bool show) => channelSearchBox.gameObject.SetActive(show);

    public void ShowHideMovieSearchBox(bool show) => movieSearchBox.gameObject.SetActive(show);

    /// <summary>
    /// Clears both the channel and the movie search box.
    /// </summary>
    public void ClearChannelSearchBox()
    {
        channelSearchBox.text = string.Empty;
        movieSearchBox.text = string.Empty;
    }

    public void PlayToFullScreenToggle(bool fullScreen, RectTransform playerImage, GameObject exitIndicator)
    {
        // The parent is saved only on entering full screen, and leaving restores the last saved
        // parent. Calls must therefore alternate starting with an entry, because two entries in a
        // row save the full-screen panel itself.
        if (fullScreen)
        {
            playerParent = playerImage.parent;
        }
        playerImage.SetParent(fullScreen ? fullScreenPanel.transform : playerParent);
        exitIndicator.SetActive(fullScreen);
    }
}
