/*
 * Localizes the main menu labels from the textLangues row chosen by the "lang" PlayerPrefs index.
 * Start applies the stored index, or stores 0 and leaves the labels as authored when none exists.
 * CurrentLangue can also be called with a new index, and it then saves that index so the in-game
 * translation components read it when they next start.
 */
using TMPro;
using UnityEngine;

[System.Serializable]
public class TextLangues
{
    public string langue;
    public string easy;
    public string medium;
    public string difficult;
    public string quit;
    public string musicOptions;
    public string credits;
    public string chooseYourMusic;
}


public class SetLangues : MonoBehaviour
{
    public TextLangues[] textLangues;
    public TextMeshProUGUI easy;
    public TextMeshProUGUI medium;
    public TextMeshProUGUI difficult;
    public TextMeshProUGUI quit;
    public TextMeshProUGUI musicOptions;
    public TextMeshProUGUI credits;
    public TextMeshProUGUI chooseYourMusic;

    void Start()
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
        easy.text = textLangues[index].easy;
        medium.text = textLangues[index].medium;
        difficult.text = textLangues[index].difficult;
        musicOptions.text = textLangues[index].musicOptions;
        quit.text = textLangues[index].quit;
        credits.text = textLangues[index].credits;
        chooseYourMusic.text = textLangues[index].chooseYourMusic;
        // Saving comes after the labels are set, so an out-of-range index throws at the first
        // array access before it is stored.
        PlayerPrefs.SetInt("lang", index);
    }

}
