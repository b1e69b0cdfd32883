// The player's input for the example: typed commands run frames, press keys, swipe and click buttons; Screen tells what is shown.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VacuumShaders.CurvedWorld;

/// <summary>
/// Turns typed text into play: Run changes one line into input and host frames, and Screen reads
/// the loaded scene back as text, so Run's frames change what the next Screen call reports.
/// </summary>
public static class Commands
{
    // runs one command; false when the example ends
    public static bool Run(string line)
    {
        // Splitting with RemoveEmptyEntries drops repeated and outer spaces, so "  frames   3 "
        // gives two words and a blank line gives none.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // A line with no words maps to the empty case, which runs no frame and still returns
            // true.
            switch (words.Length == 0 ? "" : words[0])
            {
                case "":
                    break;
                case "frames":
                    Frames(int.Parse(words[1]));
                    break;
                case "wait":
                    // Seconds become whole frames by dividing by the frame time and rounding: with
                    // a frame time of 0.02, "wait 1.6" runs 80 frames. The invariant culture makes
                    // the decimal point a dot on any locale.
                    Frames((int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / Time.deltaTime));
                    break;
                case "key":
                    // An unknown key name makes Enum.Parse throw ArgumentException, caught below.
                    // The key is held for one frame and released in the next, so scripts see the
                    // press and the release on separate frames.
                    var key = Enum.Parse<KeyCode>(words[1]);
                    Input.Press(key);
                    Host.Frame();
                    Input.Release(key);
                    Host.Frame();
                    break;
                case "swipe":
                    // A direction other than the four keys throws KeyNotFoundException, caught
                    // below. Each drag is 200 pixels, well past Swiper's default dead zone of 50,
                    // and Swiper records the start on the press frame and reads the drag on the
                    // release frame.
                    var drag = new Dictionary<string, Vector3> { ["left"] = new Vector3(-200, 0, 0), ["right"] = new Vector3(200, 0, 0), ["up"] = new Vector3(0, 200, 0), ["down"] = new Vector3(0, -200, 0) }[words[1]];
                    Input.PressMouse(new Vector3(300, 300, 0));
                    Host.Frame();
                    Input.ReleaseMouse(new Vector3(300, 300, 0) + drag);
                    Host.Frame();
                    break;
                case "click":
                    Click(words[1], words.Length > 2 ? words[2] : null);
                    break;
                case "focus":
                    Host.Send("OnApplicationFocus", words[1] == "on");
                    Host.Frame();
                    break;
                case "quit":
                    // Quit runs no frame and returns false, so Program's loop stops without
                    // printing the screen again.
                    Host.Send("OnApplicationQuit");
                    return false;
                default:
                    Console.WriteLine("unknown command: " + words[0] + " (frames N, wait SECONDS, key NAME, swipe left|right|up|down, click METHOD [OBJECT], focus on|off, quit)");
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is KeyNotFoundException)
        {
            Console.WriteLine("cannot read '" + line + "': " + e.Message);
        }
        return true;
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Host.Frame();
    }

    // what a button's onClick does: the public method of the scene's behaviour that has it, then a frame
    static void Click(string method, string objectName)
    {
        // The first behaviour whose own type declares a public instance method of that name
        // handles the click; DeclaredOnly leaves inherited methods out, and later matches are
        // never tried.
        foreach (MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            MethodInfo handler = behaviour.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (handler == null)
                continue;
            object[] args = null;
            // A handler that takes a parameter receives the Transform of the scene object named by
            // the third word.
            if (handler.GetParameters().Length > 0)
            {
                GameObject target = objectName == null ? null : GameObject.Find(objectName);
                if (target == null)
                {
                    Console.WriteLine(method + " needs the name of a scene object");
                    // Without a usable object no handler runs and no frame passes.
                    return;
                }
                args = new object[] { target.transform };
            }
            try
            {
                handler.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                // Invoke wraps an exception thrown by the handler; its inner exception goes to
                // standard error and the frame after the click still runs.
                Console.Error.WriteLine(e.InnerException);
            }
            Host.Frame();
            // a button that loaded a scene: the new scene's first frame, as the player shows it
            if (!UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Contains(behaviour))
                Host.Frame();
            return;
        }
        Console.WriteLine("no button in this scene calls " + method);
    }

    public static string Screen()
    {
        // the shop's own canvases and texts count only while the shop is open
        var shopCanvas = GameObject.Find("shopCanvas");
        // GetComponentsInChildren<Transform> collects shopUI itself and every object under it,
        // which the canvas and text lists then skip.
        var shop = shopCanvas == null || shopCanvas.GetComponent<CanvasGroup>().alpha > 0 ? new GameObject[0] : Scenes.shopUI.GetComponentsInChildren<Transform>().Select(t => t.gameObject).ToArray();
        var texts = UnityEngine.Object.FindObjectsOfType<Text>()
            .Where(t => t.text != "" && !shop.Contains(t.gameObject))
            .Select(t => t.gameObject.name + " \"" + t.text + "\"");
        var sounds = UnityEngine.Object.FindObjectsOfType<AudioSource>()
            .Where(a => a.isPlaying).Select(a => a.gameObject.name + (a.mute ? " (muted)" : ""));
        var lines = new List<string>
        {
            "scene: " + SceneManager.GetActiveScene().name,
            "canvases: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<CanvasGroup>().Where(c => c.alpha > 0 && !shop.Contains(c.gameObject)).Select(c => c.gameObject.name)),
            "texts: " + string.Join(" | ", texts),
            "cameras: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Camera>().Where(c => c.enabled).Select(c => c.gameObject.name)),
            "sounds: " + string.Join(", ", sounds),
        };
        if (GUI.Labels.Count > 0)
            lines.Add("labels: " + string.Join(" | ", GUI.Labels));
        // Gems come from the saved GemKey rather than from a field; score prints with one decimal,
        // thirst and speed with two.
        var runner = UnityEngine.Object.FindObjectOfType<characterControls>();
        if (runner != null)
            lines.Add("run: score " + GM.score.ToString("F1") + "  gems " + PlayerPrefs.GetInt("GemKey") + "  thirst " + GM.thirst.ToString("F2")
                + "  lane " + runner.laneNum + "  speed " + GM.gameSpeed.ToString("F2") + "  position " + runner.transform.position);
        // Reflection lists the name of every public static bool field of GM that is true. The line
        // also reads the CurvedWorld_Controller and the arrowScript's Animator, so a scene with a
        // GM needs both; the arrow list keeps each direction whose Animator bool is set.
        if (UnityEngine.Object.FindObjectOfType<GM>() != null)
            lines.Add("GM: " + string.Join(" ", typeof(GM).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => f.FieldType == typeof(bool) && (bool)f.GetValue(null)).Select(f => f.Name))
                + "  bend " + CurvedWorld_Controller.get._V_CW_Bend_X + ", " + CurvedWorld_Controller.get._V_CW_Bend_Y
                + "  tutorial arrows " + string.Join(" ", new[] { "up", "down", "left", "right" }.Where(UnityEngine.Object.FindObjectOfType<arrowScript>().GetComponent<Animator>().GetBool))
                + "  passedTutorial " + PlayerPrefs.GetInt("passedTutorial"));
        var extras = UnityEngine.Object.FindObjectOfType<extrasMoveCam>();
        if (extras != null)
            lines.Add("camera: position " + extras.transform.position + "  gliding to " + extras.currentMount.gameObject.name);
        return string.Join(Environment.NewLine, lines);
    }
}
