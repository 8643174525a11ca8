using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The jobs from the start: the host's scene and typed actions, the server stand-in on a free port.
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
    public void LoginRefused(string username, string password, string error)
    {
        Assert.Contains("[ErrorText] " + error, Login(username, password));
        Assert.Contains("Connection refused", Login(url: "http://127.0.0.1:1"));
    }

    [Fact]
    public void Accounts()
    {
        Assert.Contains("[DashBoard] shown\n[loggedInText] Home\n[expDateText] 01 Jan 2038", Login());
        Assert.Contains("Username : demo", Do("GameController.Logout", "ScreenHandler.LoginSuccessful"));
        Assert.DoesNotContain("action", Do("click Home"));
        Assert.EndsWith("Mystery\n", screen.ToString());
        Assert.Contains("get_series", Do("GameController.UpdateMovieLiveSeries"));
        Assert.Contains("[LoginPanel] shown", Do("ScreenHandler.LoginSuccessful", "click Home right", "GameController.Delete"));
    }

    [Fact]
    public void Remember()
    {
        Assert.Contains("sprite check", Do("toggle toggleCheckbox", "GameController.checkUncheck"));
        Login();
        Engine.Clear();
        Host.Build();
        Assert.True(GameController.Instance.UIControllerInstance.toggleCheckbox.isOn);
    }

    [Fact]
    public void Search()
    {
        Login();
        Assert.EndsWith("World News\n[ItemPrefab] City News\n", Do("click News"));
        Assert.EndsWith("LIVE\n[ItemPrefab] City News\n", Do("GameController.ShowHideSearchBox", "type channelSearchBox CITY", "GameController.SearchBoxKeyPress"));
    }

    [Fact]
    public void Movie()
    {
        Login();
        Assert.Contains("river.\n[umpPlayerObj_Mov] shown\n[umpPlayerObj_Mov] playing " + link + "/movie/demo/demo123/201.mp4", Do("click Drama", "click The River"));
        Assert.Contains("202.mkv", Do("GameController.PlayNextVideo"));
        Assert.DoesNotContain("playing", Do("GameController.PlayNextVideo"));
        Assert.Contains("[FullScreenExitIndicator_Mov] hidden\n[ExitPopup] shown", Do("GameController.ToggleFullScreen Movie", "key Escape", "key Escape"));
    }

    [Fact]
    public void Series()
    {
        Login();
        Assert.Contains(link + "/series/demo/demo123/3012.mp4", Do("click Mystery", "click Old House", "click Season 1", "click The Door"));
        Assert.Contains("3021.mp4", Do("GameController.PlayNextVideo"));
        Assert.EndsWith("EPISODE\n[ItemPrefab] The Key\n", Do("GameController.ShowHideSearchBoxMovie", "type movieSearchBox key", "GameController.MovieSearchBoxKeyPress"));
    }
}
