/*
 * Reads option pairs for scene, prefs file and speed, then starts a paced Player on that scene and
 * feeds it standard input line by line.
 */
using System;
using System.Globalization;

namespace Example
{
    /// <summary>dotnet run --project example -- [--scene NAME] [--prefs FILE] [--speed N]</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string scene = "TitleScene", prefs = "shuriken.prefs";
            float speed = 1f;
            // Options are read in pairs, so a last option with no value is skipped; an unknown
            // option exits with code 2 before anything starts.
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--scene": scene = args[i + 1]; break;
                    case "--prefs": prefs = args[i + 1]; break;
                    case "--speed": speed = float.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }
            var player = new Player(speed);
            player.Start(scene, prefs);
            player.Run(Console.In);
            return 0;
        }
    }
}
