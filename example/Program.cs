// The console player: it plays the host's part for the game's scripts (input, frames, the screen as
// text), where Unity would run the game.
using System;
using System.Globalization;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class ConsolePlayer
{
    /// <summary>
    /// Set only by the Application.quitting handler added in Main; once it is true, the read loop
    /// stops before it reads another line.
    /// </summary>
    static bool quit;

    /// <summary>
    /// Loads the scene named by the first argument, Menu when there is none, then reads commands,
    /// one a line, until the input ends or the game quits.
    /// </summary>
    public static void Main(string[] args)
    {
        // This is subscribed before the first scene is built, so the loop sees a quit raised at
        // any point, even during that scene's first frame.
        Application.quitting += () => quit = true;
        Start(args.Length > 0 ? args[0] : "Menu");
        string line;
        // quit is tested before ReadLine, so after a command that quits the game the loop ends
        // without waiting for more input; closed input (null) also ends it.
        while (!quit && (line = Console.ReadLine()) != null)
        {
            string output;
            try
            {
                output = Execute(line);
            }
            catch (FormatException)
            {
                // Number throws FormatException on text that is not a number, such as "run soon",
                // or on a missing value, as in "set musicSlider"; the empty command then answers
                // with the command list.
                output = Execute("");
            }
            // Commands that succeed return "", so only show, the help text and the "no ... is
            // shown" messages print anything.
            if (output.Length > 0)
            {
                Console.WriteLine(output);
            }
        }
    }

    /// <summary>
    /// Register must come first: LoadScene only records the name, and the Frame that follows looks
    /// up the builder, builds the scene, sends Awake and Start, and plays the first 0.02 s.
    /// </summary>
    public static void Start(string scene)
    {
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    /// <summary>
    /// Runs one command and returns what it prints.
    /// </summary>
    public static string Execute(string line)
    {
        // The line is split into at most three words, so type keeps the spaces in its text: "type
        // name hello world" gives "type", "name" and "hello world".
        string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string name = words.Length > 1 ? words[1] : "";
        string argument = words.Length > 2 ? words[2] : "";
        // The object is looked up for every command; for run and mouse the second word is a
        // number, so the target found there goes unused.
        GameObject target = GameObject.Find(name);
        switch (words.Length > 0 ? words[0] : "")
        {
            case "run":
                // This plays 50 frames a second, rounded: "run 1.5" plays 75 frames, and "run 0"
                // or a negative time plays none.
                for (int frames = (int)Math.Round(Number(name) * 50f); frames > 0; frames--)
                {
                    Engine.Frame();
                }
                return "";
            case "click":
                Button button = target?.GetComponent<Button>();
                if (button == null)
                {
                    return "no button " + name + " is shown";
                }
                button.onClick.Invoke();
                return "";
            case "set":
                Slider slider = target?.GetComponent<Slider>();
                TMP_Dropdown dropdown = target?.GetComponent<TMP_Dropdown>();
                if (slider != null)
                {
                    slider.value = Number(argument);
                }
                else if (dropdown != null)
                {
                    // The cast truncates, so "set DropDownmusic 2.7" selects option 2.
                    dropdown.value = (int)Number(argument);
                }
                else
                {
                    return "no slider or dropdown " + name + " is shown";
                }
                return "";
            case "type":
                TMP_InputField field = target?.GetComponent<TMP_InputField>();
                if (field == null)
                {
                    return "no input field " + name + " is shown";
                }
                // The text goes in one character at a time through Append, as typed keys would,
                // instead of being set all at once.
                foreach (char ch in argument)
                {
                    field.Append(ch);
                }
                return "";
            case "mouse":
                // The button stays held through later run commands until a release command.
                Input.mousePosition = new Vector3(Number(name), Number(argument), 0f);
                Input.leftButtonHeld = true;
                return "";
            case "release":
                Input.leftButtonHeld = false;
                return "";
            case "show":
                return Show();
            default:
                return "commands: run SECONDS, click NAME, set NAME VALUE, type NAME TEXT, mouse X Y, release, show";
        }
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The scene's name, then a line for each active object: its name, its position and what it
    /// shows.
    /// </summary>
    static string Show()
    {
        // Objects are listed in creation order; prefabs never appear, because they are not in
        // Engine.objects.
        var screen = new StringBuilder(SceneManager.loadedScene);
        foreach (GameObject o in Engine.objects)
        {
            // activeInHierarchy also hides the children of an inactive panel.
            if (!o.activeInHierarchy)
            {
                continue;
            }
            screen.Append('\n').Append(o.name).Append(' ').Append(o.transform.position);
            TMP_Text text = o.GetComponent<TMP_Text>();
            Slider slider = o.GetComponent<Slider>();
            TMP_Dropdown dropdown = o.GetComponent<TMP_Dropdown>();
            TMP_InputField field = o.GetComponent<TMP_InputField>();
            AudioSource audio = o.GetComponent<AudioSource>();
            Rigidbody body = o.GetComponent<Rigidbody>();
            if (text != null)
            {
                screen.Append(" \"").Append(text.text).Append('"');
            }
            if (slider != null)
            {
                // "0.##" prints at most two decimals in invariant culture: 0.456 gives 0.46, and 1
                // gives 1.
                screen.Append(" value ").Append(slider.value.ToString("0.##", CultureInfo.InvariantCulture));
            }
            if (dropdown != null)
            {
                screen.Append(" value ").Append(dropdown.value);
            }
            if (field != null)
            {
                screen.Append(" \"").Append(field.text).Append('"');
            }
            // A source with no clip prints nothing, because the line needs clip.name.
            if (audio != null && audio.clip != null)
            {
                screen.Append(" clip ").Append(audio.clip.name).Append(" volume ")
                    .Append(audio.volume.ToString("0.##", CultureInfo.InvariantCulture)).Append(audio.isPlaying ? " playing" : " stopped");
            }
            if (body != null)
            {
                screen.Append(" velocity ").Append(body.velocity);
            }
        }
        return screen.ToString();
    }
}
