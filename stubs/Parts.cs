// Stand-in for Unity's plain parts (Animator, ParticleSystem, renderers, Camera, AudioSource, CanvasGroup, Sprite),
// WaitForSeconds, Input, PlayerPrefs, Debug, Application and GUI: they keep their values; nothing is drawn or played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Component
    {
        public float speed = 1;
        Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        internal override void Copied()
        {
            parameters = new Dictionary<string, bool>(parameters);
        }

        /// <summary>
        /// Any name is accepted and stored here, unlike Unity, which warns when the controller
        /// defines no such parameter.
        /// </summary>
        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        // a trigger stays readable with GetBool
        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }

        public bool GetBool(string name)
        {
            return parameters.TryGetValue(name, out bool value) && value;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public class Sprite : Object
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public enum KeyCode
    {
        None,
        UpArrow,
        DownArrow,
        LeftArrow,
        RightArrow,
        G,
        R
    }

    // the host presses and releases; a down or up edge is seen for exactly one frame
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static bool mouseDown, mouseUp;
        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        /// <summary>
        /// Only button 0 is tracked here, so other buttons always read false, unlike Unity, which
        /// also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;

        public static void Press(KeyCode key)
        {
            held.Add(key);
            down.Add(key);
        }

        public static void Release(KeyCode key)
        {
            held.Remove(key);
            up.Add(key);
        }

        public static void PressMouse(Vector3 position)
        {
            mousePosition = position;
            mouseDown = true;
        }

        public static void ReleaseMouse(Vector3 position)
        {
            mousePosition = position;
            mouseUp = true;
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            mouseDown = mouseUp = false;
        }
    }

    // kept for as long as the process runs
    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in these dictionaries, unlike Unity, which writes them to storage that
        /// outlasts the process.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => floats.TryGetValue(key, out float value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            floats[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
            floats.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static int targetFrameRate;

        // there is no browser here
        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL: " + url);
        }
    }

    public static class GUI
    {
        // the labels drawn in the last frame, for the host to read
        public static readonly List<string> Labels = new List<string>();

        /// <summary>
        /// The rectangle is ignored and nothing is drawn, unlike Unity, which draws the label and
        /// allows the call only inside OnGUI.
        /// </summary>
        public static void Label(Rect position, string text)
        {
            Labels.Add(text);
        }
    }
}
