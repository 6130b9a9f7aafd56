using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The console player: starts a scene and runs one command a line, each followed by one frame.
    /// Frames are 1/60 s of game time, paced to the wall clock times speed (0: not paced).
    /// </summary>
    public class Player
    {
        public const float FrameTime = 1f / 60f;
        readonly float speed;
        readonly Stopwatch clock = new Stopwatch();
        double gameTime, idle;

        public Player(float speed = 0f) { this.speed = speed; }

        /// <summary>Resets the engine, reads the prefs file, runs setup (a test's saved values) and loads the scene.</summary>
        public void Start(string scene, string prefsFile, Action setup = null)
        {
            Engine.Reset();
            ObscuredPrefs.FilePath = prefsFile;
            // Saved games (the cloud) live next to the prefs file unless PLAYGAMES_SAVES names a folder.
            GooglePlayGames.PlayGamesPlatform.SavedGamesFolder = Environment.GetEnvironmentVariable("PLAYGAMES_SAVES") ?? prefsFile + ".saves";
            Scenes.RegisterAll();
            setup?.Invoke();
            clock.Restart();
            gameTime = idle = 0;
            Engine.LoadScene(scene);
            // The first frame runs the scene's Starts, as a player sees the scene before touching it.
            Frame();
        }

        public void Run(TextReader input)
        {
            string line;
            while (!Application.quitRequested && (line = input.ReadLine()) != null)
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                Execute(line);
            }
            // The input's end closes the app, and the saved values are written as at a quit.
            ObscuredPrefs.Save();
        }

        public void Execute(string line)
        {
            var parts = line.Trim().Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
            string rest = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0])
            {
                case "wait": Wait(ParseFloat(rest)); return;
                case "click": var c = rest.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries); Click(c[0], c.Length > 1 ? c[1] : null); break;
                case "press": Input.Press(ToScreen(rest)); break;
                case "move": Input.Move(ToScreen(rest)); break;
                case "release": Input.Release(ToScreen(rest)); break;
                case "key": Input.Key((KeyCode)Enum.Parse(typeof(KeyCode), rest)); break;
                case "show": Show(rest.Length > 0 ? rest : null); break;
                default: Console.WriteLine("unknown command: " + line); return;
            }
            Frame();
        }

        public void Frame()
        {
            Engine.Step(FrameTime);
            gameTime += FrameTime;
            if (speed > 0)
            {
                double ahead = gameTime / speed - (clock.Elapsed.TotalSeconds - idle);
                if (ahead > 0.001) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(ahead));
                // Time spent waiting for a command is not caught up later in a burst.
                else if (ahead < -0.25) idle -= ahead;
            }
        }

        public void Wait(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            // The console player stops at a quit; tests (unpaced) step on and read the flag.
            for (int i = 0; i < frames && !(speed > 0 && Application.quitRequested); i++) Frame();
        }

        /// <summary>Calls a method of the live component of that type, as a UI button's persistent call does.</summary>
        public object Click(string target, string arg)
        {
            int dot = target.LastIndexOf('.');
            string typeName = target.Substring(0, dot), methodName = target.Substring(dot + 1);
            var component = Engine.Objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.GetComponents<MonoBehaviour>())
                .FirstOrDefault(m => m.GetType().Name == typeName || m.GetType().FullName == typeName);
            if (component == null) { Console.WriteLine("no live " + typeName); return null; }
            var method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (arg == null ? 0 : 1));
            // A script's own call (e.g. a monster's) may pass several arguments: space-separated, a Vector2 as x,y.
            string[] several = arg?.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (method == null && several?.Length > 1)
                method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == several.Length);
            else several = arg == null ? null : new[] { arg };
            if (method == null) { Console.WriteLine("no method " + target); return null; }
            object[] args = several?.Select((a, i) => Convert(a, method.GetParameters()[i].ParameterType)).ToArray();
            try
            {
                object result = method.Invoke(component, args);
                if (result is System.Collections.IEnumerator routine) component.StartCoroutine(routine);
                return result;
            }
            catch (Exception e) { Engine.LogException(e); return null; }
        }

        static object Convert(string arg, Type type)
        {
            if (type == typeof(int)) return int.Parse(arg, CultureInfo.InvariantCulture);
            if (type == typeof(float)) return ParseFloat(arg);
            if (type == typeof(bool)) return bool.Parse(arg);
            if (type == typeof(long)) return long.Parse(arg, CultureInfo.InvariantCulture);
            if (type == typeof(Vector2)) { var xy = arg.Split(','); return new Vector2(ParseFloat(xy[0]), ParseFloat(xy[1])); }
            return arg;
        }

        static float ParseFloat(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        static Vector3 ToScreen(string xy)
        {
            var p = xy.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            var world = new Vector3(ParseFloat(p[0]), ParseFloat(p[1]), 0);
            return Camera.main.WorldToScreenPoint(world);
        }

        /// <summary>Prints each live object with a Text, a Button, a filled Image or a tag.</summary>
        public void Show(string word)
        {
            foreach (var line in Screen(word)) Console.WriteLine(line);
        }

        public static string[] Screen(string word = null)
        {
            var lines = new System.Collections.Generic.List<string>();
            foreach (var go in Engine.Objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                string line = null;
                var text = go.GetComponent<Text>();
                var button = go.GetComponent<Button>();
                var image = go.GetComponent<Image>();
                if (text != null) line = go.name + ": \"" + text.text.Replace("\n", "\\n") + "\"";
                if (button != null) line = (line ?? go.name) + " [" + (button.interactable ? "on" : "off") + "]";
                if (image != null && image.filled) line = (line ?? go.name) + string.Format(CultureInfo.InvariantCulture, " fill {0:0.00}", image.fillAmount);
                if (line == null && image != null && image.sprite != null) line = go.name + " sprite " + image.sprite.name;
                var audio = go.GetComponent<AudioSource>();
                if (audio != null) line = (line ?? go.name) + (audio.isPaused ? " (paused)" : "") + (audio.mute ? " (muted)" : "");
                if (go.tag != "Untagged")
                    line = (line ?? go.name) + string.Format(CultureInfo.InvariantCulture, " <{0}> ({1:0.00}, {2:0.00})", go.tag, go.transform.position.x, go.transform.position.y);
                if (line != null && (word == null || line.Contains(word))) lines.Add(line);
            }
            return lines.ToArray();
        }
    }
}
