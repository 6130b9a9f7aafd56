// Stand-in for the Anti-Cheat Toolkit's SpeedHackDetector: compares the engine's game clock with the wall clock and reports a clock running clearly fast.
using System;
using System.Diagnostics;
using UnityEngine;

namespace CodeStage.AntiCheat.Detectors
{
    /// <summary>
    /// Each frame (Engine.Tick) adds Time.deltaTime to the game time of the current window. A window
    /// closes once at least <see cref="WindowSeconds"/> of wall time (Stopwatch) has passed; it is
    /// "fast" when its game time is more than <see cref="Threshold"/> times its wall time. After
    /// <see cref="FastWindowsNeeded"/> fast windows in a row the callback is called once and
    /// detection stops. Fresh windows mean a slow start does not hide a later speed-up, and needing
    /// consecutive windows means a paced player catching up after a short stall does not fire.
    /// </summary>
    public static class SpeedHackDetector
    {
        public const double Threshold = 1.5;
        public const double WindowSeconds = 1.0;
        public const int FastWindowsNeeded = 2;

        private static Action callback;
        private static bool running;
        private static bool hooked;
        private static Stopwatch wallClock;
        private static double windowStartWall;
        private static double windowGame;
        private static int fastWindows;

        /// <summary>True while detection runs (until it fires or the engine resets).</summary>
        public static bool IsRunning
        {
            get { return running; }
        }

        /// <summary>
        /// Starts detecting, or, when already running (a later scene's call), keeps the measurement
        /// and calls the new callback instead of the old one.
        /// </summary>
        public static void StartDetection(Action detectionCallback)
        {
            callback = detectionCallback;
            if (running)
                return;
            running = true;
            wallClock = Stopwatch.StartNew();
            windowStartWall = 0;
            windowGame = 0;
            fastWindows = 0;
            if (!hooked)
            {
                hooked = true;
                Engine.Tick += OnTick;
                Engine.Resetting += OnResetting;
            }
        }

        private static void OnTick()
        {
            if (!running)
                return;
            windowGame += Time.deltaTime;
            double wall = wallClock.Elapsed.TotalSeconds - windowStartWall;
            if (wall < WindowSeconds)
                return;
            fastWindows = windowGame > Threshold * wall ? fastWindows + 1 : 0;
            windowStartWall += wall;
            windowGame = 0;
            if (fastWindows < FastWindowsNeeded)
                return;
            Action detected = callback;
            Stop();
            if (detected != null)
                detected();
        }

        private static void OnResetting()
        {
            Stop();
        }

        private static void Stop()
        {
            running = false;
            callback = null;
            wallClock = null;
            if (hooked)
            {
                hooked = false;
                Engine.Tick -= OnTick;
                Engine.Resetting -= OnResetting;
            }
        }
    }
}
