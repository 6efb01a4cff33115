// The host API: starts a device session, loads scenes and runs the steps the program and the tests share.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public class Host
    {
        /// <summary>A new device session: nothing saved, no objects, every plug-in and static of the game as at install.</summary>
        public Host(int seed = 1)
        {
            Runtime.Reset();
            PluginStandIns.Reset();
            foreach (Type type in typeof(Main).Assembly.GetTypes())
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            UnityEngine.Random.InitState(seed);
            Runtime.Scenes = Scenes.Names.ToList();
            Runtime.SceneBuilder = Scenes.Build;
        }

        public string Scene { get { return Application.loadedLevelName; } }

        /// <summary>Loads a scene and runs its first frame; any scene but the menu first has the menu make the persistent managers.</summary>
        public Host Start(string scene = "MainMenu")
        {
            if (scene != "MainMenu") Load("MainMenu");
            return Load(scene);
        }

        public Host Load(string scene)
        {
            Runtime.LoadScene(scene);
            Runtime.RunFrame();
            return this;
        }

        public Host Frames(int count)
        {
            for (int i = 0; i < count && !Runtime.QuitRequested; i++) Runtime.RunFrame();
            return this;
        }

        /// <summary>Saved on the device from "Key=Value": an int, a float, or else a string.</summary>
        public static void SetPref(string keyAndValue)
        {
            string[] pair = keyAndValue.Split(new[] { '=' }, 2);
            string key = pair[0], value = pair.Length > 1 ? pair[1] : "";
            if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) PlayerPrefs.SetInt(key, i);
            else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) PlayerPrefs.SetFloat(key, f);
            else PlayerPrefs.SetString(key, value);
        }

        /// <summary>Presses the button on the named active object, if it is enabled and interactable.</summary>
        public bool Click(string name)
        {
            Runtime.RunStarts();
            GameObject go = GameObject.Find(name);
            Button button = go == null ? null : go.GetComponent<Button>();
            string why = go == null ? "no active object of that name"
                : button == null ? "it has no button"
                : !button.enabled ? "its button is not enabled"
                : !button.interactable || go.GetComponentsInParent<CanvasGroup>().Any(g => !g.interactable) ? "it is not interactable"
                : null;
            if (why != null)
            {
                Console.WriteLine("can't press " + name + ": " + why);
                return false;
            }
            Console.WriteLine("press " + name);
            try
            {
                button.onClick.Invoke();
            }
            catch (Exception e)
            {
                Runtime.Report(name + " click", e);
            }
            Runtime.RunFrame();
            return true;
        }

        /// <summary>The key is down for a frame and released the next.</summary>
        public Host Key(KeyCode key)
        {
            Input.SetKey(key, true);
            Runtime.RunFrame();
            Input.SetKey(key, false);
            Runtime.RunFrame();
            return this;
        }

        /// <summary>A finger touches the screen point for a frame and lifts the next.</summary>
        public Host Touch(float x, float y)
        {
            Input.SetTouches(new UnityEngine.Touch { position = new Vector2(x, y), phase = TouchPhase.Began });
            Runtime.RunFrame();
            Input.SetTouches(new UnityEngine.Touch { position = new Vector2(x, y), phase = TouchPhase.Ended });
            Runtime.RunFrame();
            Input.SetTouches();
            return this;
        }

        /// <summary>A and B meet: each gets the collision message (Enter, Stay or Exit) naming the other, then a frame runs.</summary>
        public bool Hit(string a, string b, string phase = "Enter")
        {
            return Contact(a, b, "OnCollision" + phase + "2D", (self, other, collider) =>
                new Collision2D { gameObject = other, collider = collider, contacts = new[] { new ContactPoint2D { point = other.transform.position } } });
        }

        /// <summary>A and B overlap: each gets the trigger message (Enter or Stay) with the other's collider, then a frame runs.</summary>
        public bool Trigger(string a, string b, string phase = "Enter")
        {
            return Contact(a, b, "OnTrigger" + phase + "2D", (self, other, collider) => collider);
        }

        bool Contact(string a, string b, string message, Func<GameObject, GameObject, Collider2D, object> argument)
        {
            Runtime.RunStarts();
            GameObject first = GameObject.Find(a), second = GameObject.Find(b);
            Collider2D firstCollider = first == null ? null : first.GetComponents<Collider2D>().FirstOrDefault(c => c.enabled);
            Collider2D secondCollider = second == null ? null : second.GetComponents<Collider2D>().FirstOrDefault(c => c.enabled);
            if (firstCollider == null || secondCollider == null)
            {
                Console.WriteLine("no contact " + a + " / " + b + ": " + (first == null ? a : second == null ? b : firstCollider == null ? a : b) + " has no active, enabled collider");
                return false;
            }
            Console.WriteLine(message + " " + a + " / " + b);
            Runtime.SendMessage(first, message, argument(first, second, secondCollider));
            Runtime.SendMessage(second, message, argument(second, first, firstCollider));
            Runtime.RunFrame();
            return true;
        }

        /// <summary>Every active, enabled, non-empty text on the screen (not under a hidden group), with its object's name.</summary>
        public List<string> Show()
        {
            Runtime.RunStarts();
            return UnityEngine.Object.FindObjectsOfType<Text>()
                .Where(t => t.isActiveAndEnabled && t.text != "" && t.GetComponentsInParent<CanvasGroup>().All(g => g.alpha > 0))
                .Select(t => t.name + ": " + t.text.Replace("\n", " / ")).ToList();
        }

        /// <summary>Runs one step of the program's command line; see README.</summary>
        public void Step(string step)
        {
            string[] parts = step.Split(new[] { ':' }, 2);
            string argument = parts.Length > 1 ? parts[1] : "";
            switch (parts[0])
            {
                case "frames": Frames(int.Parse(argument)); break;
                case "pref":
                    SetPref(argument);
                    Runtime.RunFrame();
                    break;
                case "click": if (!Click(argument)) Runtime.RunFrame(); break;
                case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), argument, true)); break;
                case "touch":
                    string[] xy = argument.Split(',');
                    Touch(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
                    break;
                case "hit":
                case "trigger":
                    string[] names = argument.Split(':');
                    string phase = names.Length > 2 ? names[2] : "Enter";
                    bool met = parts[0] == "hit" ? Hit(names[0], names[1], phase) : Trigger(names[0], names[1], phase);
                    if (!met) Runtime.RunFrame();
                    break;
                case "show":
                    // The screen as it is drawn at the end of the step's frame.
                    Runtime.RunFrame();
                    Console.WriteLine("-- on screen in " + Scene + ":");
                    foreach (string line in Show()) Console.WriteLine("   " + line);
                    break;
                default: throw new ArgumentException("unknown step '" + step + "'");
            }
        }

        public void PrintState()
        {
            Console.WriteLine("== scene: " + Scene);
            foreach (KeyValuePair<string, object> pref in PlayerPrefs.All())
                Console.WriteLine("   " + pref.Key + " = " + Convert.ToString(pref.Value, CultureInfo.InvariantCulture));
            if (Runtime.Errors.Count > 0) Console.WriteLine("== " + Runtime.Errors.Count + " script error(s)");
        }
    }
}
