/*
 * Holds per-language string tables and the components that copy one row into TextMeshPro texts.
 * The row is the language index stored under the PlayerPrefs key "lang", and it selects by array
 * position, so every inspector-filled array must list languages in the same order. The four prefab
 * components apply it in Awake and TranslateTextsInMainGame in Start. With no key stored, each one
 * writes 0 and leaves its texts as authored. Unlike SetLangues, none of these CurrentLangue
 * methods writes the index back.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// One language's strings for the in-game UI, picked by position in
/// TranslateTextsInMainGame.textMainGame.
/// </summary>
[System.Serializable]
public class TextMainGameLangues
{
    public string langue;
    public string chooseYourMusic;
    public string openScores;
    public string backToMenu;
    public string closeOptions;
    public string backToGame;
    public string alertBeforeBackToMenu;
    public string yes; 
    public string no;
    public string alertBeforeEraseLineScore;
    public string closeScores;
    public string iAloose;
    public string iAwin;
    public string playerLoose;
    public string playerWin;
    public string gamePlayed;
    public string won;
}

/// <summary>
/// Single-string rows for the prefab texts. Each pairs a language label with the one word its
/// matching component below displays.
/// </summary>
[System.Serializable]
public class TextPrefabYouLoose
{
    public string langue;
    public string youLoose;
}
[System.Serializable]
public class TextPrefabYouWin
{
    public string langue;
    public string youWin;
}
[System.Serializable]
public class TextPrefabGoal
{
    public string langue;
    public string goal;
}
[System.Serializable]
public class TextPrefabOhNoo
{
    public string langue;
    public string ohNoo;
}

/// <summary>
/// Sets a single goal text from its own table. The OhNOo, YouLoose and YouWin components below
/// follow the same pattern.
/// </summary>
public class GoalMultiLangues : MonoBehaviour
{
    public TextPrefabGoal[] textPrefabGoal;
    public TextMeshPro goal;

    /// <summary>
    /// Running in Awake sets the text as soon as an instance is created, before its first rendered
    /// frame.
    /// </summary>
    private void Awake()
    {
        if (PlayerPrefs.HasKey("lang"))
        {
            var lang = PlayerPrefs.GetInt("lang");
            CurrentLangue(lang);
        }
        else
        {
            // With no stored language, only the key is written, and the text keeps what the prefab
            // was authored with.
            PlayerPrefs.SetInt("lang", 0);
        }
    }

    public void CurrentLangue(int index)
    {
        // An index past the end of textPrefabGoal throws IndexOutOfRangeException, so each table
        // needs a row for every language index that can be stored.
        goal.text = textPrefabGoal[index].goal;
    }
}
public class OhNOoMultiLangues : MonoBehaviour
{
    public TextPrefabOhNoo[] textPrefabOhNoo;
    public TextMeshPro ohNoo;

    private void Awake()
    {
        if (PlayerPrefs.HasKey("lang"))
        {
            var lang = PlayerPrefs.GetInt("lang");
            CurrentLangue(lang);
        }
        else
        {
            PlayerPrefs.SetInt("lang", 0);
        }
    }

    public void CurrentLangue(int index)
    {
        ohNoo.text = textPrefabOhNoo[index].ohNoo;
    }
}
public class YouLooseMultiLangues : MonoBehaviour
{
    public TextPrefabYouLoose[] textPrefabYouLoose;
    public TextMeshPro youLoose;

    private void Awake()
    {
        if (PlayerPrefs.HasKey("lang"))
        {
            var lang = PlayerPrefs.GetInt("lang");
            CurrentLangue(lang);
        }
        else
        {
            PlayerPrefs.SetInt("lang", 0);
        }
    }

    public void CurrentLangue(int index)
    {
        youLoose.text = textPrefabYouLoose[index].youLoose;
    }
}
public class YouWinMultiLangues : MonoBehaviour
{
    public TextPrefabYouWin[] textPrefabYouWin;
    public TextMeshPro youWin;

    private void Awake()
    {
        if (PlayerPrefs.HasKey("lang"))
        {
            var lang = PlayerPrefs.GetInt("lang");
            CurrentLangue(lang);
        }
        else
        {
            PlayerPrefs.SetInt("lang", 0);
        }
    }

    public void CurrentLangue(int index)
    {
        youWin.text = textPrefabYouWin[index].youWin;
    }
}

public class TranslateTextsInMainGame : MonoBehaviour
{
    public TextMainGameLangues[] textMainGame;
    public TextMeshProUGUI chooseYourMusic;
    public TextMeshProUGUI openScores;
    public TextMeshProUGUI backToMenu;
    public TextMeshProUGUI closeOptions;
    public TextMeshProUGUI backToGame;
    public TextMeshProUGUI alertBeforeBackToMenu;
    public TextMeshProUGUI yes;
    public TextMeshProUGUI no;
    public TextMeshProUGUI iAloose;
    public TextMeshProUGUI iAwin;
    public TextMeshProUGUI playerLoose;
    public TextMeshProUGUI playerWin;
    public TextMeshProUGUI alertBeforeEraseLineScore;
    public TextMeshProUGUI secondYes;
    public TextMeshProUGUI secondNo;
    public TextMeshProUGUI closeScores;
    public TextMeshProUGUI gamePlayedEasy;
    public TextMeshProUGUI wonEasy;
    public TextMeshProUGUI gamePlayedMedium;
    public TextMeshProUGUI wonMedium;
    public TextMeshProUGUI gamePlayedDifficult;
    public TextMeshProUGUI wonDifficult;


    private void Start()
    {
        if (PlayerPrefs.HasKey("lang"))
        {
            int lang = PlayerPrefs.GetInt("lang");
            CurrentLangue(lang);
        }
        else
        {
            PlayerPrefs.SetInt("lang", 0);
        }
    }

    /// <summary>
    /// Both confirmation dialogs reuse the same yes and no strings, and the three difficulty score
    /// rows share gamePlayed and won. So one row of 16 strings fills 22 labels.
    /// </summary>
    public void CurrentLangue(int index)
    {
        chooseYourMusic.text = textMainGame[index].chooseYourMusic;
        openScores.text = textMainGame[index].openScores;
        backToMenu.text = textMainGame[index].backToMenu;
        closeOptions.text = textMainGame[index].closeOptions;
        backToGame.text = textMainGame[index].backToGame;
        alertBeforeBackToMenu.text = textMainGame[index].alertBeforeBackToMenu;
        yes.text = textMainGame[index].yes;
        no.text = textMainGame[index].no;
        alertBeforeEraseLineScore.text = textMainGame[index].alertBeforeEraseLineScore;
        secondYes.text = textMainGame[index].yes;
        secondNo.text = textMainGame[index].no;
        closeScores.text = textMainGame[index].closeScores;
        iAloose.text = textMainGame[index].iAloose;
        iAwin.text = textMainGame[index].iAwin;
        playerLoose.text = textMainGame[index].playerLoose;
        playerWin.text = textMainGame[index].playerWin;
        gamePlayedEasy.text = textMainGame[index].gamePlayed;
        wonEasy.text = textMainGame[index].won;
        gamePlayedMedium.text = textMainGame[index].gamePlayed;
        wonMedium.text = textMainGame[index].won;
        gamePlayedDifficult.text = textMainGame[index].gamePlayed;
        wonDifficult.text = textMainGame[index].won;
    }

}
