/*
 * Talks to the panel's player_api.php through Get, a coroutine that fetches its URLs one at a
 * time. Get hands all bodies, in URL order, to a callback, or stops at the first failure and shows
 * its error. Login_Method checks the account, stores it and asks the controller for channels.
 * GetUserChannels loads six lists into one cached ServerAPIDATA and reports success, and
 * Movie_Info returns an unstarted request for one movie.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class APIhandler : MonoBehaviour
{
    public string loginApi = "player_api.php?";
    public USERDATA logininfo;

    GameController controller => GameController.Instance;

    public void Login_Method(string username, string password, string link, string nickName)
    {
        Loader.Instance.LoaderActivation();
        StartCoroutine(Get(answers =>
        {
            logininfo = JsonUtility.FromJson<USERDATA>(answers[0]);
            user_info user = logininfo.user_info;
            // Checks run in order: auth 0 means rejected credentials, then an Expired status, then
            // any status other than Active shows the server's message.
            string error = user.auth == 0 ? "Invalid Username or Password ! please try again" : user.status == "Expired" ? "Your account status has expired!" : user.status != "Active" ? user.message : null;
            if (error != null)
            {
                ErrorManager.Instance.showError(error);
                return;
            }
            user.nickName = nickName;
            Dictionary<string, USERDATA> userdata = DataHandler.GetUsersdata();
            // Keyed by the typed username, so logging in again replaces that user's stored entry
            // instead of adding another.
            userdata[username] = logininfo;
            DataHandler.SaveUsersdata(userdata);
            PlayerPrefs.SetInt("PlayerLoginOnce", controller.UIControllerInstance.toggleCheckbox.isOn ? 1 : 0);
            controller.GetChannels(username, link, false);
        }, Api(link, username, password)));
    }

    public void GetUserChannels(string username, string password, string URL)
    {
        string api = Api(URL, username, password) + "&action=";
        StartCoroutine(Get(answers =>
        {
            ServerAPIDATA channels = new ServerAPIDATA();
            channels.username = username;
            // Each index matches the position of its action in the URL list below, so the two
            // orders must change together.
            channels.categories_LiveStream = Items<Categories>(answers[0]);
            channels.available_channele_LiveStream = Items<AvailableChannel>(answers[1]);
            channels.categories_Movie = Items<Categories>(answers[2]);
            channels.available_channele_Movie = Items<AvailableChannel>(answers[3]);
            channels.categories_Series = Items<Categories>(answers[4]);
            channels.available_channels_SeriesStream = Items<AvailableChannel_Stream>(answers[5]);
            DataHandler.SaveChannelInfo(channels);
            controller.CurrentUserChannels = channels;
            controller.Call_LoginSuccessful();
        }, api + "get_live_categories", api + "get_live_streams", api + "get_vod_categories", api + "get_vod_streams", api + "get_series_categories", api + "get_series"));
    }

    public IEnumerator Movie_Info(string streamId)
    {
        // Nothing is fetched until the caller starts the returned enumerator as a coroutine.
        return Get(answers =>
        {
            controller.currentMovieInfo = JsonUtility.FromJson<Movie_INFO>(answers[0]);
            controller.Call_MovieInfoGetSuccesFully();
        }, UserApi() + "get_vod_info&vod_id=" + streamId);
    }

    // Not written: see the README.
    public void CallGetSeries_Channel(string seriesId, bool isEpisode)
    {
    }

    /// <summary>
    /// Escaping keeps characters such as &amp; or spaces inside the username and password values;
    /// the link is used as given.
    /// </summary>
    string Api(string link, string username, string password) => link + "/" + loginApi + "username=" + System.Uri.EscapeDataString(username) + "&password=" + System.Uri.EscapeDataString(password);

    string UserApi() => Api(controller.CreateClientUrl(), controller.CurrentUserData.user_info.username, controller.CurrentUserData.user_info.password) + "&action=";

    /// <summary>
    /// Wraps a bare JSON array as {"items":[...]} so it can be read into JsonList&lt;T&gt;, since
    /// JsonUtility only reads an object at the top level.
    /// </summary>
    List<T> Items<T>(string array) => JsonUtility.FromJson<JsonList<T>>("{\"items\":" + array + "}").items;

    IEnumerator Get(UnityAction<string[]> done, params string[] urls)
    {
        string[] answers = new string[urls.Length];
        for (int i = 0; i < urls.Length; i++)
        {
            using (WWW www = new WWW(urls[i]))
            {
                yield return www;
                answers[i] = www.text;
                // On failure done is never called and later URLs are skipped; with no URLs done
                // gets an empty array at once.
                if (!string.IsNullOrEmpty(www.error))
                {
                    Loader.Instance.Loaderdeactivation();
                    ErrorManager.Instance.showError(www.error);
                    yield break;
                }
            }
        }
        Loader.Instance.Loaderdeactivation();
        done(answers);
    }
}
