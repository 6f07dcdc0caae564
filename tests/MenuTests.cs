/*
 * Drives the Menu scene through the Game helper and checks the results in Unity objects and
 * PlayerPrefs. Each test starts the scene fresh, advances time with "run" commands, and then
 * clicks buttons or sets controls by object name. The tests cover the intro camera, music options,
 * language choice, credits, quitting, level choice and the rolling menu balls. PlayerPrefs values
 * written in one scene start are read back after a later start.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    [Fact]
    public void IntroShowsTheMenuOnceTheCameraStops()
    {
        Game.Start("Menu");
        Game.Do("run 7");
        // At 7 the menu is still hidden; one more unit reveals it, so the intro ends between 7 and
        // 8.
        Assert.False(Game.Shown("buttonEasy"));
        Game.Do("run 1");
        foreach (string name in new[] { "gameTitle", "buttonEasy", "buttonMedium", "buttonDifficult", "buttonOpenLangues",
            "buttonOpenMusicOptions", "buttonOpenCredits", "buttonQuit", "musicSlider" })
        {
            Assert.True(Game.Shown(name), name);
        }
        // Where the camera stops, compared through Vector3's two-decimal ToString text.
        Assert.Equal("(-16.00, 3.00, 0.00)", Game.Find("MainCamera").transform.position.ToString());
    }

    [Fact]
    public void MusicOptionsPlayAndSaveTheTrackAndVolume()
    {
        Game.Start("Menu");
        // Eight units clears the intro, so the later tests begin with the menu already up.
        Game.Do("run 8");
        AudioSource music = Game.Get<AudioSource>("UImenu");
        Assert.Equal("Sea_and_birds", music.clip.name);
        Assert.Equal(0.5f, music.volume);
        Assert.True(music.isPlaying);

        Game.Do("click buttonOpenMusicOptions", "set DropDownmusic 0", "set musicSlider 0.3");
        // Dropdown index 0 maps to the "jump" clip, and index 3 maps back to the default
        // "Sea_and_birds".
        Assert.Equal("jump", music.clip.name);
        // The chosen index and the slider volume are both saved in PlayerPrefs, under "music" and
        // "volumeMusic".
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
        Assert.Equal(0.3f, music.volume);
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("volumeMusic"));
        Game.Do("set DropDownmusic 3");
        Assert.Equal("Sea_and_birds", music.clip.name);

        Game.Do("click buttonCloseMusicOptions");
        Assert.False(Game.Shown("DropDownmusic"));
        Assert.False(Game.Shown("buttonCloseMusicOptions"));
    }

    [Fact]
    public void ChosenLanguageTranslatesTheMenuAndIsKeptForTheNextStart()
    {
        Game.Start("Menu");
        Game.Do("run 8", "click buttonOpenLangues", "click Francais", "click buttonCloseLangues");
        Assert.Equal("Facile", Game.Text("buttonEasy"));
        Assert.Equal("Choisis ta musique", Game.Text("chooseYourMusic"));
        // French is stored as language index 1.
        Assert.Equal(1, PlayerPrefs.GetInt("lang"));
        Assert.False(Game.Shown("Francais"));

        // This second start does not clear PlayerPrefs, so the saved "lang" value must translate
        // the menu again.
        ConsolePlayer.Start("Menu");
        Assert.Equal("Quitter", Game.Text("buttonQuit"));
    }

    [Fact]
    public void CreditsPanelOpensAndCloses()
    {
        Game.Start("Menu");
        Game.Do("run 8", "click buttonOpenCredits");
        Assert.True(Game.Shown("creditsText"));
        Game.Do("click buttonCloseCredits");
        Assert.False(Game.Shown("creditsText"));
        // Once the panel is hidden, clicking its close button again gives non-empty text from
        // Execute.
        Assert.NotEqual("", ConsolePlayer.Execute("click buttonCloseCredits"));
    }

    [Fact]
    public void QuitButtonEndsTheProgram()
    {
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        try
        {
            Game.Start("Menu");
            Game.Do("run 8", "click buttonQuit");
        }
        finally
        {
            // Unsubscribing in finally stops this handler from catching quit events in later
            // tests.
            Application.quitting -= onQuit;
        }
        Assert.True(quit);
    }

    [Fact]
    public void LevelButtonLoadsMainGameWithThatLevelsBall()
    {
        Game.Start("Menu");
        Game.Do("run 8", "click buttonDifficult");
        // Both level buttons hide as soon as the click lands, before the scene changes.
        Assert.False(Game.Shown("buttonEasy"));
        Assert.False(Game.Shown("buttonMedium"));

        // A short 0.02 step is enough for MainGame to load.
        Game.Do("run 0.02");
        Assert.Equal("MainGame", SceneManager.loadedScene);
        Assert.Equal("BallDifficult(Clone)", Game.Ball().name);
        // The difficult ball's speed is 24.
        Assert.Equal(24f, Game.Ball().GetComponent<Ball>().speed);
        Assert.Equal(0.3f, Game.Ball().transform.position.y);
    }

    [Fact]
    public void MenuBallsRollAlongMinusXFromTheirSpawnPoints()
    {
        Game.Start("Menu");
        Game.Do("run 1");
        // After one unit, each ball's position is checked with all three coordinates at two
        // decimals.
        Assert.Equal("(-10.20, 0.40, 0.00)", Game.Find("GreenBall").transform.position.ToString());
        Assert.Equal("(-20.40, 0.30, -10.00)", Game.Find("RedBall").transform.position.ToString());
        Assert.Equal("(-15.30, 0.40, 10.00)", Game.Find("YellowBall").transform.position.ToString());
    }
}
