/*
 * Wraps one Player so a scene can be started with a fresh prefs file and a seeded random state,
 * then driven by text commands and timed waits that hand back the same Game for chaining. The
 * static helpers take no Game at all: they read the engine's current objects, its log and
 * ObscuredPrefs, and Save writes typed values, usually from inside the setup action that Start
 * passes on.
 */
using System;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using Example;
using UnityEngine;
using UnityEngine.UI;

namespace Tests
{
    /// <summary>Starts a scene through the example's player with a fresh prefs file, unpaced.</summary>
    public class Game
    {
        public readonly Player Player = new Player(0f);

        public static Game Start(string scene, Action setup = null, int seed = 1)
        {
            var game = new Game();
            // A new GUID in every file name keeps the saved values of one start from reaching
            // another start.
            string prefs = Path.Combine(Path.GetTempPath(), "shuriken-test-" + Guid.NewGuid().ToString("N") + ".prefs");
            // The seed is set before the caller's setup runs, and setup may be null, so two starts
            // with the same seed begin from the same UnityEngine.Random state whatever the setup
            // then saves.
            game.Player.Start(scene, prefs, () => { UnityEngine.Random.InitState(seed); setup?.Invoke(); });
            return game;
        }

        public Game Do(params string[] commands)
        {
            // Each string is one player command, such as a click, key, pointer step or wait, and
            // they run in array order.
            foreach (var c in commands) Player.Execute(c);
            return this;
        }

        public Game Wait(float seconds) { Player.Wait(seconds); return this; }

        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);
        public static T Get<T>(string name) where T : Component => Find(name)?.GetComponent<T>();
        public static string Text(string name) => Get<Text>(name)?.text;
        /// <summary>
        /// Skips objects that are inactive in the hierarchy and returns the first component of type
        /// T in Engine.Objects order, or null when none has one.
        /// </summary>
        public static T Live<T>() where T : Component =>
            Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
        public static GameObject[] Tagged(string tag) => Engine.Objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
        public static bool Logged(string part) => Engine.Log.Any(l => l.Contains(part));
        public static int Int(string key, int def = 0) => ObscuredPrefs.GetInt(key, def);
        /// <summary>
        /// On and Enabled use the lookup result without a null check, so a missing name ends in a
        /// NullReferenceException rather than in false.
        /// </summary>
        public static bool On(string name) => Find(name).activeSelf;
        public static bool Enabled(string button) => Get<Button>(button).interactable;

        /// <summary>Saved values a test starts from, typed by their C# type.</summary>
        public static void Save(params (string key, object value)[] values)
        {
            // The boxed runtime type picks the setter: bool, long and float each have their own,
            // and anything else is cast to int. So 12345L is saved as a long and 1500 as an int,
            // while a string value would fail the cast.
            foreach (var (key, value) in values)
                if (value is bool b) ObscuredPrefs.SetBool(key, b);
                else if (value is long l) ObscuredPrefs.SetLong(key, l);
                else if (value is float f) ObscuredPrefs.SetFloat(key, f);
                else ObscuredPrefs.SetInt(key, (int)value);
        }
        public static long Long(string key, long def = 0) => ObscuredPrefs.GetLong(key, def);
    }
}
