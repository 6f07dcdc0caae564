/*
 * Builds every scene and prefab in code. Register hands each builder to SceneManager or Resources,
 * which run it later: a scene builder at the frame after its LoadScene, and a prefab builder at
 * its first Resources.Load. Builders create objects through the small helpers at the end of the
 * class, attach the game's scripts, and assign public fields directly and others through Set by
 * reflection. They also wire buttons, sliders and dropdowns to script methods. Objects made by a
 * scene builder get Awake only after the builder returns, so every field is filled before any
 * script runs.
 */
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The game's scenes and prefabs, built in code where Unity loads them from scene and prefab
/// files: each builder creates the objects, fills the inspector fields and wires the UI events.
/// There is no art: clips and effects are blank placeholders named after what they stand for.
/// Every translation table holds 0 English, then 1 French.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// This must run before any scene or prefab is loaded, because SceneManager and Resources only
    /// look names up when loading. Registering a name again replaces its builder, and Resources
    /// also drops any prefab already built under that name.
    /// </summary>
    public static void Register()
    {
        SceneManager.Register("Menu", Menu);
        SceneManager.Register("MainGame", MainGame);
        SceneManager.Register("Samples", Samples);

        // The three difficulty balls are built alike and differ only in name: each is a Rigidbody
        // and a SphereCollider plus a Ball.
        Resources.Register("BallEasy", () => Sphere<Ball>("BallEasy"));
        Resources.Register("BallMedium", () => Sphere<Ball>("BallMedium"));
        Resources.Register("BallDifficult", () => Sphere<Ball>("BallDifficult"));
        // Popup returns the script it added, so .gameObject gives the object handed to Resources;
        // here the text is fixed, with no translation table.
        Resources.Register("Bonus", () => Popup<SelfDestroyScript>("Bonus", "+1").gameObject);
        Resources.Register("Malus", () => Popup<SelfDestroyScript>("Malus", "-1").gameObject);
        Resources.Register("Goal", () =>
        {
            // The text starts empty; the script gets the TextMeshPro beside it and the table. When
            // Engine.Instantiate copies the prefab, this field is remapped to the copy's own
            // TextMeshPro.
            GoalMultiLangues popup = Popup<GoalMultiLangues>("Goal", "");
            popup.goal = popup.GetComponent<TextMeshPro>();
            popup.textPrefabGoal = new[]
            {
                new TextPrefabGoal { langue = "English", goal = "Goal!" },
                new TextPrefabGoal { langue = "Français", goal = "But !" }
            };
            return popup.gameObject;
        });
        // OHNO, YouWin and YouLoose follow the same pattern as Goal: empty text, with the
        // TextMeshPro and a two-entry table set on the script.
        Resources.Register("OHNO", () =>
        {
            OhNOoMultiLangues popup = Popup<OhNOoMultiLangues>("OHNO", "");
            popup.ohNoo = popup.GetComponent<TextMeshPro>();
            popup.textPrefabOhNoo = new[]
            {
                new TextPrefabOhNoo { langue = "English", ohNoo = "Oh no!" },
                new TextPrefabOhNoo { langue = "Français", ohNoo = "Oh non !" }
            };
            return popup.gameObject;
        });
        Resources.Register("YouWin", () =>
        {
            YouWinMultiLangues popup = Popup<YouWinMultiLangues>("YouWin", "");
            popup.youWin = popup.GetComponent<TextMeshPro>();
            popup.textPrefabYouWin = new[]
            {
                new TextPrefabYouWin { langue = "English", youWin = "You win!" },
                new TextPrefabYouWin { langue = "Français", youWin = "Gagné !" }
            };
            return popup.gameObject;
        });
        Resources.Register("YouLoose", () =>
        {
            YouLooseMultiLangues popup = Popup<YouLooseMultiLangues>("YouLoose", "");
            popup.youLoose = popup.GetComponent<TextMeshPro>();
            popup.textPrefabYouLoose = new[]
            {
                new TextPrefabYouLoose { langue = "English", youLoose = "You lose!" },
                new TextPrefabYouLoose { langue = "Français", youLoose = "Perdu !" }
            };
            return popup.gameObject;
        });
        // The hit effect and the stars are bare named objects with no components.
        Resources.Register("HitEffect", () => Make("HitEffect"));
        Resources.Register("StarsPlayer", () => Make("StarsPlayer"));
        Resources.Register("StarsIA", () => Make("StarsIA"));
    }

    static void Menu()
    {
        // UImenu shares its object with an AudioSource and SetLangues; the menu's texts and
        // buttons below are separate root objects, because they are made with no parent.
        GameObject uiObject = Make("UImenu");
        UImenu ui = uiObject.AddComponent<UImenu>();
        uiObject.AddComponent<AudioSource>();
        SetLangues langues = uiObject.AddComponent<SetLangues>();

        ui.gameTitle = Text("gameTitle", "Paddle 3D");
        ui.buttonEasy = Button("buttonEasy", "Easy", ui.PlayEasy);
        ui.buttonMedium = Button("buttonMedium", "Medium", ui.PlayMedium);
        ui.buttonDifficult = Button("buttonDifficult", "Difficult", ui.PlayDifficult);
        ui.buttonQuit = Button("buttonQuit", "Quit", ui.QuitGame);
        ui.buttonOpenLangues = Button("buttonOpenLangues", "Languages", ui.OpenPanelLangues);
        ui.buttonOpenMusicOptions = Button("buttonOpenMusicOptions", "Music options", ui.OpenPanelMusicOptions);
        ui.buttonCloseMusicOptions = Button("buttonCloseMusicOptions", "Close", ui.ClosePanelMusicOptions);
        ui.buttonOpenCredits = Button("buttonOpenCredits", "Credits", ui.OpenPanelCredits);
        // The slider's listener discards the new value and calls SliderMusic with no argument.
        ui.musicSlider = Slider("musicSlider", ui.SliderMusic);

        GameObject panelLangues = Make("panelLangues");
        // The index passed selects an entry of textLangues below, so 0 and 1 must stay in the
        // table's order.
        Button("English", "English", () => langues.CurrentLangue(0), panelLangues);
        Button("Francais", "Français", () => langues.CurrentLangue(1), panelLangues);
        Button("buttonCloseLangues", "Close", ui.ClosePanelLangues, panelLangues);

        GameObject panelMusicsOptions = Make("panelMusicsOptions");
        // The menu dropdown starts at option 3, while the MainGame one starts at the default 0.
        TMP_Dropdown dropDown = Dropdown("DropDownmusic", ui.SetMusic, panelMusicsOptions, 3);
        langues.chooseYourMusic = Text("chooseYourMusic", "Choose your music", panelMusicsOptions);

        GameObject panelCredits = Make("panelCredits");
        Text("creditsText", "Game, music and sounds by their authors", panelCredits);
        ui.buttonCloseCredits = Button("buttonCloseCredits", "Close", ui.ClosePanelCredits, panelCredits);

        // Label finds the TextMeshProUGUI on the button's own object, which lets SetLangues
        // rewrite these buttons' captions.
        langues.easy = Label(ui.buttonEasy);
        langues.medium = Label(ui.buttonMedium);
        langues.difficult = Label(ui.buttonDifficult);
        langues.quit = Label(ui.buttonQuit);
        langues.musicOptions = Label(ui.buttonOpenMusicOptions);
        langues.credits = Label(ui.buttonOpenCredits);
        langues.textLangues = new[]
        {
            new TextLangues { langue = "English", easy = "Easy", medium = "Medium", difficult = "Difficult", quit = "Quit",
                musicOptions = "Music options", credits = "Credits", chooseYourMusic = "Choose your music" },
            new TextLangues { langue = "Français", easy = "Facile", medium = "Moyen", difficult = "Difficile", quit = "Quitter",
                musicOptions = "Options musique", credits = "Crédits", chooseYourMusic = "Choisis ta musique" }
        };
        // Fields named here are set through Set, which also reaches non-public ones; each name
        // must match a field of UImenu exactly, case included, as in "DropDownmusic".
        Set(ui, "panelLangues", panelLangues, "panelMusicsOptions", panelMusicsOptions, "panelCredits", panelCredits,
            "DropDownmusic", dropDown);
        SetMusics(ui);

        // The camera gets CameraAnimation, and each of the three balls gets its own script on a
        // Rigidbody and a SphereCollider.
        Make("MainCamera").AddComponent<CameraAnimation>();
        Sphere<GreenBall>("GreenBall");
        Sphere<RedBall>("RedBall");
        Sphere<YellowBall>("YellowBall");
    }

    static void MainGame()
    {
        GameObject managerObject = Make("GameManager");
        GameManager manager = managerObject.AddComponent<GameManager>();
        managerObject.AddComponent<AudioSource>();

        // The paddles face each other at z -14.4 and 14.4, inside the goal zones at -17 and 17 and
        // between the walls at x -16 and 16.
        GameObject player = Paddle("Player", -14.4f);
        PlayerController playerController = player.AddComponent<PlayerController>();
        // Only the player paddle gets a Rigidbody. The IA paddle still meets the balls, because
        // Engine.Collide tests a pair when either side has a Rigidbody, but it never meets the
        // walls, which have none.
        player.AddComponent<Rigidbody>();
        Set(playerController, "ballTaping", Clip("ballTaping"));
        GameObject iA = Paddle("IA", 14.4f);
        // The IA and the player controller each get their own placeholder clip named ballTaping.
        Set(iA.AddComponent<IA>(), "ballTaping", Clip("ballTaping"));

        GameObject uiObject = Make("UImainGame");
        UIscores scores = uiObject.AddComponent<UIscores>();
        uiObject.AddComponent<AudioSource>();
        TranslateTextsInMainGame texts = uiObject.AddComponent<TranslateTextsInMainGame>();
        // No listener is passed, so changing these sliders calls nothing; both start halfway.
        scores.iASliderPoints = Slider("iASliderPoints", null);
        scores.iASliderPoints.value = 0.5f;
        scores.playerSliderPoints = Slider("playerSliderPoints", null);
        scores.playerSliderPoints.value = 0.5f;
        scores.cupIA = Make("cupIA");
        scores.cupPlayer = Make("cupPlayer");
        // player and iA are set by name; in the loop below, the field name also serves as the
        // clip's name.
        Set(scores, "player", player, "iA", iA);
        foreach (string clip in new[] { "croudOuch1", "croudOuch2", "croudOuch3", "croudOuch4", "applause1", "applause2",
            "encourage1", "encourage2", "encourage3" })
        {
            Set(scores, clip, Clip(clip));
        }

        // The cameras are plain positioned objects. MainCamPlayer gets the player controller as
        // its target, and the same objects also go to CamerasManager and to the player goal zone.
        GameObject mainCamera = At("MainCamera", 0f, 10f, -26f);
        mainCamera.AddComponent<MainCamPlayer>().target = playerController;
        GameObject leftCameraPlayer = At("LeftCameraPlayer", -12f, 3f, -22f);
        GameObject rightCameraPlayer = At("RightCameraPlayer", 12f, 3f, -22f);
        GameObject cameraArbitre = At("CameraArbitre", 0f, 6f, -30f);
        Set(Make("CamerasManager").AddComponent<CamerasManager>(), "mainCamera", mainCamera,
            "leftCameraPlayer", leftCameraPlayer, "rightCameraPlayer", rightCameraPlayer, "cameraArbitre", cameraArbitre);

        // The player goal zone receives the referee camera under the field name
        // rightCameraArbitre.
        Set(GoalZone("PlayerGoalZone", -17f).AddComponent<PlayerGoalZoneCheck>(), "mainCamera", mainCamera,
            "leftCameraPlayer", leftCameraPlayer, "rightCameraPlayer", rightCameraPlayer, "rightCameraArbitre", cameraArbitre,
            "goalingIA", Clip("goalingIA"));
        Set(GoalZone("IAGoalZone", 17f).AddComponent<IAGoalZoneCheck>(), "goalingPlayer", Clip("goalingPlayer"));
        // The two sky colliders sit at z -22 and 22, beyond the goal zones, and are 200 wide; like
        // the walls they have no Rigidbody, so only objects with one ever touch them.
        foreach (float z in new[] { -22f, 22f })
        {
            GameObject sky = At("SkyColliders", 0f, 0f, z);
            sky.AddComponent<SkyColliders>();
            sky.AddComponent<BoxCollider>().size = new Vector3(200f, 10f, 1f);
        }
        // The side walls are 1 thick and 40 deep along z, placed at x 16 and -16.
        At("EastWall", 16f, 0f, 0f).AddComponent<BoxCollider>().size = new Vector3(1f, 4f, 40f);
        At("WestWall", -16f, 0f, 0f).AddComponent<BoxCollider>().size = new Vector3(1f, 4f, 40f);

        manager.musicSlider = Slider("musicSlider", manager.SliderMusic);
        manager.buttonPause = Button("buttonPause", "Pause", manager.Pause);
        manager.buttonOpenOptions = Button("buttonOpenOptions", "Options", manager.OpenPanelOptions);
        GameObject panelPause = Make("panelPause");
        // The back-to-game button sits under panelPause; the other buttons here sit at the root or
        // under the panels that follow.
        manager.buttonBackToGame = Button("buttonBackToGame", "Back to game", manager.BackToGame, panelPause);

        GameObject panelOptions = Make("panelOptions");
        TMP_Dropdown dropDown = Dropdown("DropDownmusic", manager.SetMusic, panelOptions);
        texts.chooseYourMusic = Text("chooseYourMusic", "Choose your music", panelOptions);
        manager.buttonCloseOptions = Button("buttonCloseOptions", "Close", manager.ClosePanelOptions, panelOptions);
        manager.buttonBackToMenu = Button("buttonBackToMenu", "Back to menu", manager.OpenAlertBeforeBackToMenu, panelOptions);
        texts.openScores = Label(Button("openScores", "Scores", manager.OpenPanelScoresBackUp, panelOptions));

        GameObject panelAlertBeforeBackToMenu = Make("panelAlertBeforeBackToMenu");
        texts.alertBeforeBackToMenu = Text("alertBeforeBackToMenu", "Back to the menu?", panelAlertBeforeBackToMenu);
        texts.yes = Label(Button("yes", "Yes", manager.BackToMenu, panelAlertBeforeBackToMenu));
        texts.no = Label(Button("no", "No", manager.CloseAlertBeforeBackToMenu, panelAlertBeforeBackToMenu));

        GameObject panelScoresBackUp = Make("panelScoresBackUp");
        string[] levels = { "Easy", "Medium", "Difficult" };
        for (int i = 0; i < levels.Length; i++)
        {
            string played = "games" + levels[i] + "PlayedIntegerText", won = "games" + levels[i] + "WonIntegerText";
            Set(manager, played, Text(played, "0", panelScoresBackUp), won, Text(won, "0", panelScoresBackUp));
            Set(texts, "gamePlayed" + levels[i], Text("gamePlayed" + levels[i], "Played", panelScoresBackUp),
                "won" + levels[i], Text("won" + levels[i], "Won", panelScoresBackUp));
            // The value is copied into a variable declared inside the loop body: a for loop's i is
            // a single variable, so lambdas capturing it would all read 3 once the loop ends.
            int line = i + 1;
            Button("erase" + levels[i], "Erase", () => manager.OpenAlertBeforeEraseScoreLine(line), panelScoresBackUp);
        }
        texts.closeScores = Label(Button("closeScores", "Close", manager.ClosePanelScoresBackUp, panelScoresBackUp));

        GameObject panelAlertBeforeEraseScoreLine = Make("panelAlertBeforeEraseScoreLine");
        texts.alertBeforeEraseLineScore = Text("alertBeforeEraseLineScore", "Erase this line?", panelAlertBeforeEraseScoreLine);
        texts.secondYes = Label(Button("secondYes", "Yes", manager.GetLineToErase, panelAlertBeforeEraseScoreLine));
        texts.secondNo = Label(Button("secondNo", "No", manager.CloseAlertBeforeEraseScoreLine, panelAlertBeforeEraseScoreLine));

        // These four result texts sit at the root, outside any panel.
        texts.iAloose = Text("iAloose", "IA loses");
        texts.iAwin = Text("iAwin", "IA wins");
        texts.playerLoose = Text("playerLoose", "You lose");
        texts.playerWin = Text("playerWin", "You win");
        texts.backToMenu = Label(manager.buttonBackToMenu);
        texts.closeOptions = Label(manager.buttonCloseOptions);
        texts.backToGame = Label(manager.buttonBackToGame);
        // The table has one gamePlayed entry and one won entry, while the loop above set three
        // texts of each.
        texts.textMainGame = new[]
        {
            new TextMainGameLangues { langue = "English", chooseYourMusic = "Choose your music", openScores = "Scores",
                backToMenu = "Back to menu", closeOptions = "Close", backToGame = "Back to game",
                alertBeforeBackToMenu = "Back to the menu?", yes = "Yes", no = "No", alertBeforeEraseLineScore = "Erase this line?",
                closeScores = "Close", iAloose = "IA loses", iAwin = "IA wins", playerLoose = "You lose", playerWin = "You win",
                gamePlayed = "Played", won = "Won" },
            new TextMainGameLangues { langue = "Français", chooseYourMusic = "Choisis ta musique", openScores = "Scores",
                backToMenu = "Retour au menu", closeOptions = "Fermer", backToGame = "Retour au jeu",
                alertBeforeBackToMenu = "Retourner au menu ?", yes = "Oui", no = "Non", alertBeforeEraseLineScore = "Effacer cette ligne ?",
                closeScores = "Fermer", iAloose = "L'IA perd", iAwin = "L'IA gagne", playerLoose = "Tu perds", playerWin = "Tu gagnes",
                gamePlayed = "Jouées", won = "Gagnées" }
        };

        // Every panel and the dropdown go to GameManager through Set, so these names must match
        // its fields exactly.
        Set(manager, "panelOptions", panelOptions, "DropDownmusic", dropDown, "panelPause", panelPause,
            "panelAlertBeforeBackToMenu", panelAlertBeforeBackToMenu, "panelScoresBackUp", panelScoresBackUp,
            "panelAlertBeforeEraseScoreLine", panelAlertBeforeEraseScoreLine);
        SetMusics(manager);
    }

    static void Samples()
    {
        DropdownSample sample = Make("DropdownSample").AddComponent<DropdownSample>();
        // The dropdown with a placeholder starts at -1, and the one without starts at 0; neither
        // gets a listener.
        TMP_Dropdown withPlaceholder = Dropdown("dropdownWithPlaceholder", null, null, -1);
        Set(sample, "text", Text("text", ""), "dropdownWithoutPlaceholder", Dropdown("dropdownWithoutPlaceholder", null),
            "dropdownWithPlaceholder", withPlaceholder);
        Button("button", "Submit", sample.OnButtonClick);
        // The two input fields are referenced by no script; each one gets its own validator.
        Make("digitInput").AddComponent<TMP_InputField>().inputValidator = new TMP_DigitValidator();
        Make("phoneInput").AddComponent<TMP_InputField>().inputValidator = new TMP_PhoneNumberValidator();
    }

    static GameObject Make(string name, GameObject parent = null)
    {
        GameObject made = new GameObject(name);
        // A null parent leaves the object at the root.
        made.transform.parent = parent?.transform;
        return made;
    }

    static GameObject At(string name, float x, float y, float z)
    {
        GameObject made = Make(name);
        made.transform.position = new Vector3(x, y, z);
        return made;
    }

    /// <summary>
    /// Every ball, in the menu or the game, gets a Rigidbody and a SphereCollider before its script
    /// is added.
    /// </summary>
    static GameObject Sphere<T>(string name) where T : Component, new()
    {
        GameObject sphere = Make(name);
        sphere.AddComponent<Rigidbody>();
        sphere.AddComponent<SphereCollider>();
        sphere.AddComponent<T>();
        return sphere;
    }

    static GameObject Paddle(string name, float z)
    {
        GameObject paddle = At(name, 0f, 0.5f, z);
        paddle.AddComponent<ShowPoints>();
        paddle.AddComponent<AudioSource>();
        // The paddle is a box 4 along x and 1 along y and z, centred at height 0.5.
        paddle.AddComponent<BoxCollider>().size = new Vector3(4f, 1f, 1f);
        return paddle;
    }

    static GameObject GoalZone(string name, float z)
    {
        GameObject zone = At(name, 0f, 0f, z);
        BoxCollider trigger = zone.AddComponent<BoxCollider>();
        trigger.size = new Vector3(200f, 4f, 2f);
        // Because the zone is a trigger, Engine.Collide sends it OnTriggerEnter instead of
        // OnCollisionEnter when a ball with a Rigidbody enters.
        trigger.isTrigger = true;
        zone.AddComponent<AudioSource>();
        return zone;
    }

    static T Popup<T>(string name, string text) where T : Component, new()
    {
        GameObject popup = Make(name);
        // The popup uses a world-space TextMeshPro, unlike the TextMeshProUGUI that Text adds.
        popup.AddComponent<TextMeshPro>().text = text;
        return popup.AddComponent<T>();
    }

    static TextMeshProUGUI Text(string name, string text, GameObject parent = null)
    {
        TextMeshProUGUI label = Make(name, parent).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// A button and its label share one object.
    /// </summary>
    static Button Button(string name, string label, UnityAction onClick, GameObject parent = null)
    {
        // Text makes the object with its label, and the Button goes on that same object, which is
        // what Label relies on.
        Button button = Text(name, label, parent).gameObject.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static TextMeshProUGUI Label(Button button)
    {
        return button.GetComponent<TextMeshProUGUI>();
    }

    static Slider Slider(string name, UnityAction onChange)
    {
        Slider slider = Make(name).AddComponent<Slider>();
        if (onChange != null)
        {
            // The lambda discards the slider's new value and calls onChange with no argument.
            slider.onValueChanged.AddListener(value => onChange());
        }
        return slider;
    }

    static TMP_Dropdown Dropdown(string name, UnityAction onChange, GameObject parent = null, int startValue = 0)
    {
        TMP_Dropdown dropdown = Make(name, parent).AddComponent<TMP_Dropdown>();
        // The value is set before any listener is added, so the start value calls no script
        // method.
        dropdown.value = startValue;
        if (onChange != null)
        {
            dropdown.onValueChanged.AddListener(value => onChange());
        }
        return dropdown;
    }

    static AudioClip Clip(string name)
    {
        // A placeholder clip carries only its name, which the show command prints.
        return new AudioClip { name = name };
    }

    /// <summary>
    /// The four tracks, in the order of GameManager's comment, and the click sound.
    /// </summary>
    static void SetMusics(MonoBehaviour target)
    {
        // Field names and clip names can differ: the field bernadette gets a clip named
        // Bernadette. UImenu and GameManager both need all five fields, or Set throws.
        Set(target, "jump", Clip("jump"), "bernadette", Clip("Bernadette"), "airTone", Clip("Air_tone"),
            "SeaAndBirds", Clip("Sea_and_birds"), "buttonsClicked", Clip("click"));
    }

    /// <summary>
    /// Fills inspector fields, public or private, as Unity's serializer does: name, value, ...
    /// </summary>
    static void Set(object target, params object[] fieldsAndValues)
    {
        // Arguments come in pairs: even indexes hold field names and odd indexes their values, so
        // an odd count throws IndexOutOfRangeException. GetField returns null for a missing name,
        // including a private field declared only on a base class, and SetValue then throws
        // NullReferenceException. A value of the wrong type throws ArgumentException.
        for (int i = 0; i < fieldsAndValues.Length; i += 2)
        {
            target.GetType().GetField((string)fieldsAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .SetValue(target, fieldsAndValues[i + 1]);
        }
    }
}
