using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// Each job from the start: the host's scene and typed actions, the server stand-in on a free port.
public class PlayerTests
{
    static string link = StartServer();
    StringWriter screen = new StringWriter();

    public PlayerTests()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Console.SetOut(screen);
        Engine.Clear();
        Host.Build();
    }

    static string StartServer()
    {
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        IptvServer.Start(port);
        return "http://127.0.0.1:" + port;
    }

    string Do(params string[] actions)
    {
        screen.GetStringBuilder().Clear();
        Array.ForEach(actions, Host.Do);
        return screen.ToString();
    }

    string Login(string username = "demo", string password = "demo123", string url = null)
    {
        return Do("type userName " + username, "type password " + password, "type link " + (url ?? link), "type nickName Home", "GameController.LoginUser");
    }

    [Fact]
    public void Start()
    {
        Assert.EndsWith("[LoginPanelClient] shown\n", screen.ToString());
        Assert.Contains("coming soon", Do("GameController.ComingSoon", "GameController.MinimizeApplication", "GameController.Quit"));
        Assert.True(Application.quit);
    }

    [Theory]
    [InlineData("", "demo123", "Please Fill All Credentials !!")]
    [InlineData("demo", "wrong", "Invalid Username or Password ! please try again")]
    [InlineData("old", "old123", "Your account status has expired!")]
    [InlineData("off", "off123", "This account is disabled")]
    public void LoginRefusals(string username, string password, string error)
    {
        Assert.Contains("[ErrorText] " + error, Login(username, password));
        Assert.Contains("Connection refused", Login(url: "http://127.0.0.1:1"));
        Assert.DoesNotContain("DashBoard", screen.ToString());
    }

    [Fact]
    public void LoginSavesTheAccountAndCachesTheLists()
    {
        Assert.Contains("[DashBoard] shown\n[loggedInText] Home\n[expDateText] 01 Jan 2038", Login());
        Assert.Contains("[userName_text] Username : demo", Do("GameController.Logout", "ScreenHandler.LoginSuccessful"));
        string shown = Do("click Home");
        Assert.DoesNotContain("action", shown);
        Assert.EndsWith("[LoaderObj] hidden\n[ItemPrefab] News\n[ItemPrefab] Sports\n[ItemPrefab] Drama\n[ItemPrefab] Comedy\n[ItemPrefab] Mystery\n", shown);
        Assert.Contains("action=get_series", Do("GameController.UpdateMovieLiveSeries"));
        Assert.Contains("[logout] shown", Do("ScreenHandler.LoginSuccessful", "click Home right"));
        Assert.Contains("[LoginPanel] shown", Do("GameController.Delete"));
    }

    [Fact]
    public void RememberToggleLastsToTheNextStart()
    {
        Assert.Contains("[toggleCheckbox] sprite check", Do("toggle toggleCheckbox"));
        Assert.Contains("[toggleCheckbox] sprite uncheck", Do("GameController.checkUncheck"));
        Login();
        Engine.Clear();
        Host.Build();
        Assert.True(GameController.Instance.UIControllerInstance.toggleCheckbox.isOn);
    }

    [Fact]
    public void ChannelsAndSearch()
    {
        Login();
        Assert.EndsWith("[ItemPrefab] World News\n[ItemPrefab] City News\n", Do("click News"));
        Assert.EndsWith("[ItemPrefab] City News\n", Do("GameController.ShowHideSearchBox", "type channelSearchBox CITY", "GameController.SearchBoxKeyPress"));
        Assert.EndsWith("[ItemPrefab] City News\n[channelSearchBox] hidden\n", Do("GameController.ShowHideSearchBox"));
    }

    [Fact]
    public void MovieNextPreviousFullScreenAndEscape()
    {
        Login();
        Assert.EndsWith("[MoviePlot] A long way down a river.\n[umpPlayerObj_Mov] shown\n[umpPlayerObj_Mov] playing " + link + "/movie/demo/demo123/201.mp4\n", Do("click Drama", "click The River"));
        Assert.Contains("202.mkv", Do("GameController.PlayNextVideo"));
        Assert.DoesNotContain("playing", Do("GameController.PlayNextVideo"));
        Assert.Contains("201.mp4", Do("GameController.PlayPreviousVideo"));
        Assert.Contains("[FullScreenExitIndicator_Mov] shown", Do("GameController.ToggleFullScreen Movie"));
        Assert.Contains("[FullScreenExitIndicator_Mov] hidden", Do("key Escape"));
        Assert.Contains("[ExitPopup] shown", Do("key Escape"));
    }

    [Fact]
    public void SeriesSeasonsAndEpisodes()
    {
        Login();
        Assert.EndsWith("[ItemPrefab] Season 1\n[ItemPrefab] Season 2\n", Do("click Mystery", "click Old House"));
        Assert.Contains(link + "/series/demo/demo123/3012.mp4", Do("click Season 1", "click The Door"));
        Assert.Contains("3021.mp4", Do("GameController.PlayNextVideo"));
        Assert.EndsWith("[ItemPrefab] The Key\n", Do("GameController.ShowHideSearchBoxMovie", "type movieSearchBox key", "GameController.MovieSearchBoxKeyPress"));
    }
}
