using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game the way the console player does, from a clean state.
/// </summary>
static class Game
{
    public static void Start(string scene)
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        Input.leftButtonHeld = false;
        Random.InitState(1);
        ConsolePlayer.Start(scene);
    }

    /// <summary>
    /// MainGame at a level (1 easy, 2 medium, 3 difficult), as the menu's level buttons leave it;
    /// with clean false the saved values set by the test are kept.
    /// </summary>
    public static void Play(int level = 1, bool clean = true)
    {
        if (clean)
        {
            PlayerPrefs.DeleteAll();
        }
        Time.timeScale = 1f;
        Input.leftButtonHeld = false;
        UImenu.buttonEasyEnabled = level == 1;
        UImenu.buttonMediumEnabled = level == 2;
        UImenu.buttonDifficultEnabled = level == 3;
        ConsolePlayer.Start("MainGame");
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Assert.Equal("", ConsolePlayer.Execute(command));
        }
    }

    public static GameObject Find(string name)
    {
        return Engine.objects.Last(o => o.name == name);
    }

    public static T Get<T>(string name)
    {
        return Find(name).GetComponent<T>();
    }

    public static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    public static string Text(string name)
    {
        return Get<TMPro.TMP_Text>(name).text;
    }

    public static float Value(string name)
    {
        return Get<UnityEngine.UI.Slider>(name).value;
    }

    public static GameObject Ball()
    {
        return GameManager.singleton.target;
    }

    /// <summary>
    /// Puts the ball in play into a goal zone (z 16.6 for the IA's, -16.6 for the player's) at x,
    /// then plays the given seconds.
    /// </summary>
    public static void Goal(float z, float seconds = 3.1f, float x = 0f)
    {
        Ball().transform.position = new Vector3(x, 0.4f, z);
        Do("run " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }
}
