/*
 * Plays MainGame through the Game helpers and checks its rules by outcome: the serve and rebounds,
 * both paddles' moves and bounds, the IA speed roll per level, points shifting the two sliders, a
 * match won or lost at the fifth point with its saved counts, pause and options stopping time, the
 * scores panel and its erase alert, the way back to the menu, the saved language and self-removing
 * labels. Each test opens with Game.Play or Game.Start, which reset saved values, time scale and
 * mouse button before loading a scene. Game.Do sends each command and asserts that it answers with
 * an empty string.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MainGameTests
{
    [Fact]
    public void BallIsServedAfterTwoSecondsAndSentBackByThePaddle()
    {
        Game.Play();
        Rigidbody ball = Game.Ball().GetComponent<Rigidbody>();
        // At 1.9 s the ball is still at rest; by 2.1 s it has been served at 18 towards the
        // player's side, negative z.
        Game.Do("run 1.9");
        Assert.Equal("(0.00, 0.00, 0.00)", ball.velocity.ToString());
        Game.Do("run 0.2");
        Assert.Equal("(0.00, 0.00, -18.00)", ball.velocity.ToString());
        // One more second lets the ball meet the undragged paddle square on and come straight back
        // at the same 18.
        Game.Do("run 1");
        Assert.Equal("(0.00, 0.00, 18.00)", ball.velocity.ToString());
    }

    [Fact]
    public void ReboundAngleFollowsTheHitPointOnEitherPaddle()
    {
        Game.Play();
        Rigidbody ball = Game.Ball().GetComponent<Rigidbody>();
        // The 10-pixel drag leaves the player's paddle at x 1, so the ball at x 0 meets it one
        // unit from its centre.
        Game.Do("mouse 100 0", "run 0.1", "mouse 110 0", "run 0.1", "release", "run 2.6");
        // One unit left of the centre of a 4-wide paddle: direction (-0.25, 0, 1), normalised.
        Assert.Equal("(-4.37, 0.00, 17.46)", ball.velocity.ToString());

        // The ball then meets the IA paddle and heads back; the rebound keeps a speed of 18 in the
        // x-z plane, checked to three decimals.
        Game.Do("run 1.6");
        Assert.True(ball.velocity.z < 0f);
        Assert.Equal(18.0, Math.Sqrt(ball.velocity.x * ball.velocity.x + ball.velocity.z * ball.velocity.z), 3);
    }

    [Fact]
    public void PlayerPaddleFollowsTheDragAndAContactRerollsTheIASpeed()
    {
        Game.Play();
        IA iA = Game.Get<IA>("IA");
        // Holding at 100 and moving to 110 is a 10-pixel drag, which moves the paddle one unit.
        Game.Do("mouse 100 0", "run 0.1", "mouse 110 0", "run 0.1");
        Assert.Equal(1f, Game.Find("Player").transform.position.x, 4);

        // Zeroing the speed first means that a nonzero value after the ball has met a paddle can
        // only come from a new roll.
        iA.speed = 0f;
        Game.Do("run 2.8");
        Assert.NotEqual(0f, iA.speed);
    }

    [Fact]
    public void PaddlesAreKeptBetweenTheirBounds()
    {
        Game.Play();
        Transform player = Game.Find("Player").transform;
        // 900 pixels would be 90 units; the paddle stops at 12. The 3000-pixel drag back left
        // stops at -12.8, so the bounds are not symmetric.
        Game.Do("mouse 100 0", "run 0.1", "mouse 1000 0", "run 0.1");
        Assert.Equal(12f, player.position.x);
        Game.Do("mouse -2000 0", "run 0.1");
        Assert.Equal(-12.8f, player.position.x);

        Transform iA = Game.Find("IA").transform;
        // With the ball far to each side the IA runs to its bound: at 18 per second the 24.8 units
        // from 12 to -12.8 take about 1.38 s, inside the 1.5 s run.
        Game.Ball().transform.position = new Vector3(30f, 0.4f, 0f);
        Game.Do("run 1");
        Assert.Equal(12f, iA.position.x);
        Game.Ball().transform.position = new Vector3(-30f, 0.4f, 0f);
        Game.Do("run 1.5");
        Assert.Equal(-12.8f, iA.position.x);
    }

    [Fact]
    public void IAPaddleChasesTheBallsX()
    {
        Game.Play();
        Game.Ball().transform.position = new Vector3(5f, 0.4f, 0f);
        Game.Do("run 0.1");
        // Five physics steps at the easy speed of 18.
        Assert.Equal(1.8f, Game.Find("IA").transform.position.x, 4);
    }

    /// <summary>
    /// Each row pins a level, a seed and the speed the roll must give; seed 2 yields 18/3.5, 7 and
    /// 8 across the levels, so the roll depends on the level too.
    /// </summary>
    [Theory]
    [InlineData(1, 2, 18f / 3.5f)]
    [InlineData(1, 0, 18f / 2.5f)]
    [InlineData(1, 1, 18f)]
    [InlineData(2, 2, 7f)]
    [InlineData(2, 0, 21f / 2.5f)]
    [InlineData(3, 2, 8f)]
    [InlineData(3, 0, 12f)]
    public void IASpeedRollDependsOnTheLevel(int level, int seed, float speed)
    {
        Game.Play(level);
        // Game.Play does not reseed, so the seed is set after loading, making the roll below start
        // from it.
        UnityEngine.Random.InitState(seed);
        GameManager.singleton.IArandomReaction();
        Assert.Equal(speed, Game.Get<IA>("IA").speed, 4);
    }

    [Fact]
    public void PlayerPointMovesTheBarsAndBringsANewBallThreeSecondsLater()
    {
        Game.Play();
        GameObject ball = Game.Ball();
        // One 0.02 s step after the ball enters the IA's goal zone the point counts: labels appear
        // and the sliders move 0.1 each way from 0.5. Game.Find takes the last object of a name,
        // so the newest clones are read.
        Game.Goal(16.6f, 0.02f);
        Assert.Equal("Goal!", Game.Text("Goal(Clone)"));
        Assert.Equal("+1", Game.Text("Bonus(Clone)"));
        Assert.Equal("-1", Game.Text("Malus(Clone)"));
        Assert.True(Game.Find("HitEffect(Clone)"));
        Assert.Equal(0.6f, Game.Value("playerSliderPoints"), 4);
        Assert.Equal(0.4f, Game.Value("iASliderPoints"), 4);

        // The scored ball is gone after about 1 s; no new ball exists at 2.82 s after the goal,
        // and one does at 3.12 s.
        Game.Do("run 1");
        Assert.False(ball);
        Game.Do("run 1.8");
        Assert.False(Game.Ball());
        Game.Do("run 0.3");
        Assert.True(Game.Ball());
    }

    [Fact]
    public void IAPointShowsThePlayerCameraOnTheBallsSide()
    {
        Game.Play();
        // Served at 2 s, the ball heads to the player while a 100-pixel drag carries the paddle
        // ten units away, so the IA scores.
        Game.Do("run 2.1", "mouse 100 0", "run 0.1", "mouse 200 0", "run 1");
        Assert.Equal(0.6f, Game.Value("iASliderPoints"), 4);
        Assert.Equal(0.4f, Game.Value("playerSliderPoints"), 4);
        Assert.Equal("Oh no!", Game.Text("OHNO(Clone)"));
        // With the ball at x 0 the right-hand player camera replaces the main camera; at x -3
        // below, the left-hand one does.
        Assert.True(Game.Shown("RightCameraPlayer"));
        Assert.False(Game.Shown("MainCamera"));

        Game.Do("run 3");
        Assert.True(Game.Ball());
        Assert.True(Game.Shown("MainCamera"));
        // A ball at rest in the goal zone, left of centre: the sky colliders cannot remove it.
        GameObject ball = Game.Ball();
        Game.Goal(-16.6f, 0.1f, -3f);
        Assert.True(Game.Shown("LeftCameraPlayer"));
        Game.Do("run 0.9");
        Assert.False(ball);
    }

    [Fact]
    public void SkyCollidersDestroyTheBall()
    {
        // z -21.3 lies beyond the player's goal zone at -16.6; a single 0.02 s step there removes
        // the ball.
        Game.Play();
        Game.Goal(-21.3f, 0.02f);
        Assert.False(Game.Ball());
    }

    [Fact]
    public void FifthPlayerPointWinsTheMatchAndSavesIt()
    {
        Game.Play();
        // Each Goal runs 3.1 s by default, long enough for the next ball to appear, so four points
        // take the player's slider from 0.5 to 0.9.
        for (int i = 0; i < 4; i++)
        {
            Game.Goal(16.6f);
        }
        Assert.Equal(0.9f, Game.Value("playerSliderPoints"), 4);
        Assert.False(Game.Shown("cupPlayer"));

        // The fifth point wins: both sliders return to 0.5, and the easy played and won counts
        // reach 1 in PlayerPrefs and on the scores text.
        Game.Goal(16.6f, 0.02f);
        Assert.Equal("You win!", Game.Text("YouWin(Clone)"));
        Assert.True(Game.Find("StarsPlayer(Clone)"));
        Assert.True(Game.Shown("cupPlayer"));
        Assert.Equal(0.5f, Game.Value("playerSliderPoints"));
        Assert.Equal(0.5f, Game.Value("iASliderPoints"));
        Assert.Equal(1, PlayerPrefs.GetInt("gamesEasyPlayed"));
        Assert.Equal(1, PlayerPrefs.GetInt("easyWon"));
        Assert.Equal("1", Game.Text("gamesEasyWonIntegerText"));
    }

    [Fact]
    public void FifthIAPointLosesTheMatchAndTheRefereeCameraTravels()
    {
        Game.Play();
        for (int i = 0; i < 4; i++)
        {
            Game.Goal(-16.6f);
        }
        Assert.False(Game.Shown("cupIA"));
        Game.Goal(-16.6f, 0.1f);
        Assert.Equal("You lose!", Game.Text("YouLoose(Clone)"));
        Assert.True(Game.Find("StarsIA(Clone)"));
        Assert.True(Game.Shown("cupIA"));
        Assert.Equal(0.5f, Game.Value("iASliderPoints"));
        Assert.Equal(1, PlayerPrefs.GetInt("gamesEasyPlayed"));
        // A loss counts the game as played but leaves easyWon at 0.
        Assert.Equal(0, PlayerPrefs.GetInt("easyWon"));

        // The referee camera's z must grow during the next 3 s while no ball is in play; 3 s more
        // bring back the ball and main camera and hide the cup.
        Transform referee = Game.Find("CameraArbitre").transform;
        float z = referee.position.z;
        Game.Do("run 3");
        Assert.True(Game.Shown("CameraArbitre"));
        Assert.True(referee.position.z > z);
        Assert.False(Game.Ball());
        Game.Do("run 3");
        Assert.True(Game.Ball());
        Assert.True(Game.Shown("MainCamera"));
        Assert.False(Game.Shown("cupIA"));
    }

    [Fact]
    public void PauseStopsTimeUntilBackToGame()
    {
        Game.Play();
        // Paused 0.1 s after the serve, so the ball is moving when time stops.
        Game.Do("run 2.1", "click buttonPause", "run 0.1");
        Assert.Equal(0f, Time.timeScale);
        float z = Game.Ball().transform.position.z;
        Game.Do("run 1");
        Assert.Equal(z, Game.Ball().transform.position.z);

        // After resuming, z keeps falling because the served ball still travels towards the
        // player.
        Game.Do("click buttonBackToGame", "run 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Game.Ball().transform.position.z < z);
    }

    [Fact]
    public void OptionsStopTimeAndSetTheMusicThatANewGameStartsWith()
    {
        Game.Start("Menu");
        // Chosen in the menu, dropdown value 2 and volume 0.3 carry into the game that buttonEasy
        // starts, on the GameManager's AudioSource.
        Game.Do("run 8", "click buttonOpenMusicOptions", "set DropDownmusic 2", "set musicSlider 0.3", "click buttonEasy", "run 0.02");
        AudioSource music = Game.Get<AudioSource>("GameManager");
        Assert.Equal("Air_tone", music.clip.name);
        Assert.Equal(0.3f, music.volume);

        // The in-game options stop time and hide the volume and score sliders, yet the dropdown
        // still switches the clip.
        Game.Do("click buttonOpenOptions", "run 0.02");
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Game.Shown("musicSlider"));
        Assert.False(Game.Shown("iASliderPoints"));
        Assert.False(Game.Shown("playerSliderPoints"));
        Game.Do("set DropDownmusic 1");
        Assert.Equal("Bernadette", music.clip.name);

        Game.Do("click buttonCloseOptions", "run 0.02", "set musicSlider 0.8");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Game.Shown("playerSliderPoints"));
        Assert.Equal(0.8f, music.volume);
    }

    static void SaveScores()
    {
        // A distinct count for each key lets every scores text be matched to one key; clean false
        // keeps them through Game.Play.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("gamesEasyPlayed", 4);
        PlayerPrefs.SetInt("easyWon", 2);
        PlayerPrefs.SetInt("gamesMediumPlayed", 5);
        PlayerPrefs.SetInt("mediumWon", 1);
        PlayerPrefs.SetInt("gamesDifficultPlayed", 3);
        PlayerPrefs.SetInt("difficultWon", 0);
        Game.Play(clean: false);
    }

    [Fact]
    public void ScoresPanelShowsTheSavedCounts()
    {
        SaveScores();
        Game.Do("click buttonOpenOptions", "click openScores");
        Assert.Equal("4", Game.Text("gamesEasyPlayedIntegerText"));
        Assert.Equal("2", Game.Text("gamesEasyWonIntegerText"));
        Assert.Equal("5", Game.Text("gamesMediumPlayedIntegerText"));
        Assert.Equal("1", Game.Text("gamesMediumWonIntegerText"));
        Assert.Equal("3", Game.Text("gamesDifficultPlayedIntegerText"));
        Assert.Equal("0", Game.Text("gamesDifficultWonIntegerText"));
        Game.Do("click closeScores");
        Assert.False(Game.Shown("panelScoresBackUp"));
    }

    [Fact]
    public void ErasingAScoreLineAsksFirstAndZeroesOnlyThatLevel()
    {
        SaveScores();
        Game.Do("click buttonOpenOptions", "click openScores", "click eraseMedium");
        Assert.True(Game.Shown("panelAlertBeforeEraseScoreLine"));
        // No closes the alert and keeps the medium counts; Yes then zeroes both medium keys and
        // their text, leaving the easy ones.
        Game.Do("click secondNo");
        Assert.False(Game.Shown("panelAlertBeforeEraseScoreLine"));
        Assert.Equal(5, PlayerPrefs.GetInt("gamesMediumPlayed"));

        Game.Do("click eraseMedium", "click secondYes");
        Assert.False(Game.Shown("panelAlertBeforeEraseScoreLine"));
        Assert.Equal("0", Game.Text("gamesMediumPlayedIntegerText"));
        Assert.Equal(0, PlayerPrefs.GetInt("gamesMediumPlayed"));
        Assert.Equal(0, PlayerPrefs.GetInt("mediumWon"));
        Assert.Equal(4, PlayerPrefs.GetInt("gamesEasyPlayed"));

        // A line outside 1 to 3 erases nothing and leaves the alert open.
        GameManager.singleton.OpenAlertBeforeEraseScoreLine(4);
        Game.Do("click secondYes");
        Assert.True(Game.Shown("panelAlertBeforeEraseScoreLine"));
        Assert.Equal(3, PlayerPrefs.GetInt("gamesDifficultPlayed"));
    }

    [Fact]
    public void BackToMenuAsksFirst()
    {
        Game.Play();
        Game.Do("click buttonOpenOptions", "click buttonBackToMenu");
        Assert.True(Game.Shown("panelAlertBeforeBackToMenu"));
        Game.Do("click no");
        Assert.False(Game.Shown("panelAlertBeforeBackToMenu"));

        // Yes loads Menu, and time scale is back to 1 even though the options had stopped it.
        Game.Do("click buttonBackToMenu", "click yes", "run 0.02");
        Assert.Equal("Menu", SceneManager.loadedScene);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void MainGameShowsTheSavedLanguage()
    {
        // lang is saved before loading, so buttons, score table, alert and goal labels all open in
        // French.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("lang", 1);
        Game.Play(clean: false);
        Assert.Equal("Retour au jeu", Game.Text("buttonBackToGame"));
        Assert.Equal("Jouées", Game.Text("gamePlayedDifficult"));
        Assert.Equal("Non", Game.Text("secondNo"));
        Game.Goal(16.6f, 0.02f);
        Assert.Equal("But !", Game.Text("Goal(Clone)"));
        // Waits for the next ball, since Game.Goal moves whichever ball is in play.
        Game.Do("run 3.1");
        Game.Goal(-16.6f, 0.02f);
        Assert.Equal("Oh non !", Game.Text("OHNO(Clone)"));
    }

    [Fact]
    public void MainCameraFollowsThePlayersX()
    {
        Game.Play();
        // A 30-pixel drag puts the player at x 3, and the main camera follows to the same x.
        Game.Do("mouse 100 0", "run 0.1", "mouse 130 0", "run 0.1");
        Assert.Equal(3f, Game.Find("MainCamera").transform.position.x, 4);
    }

    [Fact]
    public void SpawnedLabelsRemoveThemselvesAfterThreeSeconds()
    {
        Game.Play();
        // A Bonus label spawned by hand, with no goal, is still there at 2.9 s and gone by 3.1 s.
        GameObject label = UnityEngine.Object.Instantiate(Resources.Load("Bonus") as GameObject);
        Game.Do("run 2.9");
        Assert.True(label);
        Game.Do("run 0.2");
        Assert.False(label);
    }
}
