// Replacement for the anti-cheat kit's detectors: the obscured-types detector (a decoy that does
// not match its encrypted value) and the speed-hack detector (two wall clocks that drift apart).
// Detections are delivered from a hidden object's Update, once the scene is up.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

namespace CodeStage.AntiCheat.Detectors
{
    public static class ObscuredCheatingDetector
    {
        static Action callback;
        public static void StartDetection(Action detectionCallback) { callback = detectionCallback; }
        internal static void Detected()
        {
            Action call = callback;
            callback = null;
            if (call != null) DetectorHost.Later(call);
        }
    }

    public static class SpeedHackDetector
    {
        const double AllowedDrift = 1.0;
        static Action callback;
        static Stopwatch watch;
        static DateTime start;

        public static void StartDetection(Action detectionCallback)
        {
            callback = detectionCallback;
            watch = Stopwatch.StartNew();
            start = DateTime.UtcNow;
            DetectorHost.Ensure();
        }
        internal static void Check()
        {
            if (callback == null) return;
            double drift = Math.Abs((DateTime.UtcNow - start).TotalSeconds - watch.Elapsed.TotalSeconds);
            if (drift <= AllowedDrift) return;
            Action call = callback;
            callback = null;
            call();
        }
    }

    /// <summary>The kit's hidden object: runs the checks and delivers detections each frame.</summary>
    public class DetectorHost : MonoBehaviour
    {
        static DetectorHost instance;
        static readonly Queue<Action> pending = new Queue<Action>();

        internal static void Ensure()
        {
            if (!instance) instance = new GameObject("Anti-Cheat Toolkit Detectors").AddComponent<DetectorHost>();
        }
        internal static void Later(Action call) { Ensure(); pending.Enqueue(call); }

        void Update()
        {
            SpeedHackDetector.Check();
            while (pending.Count > 0) pending.Dequeue()();
        }
        void OnApplicationQuit() { pending.Clear(); }
    }
}
