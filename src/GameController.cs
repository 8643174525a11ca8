/*
 * Drives the app's login, user switching and content loading as a scene-wide singleton that other
 * scripts reach through Instance. Saved users and cached channel data come from DataHandler.
 * GetChannels either restores a user's cached lists or clears the cache and asks APIhandler to
 * fetch them, and listeners learn of completion through the LoginSuccessful,
 * MovieInfoGetSuccesFully and SeriesInfoGetSuccessFully events. Panel changes go to ScreenHandler
 * and widget changes to UIController, while search and next/previous handlers branch on
 * ScreenHandler.strPanelHeading. The Escape key and ToggleFullScreen share the funscreen flags for
 * leaving fullscreen playback.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake, so reads made before this object's Awake see null.
    /// </summary>
    public static GameController Instance;
    public delegate void GameHandler();
    public event GameHandler LoginSuccessful;
    public delegate void UserDelete(USERDATA userdata);
    public event UserDelete DeleteUserSuccessful;
    public event GameHandler MovieInfoGetSuccesFully;
    public event GameHandler SeriesInfoGetSuccessFully;
    /// <summary>
    /// Win32 imports used by MinimizeApplication; user32.dll resolves only on Windows.
    /// </summary>
    [DllImport("user32.dll")]
    static extern bool ShowWindow(IntPtr hwnd, int nCmdShow);

    [DllImport("user32.dll")]
    static extern IntPtr GetActiveWindow();

    public bool clearPlayerPrefs = false;

    public UIController UIControllerInstance;

    public APIhandler APIhandlerInstance;

    public ScreenHandler ScreenHandlerInstance;

    /// <summary>
    /// Filled by GetChannels from the saved users dictionary; CreateClientUrl and
    /// UpdateMovieLiveSeries read its server and user info.
    /// </summary>
    [HideInInspector]
    public USERDATA CurrentUserData;
    [HideInInspector]
    public ServerAPIDATA CurrentUserChannels;

    [HideInInspector]
    public Categories CurrentCategories;

    [HideInInspector]
    public AvailableChannel currentAvailableChannel;

    public AvailableChannel_Stream currentAvailableChannel_Stream;

    public Episode currentEpisodes;

    public string LiveVideoPlayAPI;

    public string LiveVideoPlayLink;
    public GameObject FullScreenExitIndicator_Live;
    /// <summary>
    /// Fullscreen flags flipped by ToggleFullScreen; Update reads them to decide whether Escape
    /// leaves fullscreen or opens the exit popup.
    /// </summary>
    public bool funscreen_Live = false;

    public GameObject FullScreenExitIndicator_Mov;
    public bool funscreen_Mov = false;

    public GameObject umpPlayerObj_Mov;
    public GameObject umpRawImage_Mov;

    public Movie_INFO currentMovieInfo;

    /// <summary>
    /// Username of the card last right-clicked in ManageUser; Delete removes this key from the
    /// saved users.
    /// </summary>
    public string currentDeleteUser;

    /// <summary>
    /// Activated by ManageUser when a user card is right-clicked.
    /// </summary>
    public GameObject logout;

    public int channelIndex;

   

    public int MovieIndex;

    public int EpisodeIndex;

    /// <summary>
    /// Forced to true in Awake, overriding any Inspector value; Start and Logout branch on it.
    /// </summary>
    public bool blnClientApp;


    // Create this list with default Categories
    public List<Categories> Default_categories_LiveStream;
    // For Default channels
    public List<AvailableChannel> Default_availableChannel;
    //For default Movies
    public List<AvailableChannel> Default_availableMovies;

    public List<AvailableChannel_Stream> Default_availableSeries;

    public List<Episode> Default_availableEpisode;


    // Coding for LocalFavourite



    [HideInInspector]
    public FAVDATA CurrentFavData;

    /// <summary>
    /// Fallback assigned to CurrentFavData when DataHandler returns no favourites for the user.
    /// </summary>
    [HideInInspector]
    public FAVDATA NullFavData;
    
    public UniversalMediaPlayer UMP_Live;

    public GameObject umpPlayerObj_Live;
    public GameObject umpRawImage_Live;

    public bool blnMovieInfo = false;

    public void Awake()
    {
        blnClientApp = true;
        Instance = this;
    }

    private void Start()
    {

        // Because Awake sets blnClientApp, this branch opens the client login panel;
        // LoginUIProcess runs here only when the flag is false.
        if (blnClientApp)
        {
            GetComponent<ScreenHandler>().OpenLoginPanelClient();

            if (PlayerPrefs.GetInt("PlayerLoginOnce") == 1)
            {
                // Restores the remembered checkbox state before the listener below is attached, so
                // this assignment does not trigger OnTargetToggleValueChanged.
                UIControllerInstance.toggleCheckbox.isOn = true;
            }

            UIControllerInstance.toggleCheckbox.onValueChanged.AddListener(OnTargetToggleValueChanged);
        }
        else
        {
            LoginUIProcess();
        }
    }

    /// <summary>
    /// Swaps the checkbox picture through overrideSprite, which Unity draws in place of the Image's
    /// own sprite: index 0 when checked, index 1 when unchecked. Nothing changes if the target
    /// graphic isn't an Image.
    /// </summary>
    private void OnTargetToggleValueChanged(bool newValue)
    {
        Image img = UIControllerInstance.toggleCheckbox.targetGraphic as Image;
        if (img != null)
        {
            if (newValue)
            {
                img.overrideSprite = UIControllerInstance.check_uncheck[0];
            }
            else
            {
                img.overrideSprite = UIControllerInstance.check_uncheck[1];
            }
        }
    }

    /// <summary>
    /// Chooses the first screen from the PlayerLoginOnce preference and the saved users. On a first
    /// run the key is missing, so it is created as 0 and the final else opens the login panel
    /// again. A value of 1 with at least one saved user goes to ScreenHandler.LoginSuccessful with
    /// user visibility on. A value of 1 with no saved users resets the key to 0 and shows the login
    /// panel.
    /// </summary>
    public void LoginUIProcess()
    {

        if (!PlayerPrefs.HasKey("PlayerLoginOnce"))
        {
            GetComponent<ScreenHandler>().OpenLoginPanel();
            UIControllerInstance.ManageUserVisiablity(false);
            PlayerPrefs.SetInt("PlayerLoginOnce", 0);

        }

        if (PlayerPrefs.GetInt("PlayerLoginOnce") == 1)
        {
            // go to Dashboard
            if (DataHandler.GetUsersdata().Count > 0)
            {
             
                GetComponent<ScreenHandler>().LoginSuccessful();
                UIControllerInstance.ManageUserVisiablity(true);
             

            }
            else
            {
                GetComponent<ScreenHandler>().OpenLoginPanel();
                PlayerPrefs.SetInt("PlayerLoginOnce", 0);
                UIControllerInstance.ManageUserVisiablity(false);
              
            }
        }
        else
        {
            GetComponent<ScreenHandler>().OpenLoginPanel();
            UIControllerInstance.ManageUserVisiablity(false);
        }
    }

    // Function of manual login
    public void LoginUser()
    {
        // All four fields must be non-empty; the request and its outcome are left to
        // APIhandler.Login_Method.
        if (!string.IsNullOrEmpty(UIControllerInstance.UserName()) && !string.IsNullOrEmpty(UIControllerInstance.Password()) && !string.IsNullOrEmpty(UIControllerInstance.Link()) && !string.IsNullOrEmpty(UIControllerInstance.NickName()))
        {
            APIhandlerInstance.Login_Method(UIControllerInstance.UserName(), UIControllerInstance.Password(), UIControllerInstance.Link(), UIControllerInstance.NickName());
        }

        else
        {
            ErrorManager.Instance.showError("Please Fill All Credentials !!");
        }





    }

    /// <summary>
    /// Shows the loader, routes to the next screen, then hides the loader after one second through
    /// a coroutine, so the overlay stays up briefly even when routing finishes at once. When
    /// blnClientApp is false it returns to the saved users if any remain, otherwise it reruns
    /// LoginUIProcess.
    /// </summary>
    public void Logout()
    {
        Loader.Instance.LoaderActivation();
        if (!blnClientApp)
        {
            Dictionary<string, USERDATA> userdata = DataHandler.GetUsersdata();
            if (userdata.Count > 0)
            {

                GetComponent<ScreenHandler>().LoginSuccessful();
            }
            else
            {

                LoginUIProcess();
            }
        }


        else
        {
            GetComponent<ScreenHandler>().OpenLoginPanelClient();
        }

        Loader.Instance.Loaderdeactivation(1f);

    }

    /// <summary>
    /// Removes currentDeleteUser and writes the dictionary back before routing. Dictionary.Remove
    /// ignores an absent key, so an unknown name just resaves the same data. Example: with two
    /// users saved, deleting one leaves Count 1 and opens the LoginSuccessful screen; deleting the
    /// last falls back to LoginUIProcess.
    /// </summary>
    public void Delete()
    {
        Loader.Instance.LoaderActivation();
        Dictionary<string, USERDATA> userdata = DataHandler.GetUsersdata();
        userdata.Remove(currentDeleteUser);
        DataHandler.SaveUsersdata(userdata);
        if (userdata.Count > 0)
        {

            GetComponent<ScreenHandler>().LoginSuccessful();
        }
        else
        {
           
            LoginUIProcess();
        }
        Loader.Instance.Loaderdeactivation(1f);

    }

    /// <summary>
    /// Looks up the saved USERDATA by username, shows its nickname and expiry, and loads local
    /// favourites. With isRefresh false and a cache present, the Default lists are replaced from
    /// the cache at once and LoginSuccessful fires 1.5 seconds later through GetChannelfromLocally.
    /// With no cache, or with isRefresh true, the cache file and images are deleted and
    /// APIhandler.GetUserChannels is called instead.
    /// </summary>
    public void GetChannels(string username, string URL, bool isRefresh)
    {
        Loader.Instance.LoaderActivation();
       
        GetComponent<ScreenHandler>().ShowDashBoard();
        
        Dictionary<string, USERDATA> userdata = DataHandler.GetUsersdata();
        // TryGetValue writes CurrentUserData even on a miss, so username must be a key of the
        // saved users for the lines below to work.
        userdata.TryGetValue(username, out CurrentUserData);

        UIControllerInstance.SetLoggedIn(CurrentUserData.user_info.nickName);
        UIControllerInstance.SetExpDate(CurrentUserData.user_info.exp_date);

        // With local favourite
        CurrentFavData = DataHandler.GetFavData(CurrentUserData.user_info.username);
        
        if (CurrentFavData == null)
        {
            CurrentFavData = NullFavData;
        }


        if (!isRefresh)
        {
            if (DataHandler.GetChannelInfo(CurrentUserData.user_info.username) != null)
            {
                // Invoke finds the method by its name string, so renaming GetChannelfromLocally
                // stops this delayed call without a compile error.
                Invoke("GetChannelfromLocally", 1.5f);
                CurrentUserChannels = DataHandler.GetChannelInfo(CurrentUserData.user_info.username);
                Default_categories_LiveStream = CurrentUserChannels.categories_LiveStream;
                Default_availableMovies = CurrentUserChannels.available_channele_Movie;
                Default_availableSeries = CurrentUserChannels.available_channels_SeriesStream;
              
            }
            else
            {

                DeleteServerAPIBinFile();
                APIhandlerInstance.GetUserChannels(CurrentUserData.user_info.username, CurrentUserData.user_info.password, URL);

            
            }
        } 
        else
        {
            DeleteServerAPIBinFile();
            APIhandlerInstance.GetUserChannels(CurrentUserData.user_info.username, CurrentUserData.user_info.password, URL);
        }

    }

    //Function to delete userchannel data file if it exists

    public void DeleteServerAPIBinFile()
    {
        // Images in persistentDataPath are removed only when USERCHANNELDATA.bin existed; if that
        // file is already gone, the images are left.
        string dataPath = Application.persistentDataPath;
        if (System.IO.File.Exists(dataPath + "/USERCHANNELDATA.bin"))
        {
            System.IO.File.Delete(dataPath + "/USERCHANNELDATA.bin");

            // Clear all .png and .jpg files
            System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(dataPath);
            foreach (System.IO.FileInfo fi in dir.GetFiles())
            {

                // Extension includes the leading dot and the comparison is case-sensitive, so .png
                // and .jpg files go but .PNG or .jpeg stay. Other files and subfolders are
                // untouched.
                if (fi.Extension.EndsWith(".png") || (fi.Extension.EndsWith(".jpg")))
                {
                    fi.Delete();
                }

            }


        }
    }

    /// <summary>
    /// Target of the delayed Invoke in GetChannels: hides the loader and announces that the cached
    /// data is ready.
    /// </summary>
    void GetChannelfromLocally()
    {
        Loader.Instance.Loaderdeactivation();
        Call_LoginSuccessful();
    }

    /// <summary>
    /// The null check avoids a NullReferenceException when no listener has subscribed.
    /// </summary>
    public void Call_LoginSuccessful()
    {
        if (LoginSuccessful != null)
        {
            LoginSuccessful();
        }
    }

    public void Call_MovieInfoGetSuccesFully()
    {
        if (MovieInfoGetSuccesFully != null)
        {
            MovieInfoGetSuccesFully();
        }
    }


    public void OpenChannels()
    {
    }

    public void Quit()
    {
        Application.Quit();
    }


    public void OpenChannelListPanel(Categories category)
    {
        ScreenHandlerInstance.OpenChannelListPanel(category);

    }
    


    public void OpenMovieListPanel(Categories category, frame8.ScrollRectItemsAdapter.IPTVScroolView_MovieCategory iptv, TypeOfChannels typeOfChannels)
    {

        ScreenHandlerInstance.OpenMovieListPanel(category, iptv, typeOfChannels);

    }


    /// <summary>
    /// ScreenHandler's coroutines are stopped first, but the request runs as a coroutine on
    /// APIhandler, so that StopAllCoroutines call does not cancel it.
    /// </summary>
    public void CallMovieInfo(string streamId)
    {
        Loader.Instance.LoaderActivation();
        ScreenHandlerInstance.StopAllCoroutines();
        APIhandlerInstance.StartCoroutine(APIhandlerInstance.Movie_Info(streamId));

    }

    /// <summary>
    /// Empties the episode and season lists, asks the APIhandler found in the scene for the
    /// selected series, then raises SeriesInfoGetSuccessFully as soon as CallGetSeries_Channel
    /// returns, within this same call.
    /// </summary>
    public void CallSeriesInfo()
    {
        ScreenHandlerInstance.StopAllCoroutines();

        Instance.CurrentUserChannels.available_episodes.Clear();
        Instance.CurrentUserChannels.categories_Seasons.Clear();
        FindObjectOfType<APIhandler>().CallGetSeries_Channel(currentAvailableChannel_Stream.series_id.ToString(), false);
        

        if (SeriesInfoGetSuccessFully != null) 
        {
            SeriesInfoGetSuccessFully();
        }

    }

    public void CallSeasonList(bool isEpisode)
    {

        ScreenHandlerInstance.CallCreateEpisodeListPanel(isEpisode);
    }

   
    void Update()
    {

        // Escape first leaves fullscreen if either flag is set, checking the live player before
        // the movie player; only when neither flag is set does it open the exit popup. Example:
        // funscreen_Live true with the live player active calls ToggleFullScreen("Live"), which
        // flips the flag back to false.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (funscreen_Mov || funscreen_Live)
            {
                if (umpPlayerObj_Live.activeInHierarchy)
                {
                    ToggleFullScreen("Live");

                }
                else if (umpPlayerObj_Mov.activeInHierarchy)
                {
                    ToggleFullScreen("Movie");
                }
            }
            else
            {
                Instance.ScreenHandlerInstance.ExitPopup.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Flips the matching flag and passes the new value, the player's RawImage rect and its exit
    /// indicator to UIController. Any string other than "Live" or "Movie" does nothing.
    /// </summary>
    public void ToggleFullScreen(string typeOfplayer)
    {
        switch (typeOfplayer)
        {
            case "Live":
                funscreen_Live = !funscreen_Live;
                UIControllerInstance.PlayToFullScreenToggle(funscreen_Live, umpRawImage_Live.GetComponent<RectTransform>(), FullScreenExitIndicator_Live);
                break;
            case "Movie":
                funscreen_Mov = !funscreen_Mov;
                UIControllerInstance.PlayToFullScreenToggle(funscreen_Mov, umpRawImage_Mov.GetComponent<RectTransform>(), FullScreenExitIndicator_Mov);
                break;
        }

    }

    /// <summary>
    /// Toggles the channel search box through UIController.blnSearch. Closing clears the text
    /// before rebuilding the channel list for CurrentCategories, so the rebuild runs with an empty
    /// search.
    /// </summary>
    public void ShowHideSearchBox()
    {
        if (!UIControllerInstance.blnSearch)
        {
            UIControllerInstance.blnSearch = true;
            UIControllerInstance.ShowHideSearchBox(true);
            UIControllerInstance.ClearChannelSearchBox();
        }
        else
        {
            UIControllerInstance.ClearChannelSearchBox();

            ScreenHandlerInstance.OpenChannelListPanel(CurrentCategories);

            UIControllerInstance.blnSearch = false;
            UIControllerInstance.ShowHideSearchBox(false);
        }


    }

    public void SearchBoxKeyPress()
    {
        ScreenHandlerInstance.OpenChannelListPanel(CurrentCategories);

    }

    /// <summary>
    /// Same toggle for the movie, series and episode lists, keyed on blnSearchMovie; closing reruns
    /// MovieSearchBoxKeyPress after the box is cleared.
    /// </summary>
    public void ShowHideSearchBoxMovie()
    {
        if (!UIControllerInstance.blnSearchMovie)
        {
            UIControllerInstance.blnSearchMovie = true;
            UIControllerInstance.ShowHideMovieSearchBox(true);
            UIControllerInstance.ClearChannelSearchBox();
        }
        else
        {
            UIControllerInstance.ClearChannelSearchBox();
            MovieSearchBoxKeyPress();

            UIControllerInstance.blnSearchMovie = false;
            UIControllerInstance.ShowHideMovieSearchBox(false);
        }
    }

    /// <summary>
    /// Rebuilds whichever list matches strPanelHeading; headings other than "SERIES", "MOVIES" or
    /// "EPISODE" leave everything as it is.
    /// </summary>
    public void MovieSearchBoxKeyPress()
    {
        if (ScreenHandlerInstance.strPanelHeading == "SERIES")
        {

            ScreenHandlerInstance.Call_CreateSeriesStreambyCategory();
        }else if (ScreenHandlerInstance.strPanelHeading == "MOVIES")
        {
            ScreenHandlerInstance.Call_CreateMovieListbyCategory();
        }else if (ScreenHandlerInstance.strPanelHeading == "EPISODE")
        {
            ScreenHandlerInstance.CallCreateEpisodeListPanel(true);
        }
    }

    /// <summary>
    /// Goes to SeriesInformation on the episode panel and to MovieInformation on the movies panel;
    /// PlayPreviousVideo follows the same rule, and other panels ignore the request.
    /// </summary>
    public void PlayNextVideo()
    {


        if (ScreenHandlerInstance.strPanelHeading == "EPISODE")
        {
            SeriesInformation.Instance.SetNextVideo();
        }
        else if (ScreenHandlerInstance.strPanelHeading == "MOVIES")
        {
            MovieInformation.Instance.SetNextVideo();
        }
    }

    public void PlayPreviousVideo()
    {
        if (ScreenHandlerInstance.strPanelHeading == "EPISODE")
        {
            SeriesInformation.Instance.SetPreviousVideo();
        }
        else if (ScreenHandlerInstance.strPanelHeading == "MOVIES")
        {
            MovieInformation.Instance.SetPreviousVideo();
        }
    }

    // Function to static data Controller when episode changes
    public void SetVid()
    {
        SeriesInformation.Instance.SetVideo();
    }

    public void MinimizeApplication()
    {


        // 2 is the Win32 SW_SHOWMINIMIZED command, which minimizes the window that is active for
        // this thread.
        ShowWindow(GetActiveWindow(), 2);
    }

    public void CloseApplication()
    {
        Application.Quit();
    }

    public void ComingSoon()
    {
        ErrorManager.Instance.showError("It's coming soon. Thanks");
    }


    /// <summary>
    /// Sets the Image's base sprite, index 1 when on and 0 when off. A non-null overrideSprite set
    /// by OnTargetToggleValueChanged is drawn in its place.
    /// </summary>
    public void checkUncheck()
    {

        if (UIControllerInstance.toggleCheckbox.isOn)
        {



            UIControllerInstance.toggleCheckbox.GetComponent<Image>().sprite = UIControllerInstance.check_uncheck[1];
        }
        else
        {



            UIControllerInstance.toggleCheckbox.GetComponent<Image>().sprite = UIControllerInstance.check_uncheck[0];
        }

    }

    public string CreateClientUrl()
    {
        if (CurrentUserData.server_info.server_protocol == "http")
        {
            return "http://" +
             CurrentUserData.server_info.url + ":" +
             CurrentUserData.server_info.port;
        }
        else
        {
            return "https://" +
             CurrentUserData.server_info.url + ":" +
             CurrentUserData.server_info.port;
        }
    }

    /// <summary>
    /// Passing isRefresh true makes GetChannels discard the cache and refetch everything for the
    /// current user.
    /// </summary>
    public void UpdateMovieLiveSeries()
    {
        Instance.GetChannels(CurrentUserData.user_info.username, CreateClientUrl(), true);
    }
}
