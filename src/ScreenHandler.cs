/*
 * Switches between five panels so that only one is active, and builds tile lists in them. These
 * are one tile per saved user, category tiles for the dashboard views, and channel, movie or
 * series tiles for CurrentCategories filtered by a search box. Each list is cleared before it is
 * rebuilt.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ScreenHandler : MonoBehaviour
{
    public GameObject ExitPopup;
    public string strPanelHeading;

    [SerializeField] private GameObject LoginPanel, LoginPanelClient, ManageUserPanel, DashBoard, ListPanel;
    [SerializeField] private Text PanelHeading;
    [SerializeField] private ManageUser UserTilePrefab;
    [SerializeField] private Button ItemPrefab;

    GameController controller => GameController.Instance;

    void ShowPanel(GameObject panel)
    {
        // A panel outside these five hides all of them.
        foreach (GameObject screen in new GameObject[] { LoginPanel, LoginPanelClient, ManageUserPanel, DashBoard, ListPanel })
        {
            screen.SetActive(screen == panel);
        }
    }

    public void OpenLoginPanel() => ShowPanel(LoginPanel);

    public void OpenLoginPanelClient() => ShowPanel(LoginPanelClient);

    public void ShowDashBoard() => ShowPanel(DashBoard);

    public void LoginSuccessful()
    {
        ShowPanel(ManageUserPanel);
        ClearList(ManageUserPanel.transform);
        foreach (USERDATA user in DataHandler.GetUsersdata().Values)
        {
            // Users are read from disk again each time, so the list shows every stored account.
            Instantiate(UserTilePrefab, ManageUserPanel.transform).Init(user);
        }
    }

    public void ClearList(Transform list)
    {
        foreach (Transform tile in list)
        {
            Destroy(tile.gameObject);
        }
    }

    public void CreateTile(Transform list, string text, UnityAction onClick)
    {
        // The prefab must carry a Text on the same object as its Button, as the label is set
        // through GetComponent<Text>.
        Button tile = Instantiate(ItemPrefab, list);
        tile.GetComponent<Text>().text = text;
        tile.onClick.AddListener(onClick);
    }

    void CreateTile(string category, string name, InputField searchBox, UnityAction onClick)
    {
        // Case-insensitive substring match within the current category only: search text "news"
        // keeps "World News HD", and an empty box keeps every item.
        if (category == controller.CurrentCategories.category_id && name.ToLower().Contains(searchBox.text.ToLower()))
        {
            CreateTile(ListPanel.transform, name, onClick);
        }
    }

    ServerAPIDATA ShowList(string heading)
    {
        strPanelHeading = heading;
        PanelHeading.text = heading;
        ShowPanel(ListPanel);
        ClearList(ListPanel.transform);
        return controller.CurrentUserChannels;
    }

    public void OpenChannelListPanel(Categories category)
    {
        // Set before the list is built, because the tile filter reads it.
        controller.CurrentCategories = category;
        foreach (AvailableChannel channel in ShowList("LIVE").available_channele_LiveStream)
        {
            // Live channel tiles, like series tiles, get no click action.
            CreateTile(channel.category_id, channel.name, controller.UIControllerInstance.channelSearchBox, null);
        }
    }

    public void OpenMovieListPanel(Categories category, frame8.ScrollRectItemsAdapter.IPTVScroolView_MovieCategory iptv, TypeOfChannels typeOfChannels)
    {
        controller.CurrentCategories = category;
        // Movies build the movie list; any other type builds the series list.
        if (typeOfChannels == TypeOfChannels.Movies)
        {
            Call_CreateMovieListbyCategory();
        }
        else
        {
            Call_CreateSeriesStreambyCategory();
        }
    }

    public void Call_CreateMovieListbyCategory()
    {
        foreach (AvailableChannel movie in ShowList("MOVIES").available_channele_Movie)
        {
            // Each foreach iteration has its own movie variable, so every tile requests details
            // for its own stream_id.
            CreateTile(movie.category_id, movie.name, controller.UIControllerInstance.movieSearchBox, () => controller.CallMovieInfo(movie.stream_id.ToString()));
        }
    }

    public void Call_CreateSeriesStreambyCategory()
    {
        foreach (AvailableChannel_Stream series in ShowList("SERIES").available_channels_SeriesStream)
        {
            CreateTile(series.category_id, series.name, controller.UIControllerInstance.movieSearchBox, null);
        }
    }

    // Not written: see the README.
    public void CallCreateEpisodeListPanel(bool isEpisode)
    {
    }
}
