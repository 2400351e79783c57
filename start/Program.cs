// The start: plays the engine's part for the game's scripts. It loads the Main view, builds it,
// runs the loop at the frame rate the game sets and reads typed commands, one a line:
//   PATH Method [arg]   sends the message to the object at PATH (a button press, an animation's end)
//   tap PATH            taps a world object
//   move x y z          walks the player there
//   wait SECONDS        lets the game run that long
//   show [PATH]         prints the tree under PATH: active objects, texts, sprites, buttons
//   pause / resume      the app goes to the background and back
//   quit                ends
using System;
using Object = UnityEngine.Object;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

static class Program
{
    static void Main()
    {
        Object.Instantiate(Resources.Load("Main")).name = "Main";
        Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            if (w[0] == "quit") return;
            try
            {
                Command(w);
            }
            catch (Exception e)
            {
                Console.WriteLine("? " + e.Message);
            }
        }
    }

    static void Command(string[] w)
    {
        switch (w[0])
        {
            case "wait":
                Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
                return;
            case "move":
                Object.FindObjectOfType<FirstPersonControllerEx>().transform.position =
                    new Vector3(Number(w[1]), Number(w[2]), Number(w[3]));
                break;
            case "tap":
                Find(w[1]).SendMessage("OnMouseDown");
                break;
            case "show":
                Show(w.Length > 1 ? Find(w[1]).transform : GameObject.Find("Main").transform, 0);
                return;
            case "pause":
            case "resume":
                Engine.ApplicationPause(w[0] == "pause");
                break;
            default:
                Find(w[0]).SendMessage(w[1], w.Length > 2 ? Arg(w[2]) : null);
                break;
        }
        Frame();
    }

    static void Frame()
    {
        Engine.Step(1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60));
    }

    static GameObject Find(string path)
    {
        return GameObject.Find(path) ?? throw new ArgumentException("no active object " + path);
    }

    static float Number(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static object Arg(string s)
    {
        if (int.TryParse(s, out int i)) return i;
        if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
        if (bool.TryParse(s, out bool b)) return b;
        return (object)GameObject.Find(s) ?? s;
    }

    static void Show(Transform t, int depth)
    {
        if (!t.gameObject.activeSelf) return;
        string line = new string(' ', depth * 2) + t.gameObject.name;
        Text text = t.GetComponent<Text>();
        if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) line += " \"" + text.text.Replace("\n", "\\n") + "\"";
        Image image = t.GetComponent<Image>();
        if (image != null && image.sprite != null) line += " [" + image.sprite.name + "]";
        Button button = t.GetComponent<Button>();
        if (button != null) line += button.interactable ? " (button)" : " (button, off)";
        Slider slider = t.GetComponent<Slider>();
        if (slider != null) line += " (slider " + slider.value.ToString("0.00", CultureInfo.InvariantCulture) + ")";
        Console.WriteLine(line);
        foreach (Transform child in t) Show(child, depth + 1);
    }
}
