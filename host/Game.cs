/*
 * Runs the game without a screen, driven by text. Start resets the engine, registers the five
 * build scenes and points PlayerPrefs at a file. It then hooks SceneBuilder.Build to every scene
 * load and loads scene 0. Run parses one command line and acts on UI objects in the active scene,
 * which Find locates by name in hierarchy order. Both go through Capture, which swaps Console.Out
 * for a buffer and returns whatever the game wrote during the call. Commands that change state
 * then advance time in fixed FrameTime steps, which stop early once the engine asks to quit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

namespace Host
{
    /// <summary>
    /// Does the Unity player's part on the stand-in engine: sets the build list, loads the main menu
    /// and plays typed commands. Each command returns what the game printed while it ran.
    /// </summary>
    public static class Game
    {
        /// <summary>
        /// Length of one frame in seconds. Wait divides durations by it, so 1 second is 50 frames,
        /// and the key command holds its input for a single frame.
        /// </summary>
        public const float FrameTime = 0.02f;

        // Frames after each command, so that what it starts happens.
        const float SettleTime = 0.1f;

        /// <summary>
        /// The sceneLoaded handler is added before LoadNow(0), so scene 0, the main menu, is built
        /// as it loads. The closing wait of 5 frames (0.1 / 0.02) lets what its scripts start run
        /// before the captured text comes back.
        /// </summary>
        public static string Start(string prefsPath)
        {
            return Capture(() =>
            {
                Engine.Reset();
                Engine.BuildScenes = new[] { Scenes.MainMenu, Scenes.SelectLevel, Scenes.Scene1, Scenes.Scene2, Scenes.Scene3 };
                PlayerPrefs.UseFile(prefsPath);
                SceneManager.sceneLoaded += SceneBuilder.Build;
                Engine.LoadNow(0);
                Wait(SettleTime);
            });
        }

        /// <summary>
        /// Trimming first means leading spaces neither hide a # comment nor shift the parsed
        /// command and arguments.
        /// </summary>
        public static string Run(string line)
        {
            return Capture(() => Execute(line.Trim()));
        }

        static string Capture(Action action)
        {
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            // If the action throws, the finally block still restores the previous writer and the
            // exception propagates, so text written up to that point is not returned.
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        static void Execute(string line)
        {
            // Blank and # lines do nothing and do not advance time.
            if (line.Length == 0 || line.StartsWith("#"))
            {
                return;
            }
            int space = line.IndexOf(' ');
            string command = space < 0 ? line : line.Substring(0, space);
            string arg = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
            // Splits arg at its last space into a name and a trailing number: "slide Sdr_Zoom 12"
            // gives name Sdr_Zoom and value 12. With no space, last is -1, so both name and the
            // parsed text are the whole arg: "wait 2" gives value 2.
            int last = arg.LastIndexOf(' ');
            string name = last < 0 ? arg : arg.Substring(0, last);
            float value;
            bool hasValue = float.TryParse(arg.Substring(last + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out value);

            // click, slide, toggle, drag and key break out to the settle wait at the end. wait,
            // show and unknown commands return without it.
            switch (command)
            {
                case "click":
                    Click(arg);
                    break;
                case "slide":
                    Slider sdr = Find<Slider>(name);
                    // Needs both an active slider of that name and a parsed number; otherwise only
                    // the usage line is printed.
                    if (sdr && hasValue)
                    {
                        sdr.value = value;
                    }
                    else
                    {
                        Console.WriteLine("usage: slide NAME VALUE, with NAME an active slider");
                    }
                    break;
                case "toggle":
                    Toggle tgl = Find<Toggle>(arg);
                    if (tgl)
                    {
                        // Flips the current state rather than setting a given one, so two toggle
                        // commands restore it.
                        tgl.isOn = !tgl.isOn;
                    }
                    else
                    {
                        Console.WriteLine("no active toggle " + arg);
                    }
                    break;
                case "drag":
                    Drag(arg);
                    break;
                case "key":
                    // The input is down for exactly one frame and is released before the settle
                    // wait runs.
                    Engine.SetInput(arg, true);
                    Engine.Frame(FrameTime);
                    Engine.SetInput(arg, false);
                    break;
                case "wait":
                    // A missing or unparsable duration waits zero frames.
                    Wait(hasValue ? value : 0f);
                    return;
                case "show":
                    Show(arg);
                    return;
                default:
                    Console.WriteLine("unknown command: " + line);
                    return;
            }
            Wait(SettleTime);
        }

        static void Wait(float seconds)
        {
            // Rounds to whole frames: 0.1 seconds gives 5. A negative duration gives a negative
            // count, and no frame runs.
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !Engine.QuitRequested; i++)
            {
                Engine.Frame(FrameTime);
            }
        }

        /// <summary>
        /// A tap: a button that is hidden, not interactable or on a disabled canvas does nothing.
        /// </summary>
        static void Click(string name)
        {
            // Only active objects are searched, so a button on an inactive panel is reported as
            // missing, not as unresponsive.
            Button btn = Find<Button>(name);
            if (!btn)
            {
                Console.WriteLine("no active button " + name);
            }
            else if (!btn.interactable || !btn.GetComponentInParent<Canvas>().enabled)
            {
                Console.WriteLine(name + " does not respond");
            }
            else
            {
                // Calls the listeners directly, with no pointer event involved.
                btn.onClick.Invoke();
            }
        }

        static void Drag(string arg)
        {
            string[] parts = arg.Split(' ');
            // Takes the first active TouchPad of any name, so none is found while the gameplay
            // panel holding it is inactive.
            TouchPad pad = Find<TouchPad>(null);
            float dx;
            float dy;
            if (!pad || parts.Length != 2 || !float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out dx) || !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out dy))
            {
                Console.WriteLine("usage: drag DX DY, while the touch pad shows");
                return;
            }
            // Only delta is filled in: "drag 10 -5" sends a delta of (10, -5).
            pad.OnDrag(new PointerEventData { delta = new Vector2(dx, dy) });
        }

        /// <summary>
        /// The first object in hierarchy order named name (any name when null) that has a T; only
        /// active ones unless includeInactive.
        /// </summary>
        public static T Find<T>(string name, bool includeInactive = false) where T : Component
        {
            // Roots are visited in scene order and each root's components depth-first from the
            // root itself, so among duplicate names the earliest in the hierarchy wins.
            // SceneBuilder reuses names such as Btn_Replay and Btn_Settings on several panels.
            foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
            {
                foreach (T c in root.GetComponentsInChildren<T>(includeInactive))
                {
                    if (name == null || c.name == name)
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The active scene and time scale, the active objects (or NAME's subtree) with what each
        /// shows, then the saved PlayerPrefs.
        /// </summary>
        static void Show(string name)
        {
            Scene scene = SceneManager.GetActiveScene();
            // Inactive objects are searched too, so a hidden panel can still be shown by name.
            Transform named = name.Length == 0 ? null : Find<Transform>(name, true);
            StringBuilder text = new StringBuilder();
            text.AppendFormat("scene {0} ({1}), timeScale {2}, fixedDeltaTime {3}\n", scene.name, scene.buildIndex, F(Time.timeScale), F(Time.fixedDeltaTime));
            // Without a name, inactive roots and everything under them are left out.
            if (name.Length == 0)
            {
                foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
                {
                    if (root.activeSelf)
                    {
                        Describe(root.transform, 0, text);
                    }
                }
            }
            else if (named)
            {
                Describe(named, 0, text);
            }
            else
            {
                text.Append("nothing named ").Append(name).Append('\n');
            }
            // Tabs in the prefs listing become spaces.
            text.Append("PlayerPrefs:\n").Append(PlayerPrefs.Describe("\n").Replace("\t", " "));
            Console.Write(text.ToString());
        }

        static void Describe(Transform t, int depth, StringBuilder text)
        {
            // Indents two spaces per level of depth.
            text.Append(' ', depth * 2).Append(t.name);
            if (!t.gameObject.activeInHierarchy)
            {
                text.Append(" (inactive)");
            }
            // UI objects, which carry a RectTransform, print no position or rotation. Other
            // objects print world values, not local ones.
            if (!(t is RectTransform))
            {
                text.AppendFormat(" pos={0} rot={1}", V(t.position), V(t.eulerAngles));
            }
            foreach (Component c in t.GetComponents<Component>())
            {
                text.Append(Describe(c));
            }
            text.Append('\n');
            // Only children whose own active flag is set are visited, so an inactive child and its
            // subtree are omitted. The starting object is always printed, marked (inactive) when
            // it or a parent is off.
            foreach (Transform child in t)
            {
                if (child.gameObject.activeSelf)
                {
                    Describe(child, depth + 1, text);
                }
            }
        }

        static string Describe(Component c)
        {
            // The checks run in this order, and the first matching type decides the text. A
            // component of none of these types adds nothing.
            if (c is Text)
            {
                return " text=\"" + ((Text)c).text + "\"";
            }
            if (c is TMP_Text)
            {
                return " text=\"" + ((TMP_Text)c).text + "\"";
            }
            if (c is Button)
            {
                return " interactable=" + B(((Button)c).interactable);
            }
            if (c is Slider)
            {
                return " value=" + F(((Slider)c).value);
            }
            if (c is Toggle)
            {
                return " isOn=" + B(((Toggle)c).isOn);
            }
            if (c is Scrollbar)
            {
                return " value=" + F(((Scrollbar)c).value);
            }
            if (c is Image)
            {
                Image img = (Image)c;
                return " fill=" + F(img.fillAmount) + " alpha=" + F(img.color.a) + (img.enabled ? "" : " image=off");
            }
            if (c is RawImage)
            {
                RawImage img = (RawImage)c;
                return " alpha=" + F(img.color.a) + " uv=" + img.uvRect + (img.enabled ? "" : " image=off");
            }
            if (c is Canvas)
            {
                return " canvas=" + B(((Canvas)c).enabled);
            }
            if (c is Camera)
            {
                Camera cam = (Camera)c;
                return " camera=" + B(cam.enabled) + " fov=" + F(cam.fieldOfView);
            }
            if (c is AudioSource)
            {
                AudioSource audio = (AudioSource)c;
                // The last played clip is printed by name, or as - when none is recorded.
                return " audio=" + B(audio.enabled) + " volume=" + F(audio.volume) + (audio.isPlaying ? " playing" : "") + " played=" + (audio.LastPlayed ? audio.LastPlayed.name : "-");
            }
            if (c is DamageHandler)
            {
                return " health=" + F(((DamageHandler)c).CurrentHealth);
            }
            if (c is EnemyAi)
            {
                EnemyAi ai = (EnemyAi)c;
                return " type=" + ai.EnumEnemyType + " state=" + ai.EnumEnemyState;
            }
            if (c is ColorCorrectionCurves)
            {
                return " saturation=" + F(((ColorCorrectionCurves)c).saturation);
            }
            if (c is SpriteRenderer)
            {
                SpriteRenderer sprite = (SpriteRenderer)c;
                return " sprite=" + (sprite.sprite ? sprite.sprite.name : "-");
            }
            return string.Empty;
        }

        static string B(bool value)
        {
            return value ? "on" : "off";
        }

        static string F(float value)
        {
            // Prints up to three decimals with trailing zeros dropped, in the invariant culture:
            // 0.02 prints 0.02, 2 prints 2 and 0.12345 prints 0.123.
            return value.ToString("0.###", CultureInfo.InvariantCulture);
        }

        static string V(Vector3 v)
        {
            return "(" + F(v.x) + ", " + F(v.y) + ", " + F(v.z) + ")";
        }
    }
}
