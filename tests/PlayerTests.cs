/*
 * Drives the player app end to end with text actions and checks the UI trace it prints. Each test
 * gets a fresh temporary data folder, captured console output and a rebuilt scene, then feeds
 * action strings to Host.Do. One IPTV test server starts when the class is first used, on a free
 * loopback port, and its address is the default login link. Most tests call Login before they
 * navigate.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    /// <summary>
    /// A static initializer runs only once, so every test shares this one server.
    /// </summary>
    static string link = StartServer();
    StringWriter screen = new StringWriter();

    public PlayerTests()
    {
        // A new temporary folder per test keeps saved login settings from leaking between tests.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Console.SetOut(screen);
        Engine.Clear();
        Host.Build();
    }

    static string StartServer()
    {
        // Port 0 makes the OS pick a free port; the listener is stopped so IptvServer can bind
        // that port.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        IptvServer.Start(port);
        return "http://127.0.0.1:" + port;
    }

    string Do(params string[] actions)
    {
        // Clearing first means the result holds only these actions' output; startup output stays
        // until the first Do, which StartAndWindow reads.
        screen.GetStringBuilder().Clear();
        Array.ForEach(actions, Host.Do);
        return screen.ToString();
    }

    string Login(string username = "demo", string password = "demo#123", string url = null)
    {
        // A null url falls back to the shared server link.
        return Do("type userName " + username, "type password " + password, "type link " + (url ?? link), "type nickName Home", "GameController.LoginUser");
    }

    [Fact]
    public void StartAndWindow()
    {
        Assert.EndsWith("[LoginPanelClient] shown\n", screen.ToString());
        Assert.Contains("Thanks\n[ErrorPopup] shown\n[ExitPopup] shown", Do("GameController.ComingSoon", "key Escape", "GameController.MinimizeApplication", "GameController.Quit"));
        Assert.True(Application.quit);
    }

    [Theory]
    [InlineData("", "", "Fill All")]
    [InlineData("demo", "wrong", "Invalid")]
    [InlineData("old", "old123", "expired")]
    [InlineData("off", "off123", "disabled")]
    [InlineData("demo", "demo123", "refused", "http://127.0.0.1:1")]
    public void LoginRefused(string username, string password, string error, string url = null)
    {
        // The last case points the link at port 1 instead of the test server and expects
        // "refused".
        Assert.Contains(error, Login(username, password, url));
    }

    [Fact]
    public void AccountsAndTheCache()
    {
        Assert.Contains("[expDateText] 01 Jan 2038", Login());
        Assert.Contains("Client] shown\n[DashBoard] hidden\n[LoaderObj] hidden", Do("GameController.Logout"));
        Assert.Contains("Username : demo", Do("ScreenHandler.LoginSuccessful"));
        Assert.DoesNotContain("action", Do("click Home"));
        // Reads output still buffered from the previous Do, since no Do clears it in between.
        Assert.EndsWith("Mystery\n", screen.ToString());
        Assert.Contains("get_series", Do("GameController.UpdateMovieLiveSeries"));
        Assert.Contains("[LoginPanel] shown", Do("ScreenHandler.LoginSuccessful", "click Home right", "GameController.Delete"));
    }

    [Fact]
    public void RememberToggle()
    {
        Assert.Contains("check\n[toggleCheckbox] sprite uncheck", Do("toggle toggleCheckbox", "GameController.checkUncheck"));
        Login();
        // Clearing and rebuilding keeps the same data path, so the remembered toggle is expected
        // to load back on.
        Engine.Clear();
        Host.Build();
        Assert.True(GameController.Instance.UIControllerInstance.toggleCheckbox.isOn);
    }

    [Fact]
    public void ListsAndSearch()
    {
        Login();
        Assert.EndsWith("World News\n[ItemPrefab] City News\n", Do("click News"));
        Assert.EndsWith("LIVE\n[ItemPrefab] City News\n", Do("GameController.ShowHideSearchBox", "type channelSearchBox CITY", "GameController.SearchBoxKeyPress"));
        Assert.EndsWith("City News\n[channelSearchBox] hidden\n", Do("GameController.ShowHideSearchBox"));
        Assert.EndsWith("MOVIES\n[ItemPrefab] Night Train\n", Do("ScreenHandler.ShowDashBoard", "click Drama", "GameController.ShowHideSearchBoxMovie", "type movieSearchBox train", "GameController.MovieSearchBoxKeyPress"));
    }

    [Fact]
    public void Movie()
    {
        Login();
        // The password's '#' is percent-encoded as %23 in the stream URL.
        Assert.Contains("river.\n[umpPlayerObj_Mov] shown\n[umpPlayerObj_Mov] playing " + link + "/movie/demo/demo%23123/201.mp4", Do("click Drama", "click The River"));
        Do("GameController.ToggleFullScreen Movie");
        Assert.Equal("fullScreenPanel", Engine.Find("umpRawImage_Mov").transform.parent.name);
        // The first Escape hides the movie player; the second shows the exit popup.
        Assert.EndsWith("Mov] hidden\n[ExitPopup] shown\n", Do("key Escape", "key Escape"));
    }
}
