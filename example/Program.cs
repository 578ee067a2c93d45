// Starts the game the way Unity would, doing the engine's part and no more: the game's server
// stand-in on a free local port, the loader object, the main menu scene (it shows itself and fades
// in over a few seconds of frames), then a click on Login and on Play.
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        GameServer server = StartServer();
        new GameObject("Loader").AddComponent<LoaderLogic>();
        Engine.Frame();

        MainMenuUi ui = BuildMainMenu();
        LoginButtons login = ui.GetComponent<LoginButtons>();
        GameObject loginButton = login.buttons[0];
        UIEventListener.Get(loginButton).onClick = go => login.Login();
        UIEventListener.Get(ui.playButton.gameObject).onClick = go => ui.PlayGame();

        Engine.Run(4);
        Console.WriteLine("Fade panel shown after the fade: " + ui.blackFade.transform.parent.gameObject.activeSelf);

        loginButton.SendMessage("OnClick");
        Engine.Run(2);
        ui.playButton.SendMessage("OnClick");
        Engine.Run(1);

        Console.WriteLine("Signed in as: " + Auth.GetClientUid());
        Console.WriteLine("Loaded level: " + Application.loadedLevelName);
        Console.WriteLine("Rubies: " + Wealth.Get(WealthType.RUBIES) + ", lives: " + Wealth.Get(WealthType.LIVES));
        server.Stop();
    }

    /// <summary>Starts the game's server stand-in on a free local port and points Server.url at it.</summary>
    public static GameServer StartServer()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        var server = new GameServer();
        server.Start(port);
        Server.url = "http://127.0.0.1:" + port + "/";
        return server;
    }

    /// <summary>
    /// The "MainMenu" scene that Unity would load: a UI root with the login buttons and the menu,
    /// its fields wired to child objects, the fade sprite under its own panel.
    /// </summary>
    public static MainMenuUi BuildMainMenu()
    {
        var menu = new GameObject("MainMenu");
        menu.SetActive(false);
        menu.AddComponent<GuiBase>();
        menu.AddComponent<LoginButtons>().buttons = new[] { Child(menu, "LoginButton") };
        MainMenuUi ui = menu.AddComponent<MainMenuUi>();
        ui.playButton = Child(menu, "PlayButton").AddComponent<UIButton>();
        ui.playButtonLoading = Child(menu, "PlayButtonLoading");
        ui.playButtonLoadingProgress = Child(ui.playButtonLoading, "Progress").AddComponent<UISprite>();
        ui.playButtonLoadingSlider = Child(ui.playButtonLoading, "Slider").AddComponent<UISlider>();
        ui.blackFade = Child(Child(menu, "FadePanel"), "BlackFade").AddComponent<UISprite>();
        ui.moreGamesButton = Child(menu, "MoreGamesButton").AddComponent<MoreGamesButton>();
        ui.levelEditorButton = Child(menu, "LevelEditorButton").AddComponent<UIButton>();
        menu.SetActive(true);
        return ui;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }
}
