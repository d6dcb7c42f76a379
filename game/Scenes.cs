// The stand-in for the game's scene files and Rewired configuration: builds MainMenu and GameScene in code,
// with the objects, components, serialized field values, tags and blank placeholder sprites the scripts look up.
using System;
using System.Reflection;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    private static Button[] countButtons;
    private static Action<int> selectCount;

    // Registers the scenes of the build and sets up Rewired
    public static void Register()
    {
        SceneManager.scenes["MainMenu"] = MainMenu;
        SceneManager.scenes["GameScene"] = GameScene;

        // Keyboard 1, keyboard 2 and the joysticks
        ReInput.Reset(4);
        ReInput.configuration.keyboardMaps["Default/Default"] = Map("w", "s", "a", "d", "f", "g", "escape");
        ReInput.configuration.keyboardMaps["Default/SecondKeyboard"] = Map("up", "down", "left", "right", "k", "l", "p");
        ReInput.configuration.joystickMap = Map("up", "down", "left", "right", "a", "b", "start");

        // Four players holding the keyboard, the first on keyboard 1 and the others on keyboard 2
        for (int i = 0; i < 4; i++)
        {
            ReInput.players.GetPlayer(i).controllers.hasKeyboard = true;
            ReInput.players.GetPlayer(i).controllers.maps.SetMapsEnabled(true, "Default", i == 0 ? "Default" : "SecondKeyboard");
        }
    }

    // The event system's part: selects or clicks the button for n players, unless it is missing or not interactable
    public static bool Press(int n, bool click)
    {
        if (countButtons == null || n < 2 || n > 4 || countButtons[n - 2] == null || !countButtons[n - 2].interactable || !countButtons[n - 2].gameObject.activeInHierarchy)
            return false;
        if (click)
            countButtons[n - 2].onClick.Invoke();
        else
            selectCount(n - 2);
        return true;
    }

    private static ActionMap Map(string up, string down, string left, string right, string slow, string speedUp, string pause)
    {
        return new ActionMap { { up, "VerticalMove", 1 }, { down, "VerticalMove", -1 }, { left, "HorizontalMove", -1 }, { right, "HorizontalMove", 1 },
            { slow, "SlowAbility", 1 }, { speedUp, "SpeedUpAbility", 1 }, { pause, "Pause", 1 } };
    }

    private static void MainMenu()
    {
        Camera();

        // The title panel, and the player count panel that shows after a key
        GameObject title = Make("Title", null, 0, 2);
        Add<Text>(title, "text", "Press any key");
        GameObject panel = Make("PlayersPanel", null, 0, 0);
        Add<PressAnyKey>(title, "panel1", title, "panel2", panel);

        // Buttons for 2, 3 and 4 players; the 3 and 4 wait for joysticks
        countButtons = new Button[3];
        for (int k = 0; k < 3; k++)
        {
            GameObject button = Make("Button" + (k + 2), panel.transform, 6 * k - 6, 4);
            Add<Text>(button, "text", (k + 2) + " players", "color", k == 0 ? Color.yellow : Color.white);
            countButtons[k] = Add<Button>(button, "interactable", k == 0);
            Add<ButtonColorChanger>(button, "selectedColor", Color.yellow);
        }
        Text[] playerTexts = new Text[4];
        for (int i = 0; i < 4; i++)
            playerTexts[i] = Add<Text>(Make("Player" + (i + 1), panel.transform, 0, 1 - 1.5f * i), "text", i < 2 ? "Player " + (i + 1) + " - Keyboard " + (i + 1) : "");
        GameObject selector = Make("Selector", panel.transform, -6, 4);
        Add<SpriteRenderer>(selector, "sprite", Sprite("selector"));
        SelectorController selectorController = Add<SelectorController>(selector);
        MenuController menu = Add<MenuController>(panel, "numOfPlayersBtns", countButtons, "listOfPlayersTxt", playerTexts, "selectorController", selectorController);
        SceneLoad sceneLoad = Add<SceneLoad>(Make("SceneLoad", null, 0, 0));
        panel.SetActive(false);

        // Selecting a button moves the selector onto it, colors it and sets the count; clicking it also saves the count and starts the game
        selectCount = k =>
        {
            selectorController.ChangeSelectorPosition(countButtons[k].transform);
            for (int j = 0; j < 3; j++)
                if (j == k)
                    countButtons[j].GetComponent<ButtonColorChanger>().SetSelectedColor();
                else
                    countButtons[j].GetComponent<ButtonColorChanger>().ChangeToWhite();
            menu.UpdateNumberOfPlayers(k + 2);
        };
        for (int k = 0; k < 3; k++)
        {
            int selected = k;
            countButtons[k].onClick.AddListener(() =>
            {
                selectCount(selected);
                menu.SaveNumberOfPlayers();
                sceneLoad.LoadScene();
            });
        }
    }

    private static void GameScene()
    {
        Camera();
        GameObject manager = Make("MatchManager", null, 0, 0);

        // Four players in the corners, each with its body, orbit and lifebar
        Color[] colors = { new Color(0, 0.5f, 1), new Color(1, 0.5f, 0), new Color(0.7f, 0, 1), new Color(0, 1, 1) };
        GameObject[] players = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject player = players[i] = Make("Player" + (i + 1), null, i % 2 == 0 ? -10 : 10, i < 2 ? 5 : -5);
            Add<PlayerStatus>(player, "playerId", i, "playerColor", colors[i]);
            Add<CircleCollider2D>(player, "radius", 1f);
            Add<SpriteRenderer>(player, "sprite", Sprite("player"), "color", colors[i]);
            Add<PlayerMovement>(player);
            Add<PlayerHealth>(player);
            Add<PlayerAbilities>(player);
            Add<InputsReader>(player);

            GameObject orbit = Make("Orbit", player.transform, 0, 0);
            orbit.tag = "OrbitPlayer";
            orbit.transform.localScale = new Vector3(3, 3, 1);
            Add<CircleCollider2D>(orbit, "radius", 1f, "isTrigger", true);
            Add<SpriteRenderer>(orbit, "sprite", Sprite("orbit"), "color", colors[i]);
            Add<OrbitController>(orbit, "normalOrbitSprite", Sprite("orbit"), "slowOrbitSprite", Sprite("orbit-slow"), "fastOrbitSprite", Sprite("orbit-fast"));

            GameObject lifebar = Make("Lifebar", player.transform, 0, -1.5f);
            lifebar.transform.localScale = new Vector3(2, 0.2f, 1);
            Add<SpriteRenderer>(lifebar, "sprite", Sprite("lifebar"));
            Add<PlayerLifebar>(lifebar);
        }

        // The prefabs of the hit number and the asteroid
        GameObject hitNumber = Make("HitNumber", null, 0, 0);
        Add<TextMesh>(hitNumber);
        Add<Renderer>(hitNumber);
        Add<HitText>(hitNumber);
        GameObject asteroid = Make("Asteroid", null, 0, 0);
        asteroid.tag = "Asteroid";
        Add<CircleCollider2D>(asteroid, "radius", 0.5f, "isTrigger", true);
        Add<SpriteRenderer>(asteroid, "sprite", Sprite("asteroid"));
        Add<AsteroidMovement>(asteroid);
        Add<AsteroidStatus>(asteroid, "hitTextPrefab", hitNumber);
        Engine.MakePrefab(hitNumber);
        Engine.MakePrefab(asteroid);

        // The game sound, the pause menu and the winner text
        AudioSource sound = Add<AudioSource>(Make("GameSound", null, 0, -9));
        GameObject pause = Make("PauseMenu", null, 0, 0);
        Add<Text>(Make("Resume", pause.transform, 0, 1), "text", "Resume");
        Add<Text>(Make("MainMenuOption", pause.transform, 0, -1), "text", "Main menu");
        Transform position1 = Make("SelectorPosition1", pause.transform, -4, 1).transform;
        Transform position2 = Make("SelectorPosition2", pause.transform, -4, -1).transform;
        GameObject pauseSelector = Make("PauseSelector", pause.transform, -4, 1);
        Add<SpriteRenderer>(pauseSelector, "sprite", Sprite("selector"));
        Add<PauseMenu>(pause, "selectorPos1", position1, "selectorPos2", position2, "selector", pauseSelector.transform, "gameSound", sound);
        pause.SetActive(false);
        Text winnerText = Add<Text>(Make("WinnerText", null, 0, 8));

        Add<MatchManager>(manager, "players", players, "asteroidPrefab", asteroid, "winnerText", winnerText);
    }

    private static void Camera()
    {
        Add<Camera>(Make("Main Camera", null, 0, 0), "orthographicSize", 10f);
    }

    private static Sprite Sprite(string name)
    {
        return new Sprite { name = name };
    }

    // Creates an object, under a parent when one is given, at a local position
    private static GameObject Make(string name, Transform parent, float x, float y)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    // Adds a component with its serialized field values, given as name and value pairs
    private static T Add<T>(GameObject go, params object[] fields) where T : Component, new()
    {
        T component = go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
        return component;
    }
}
