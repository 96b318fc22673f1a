// Stand-in for the Unity engine, which can't be had here (see README): the frame loop, time,
// input, scenes and the console. What a player would see and hear goes to standard output.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // The engine's own loop; the example, or a test, drives it a frame at a time.
    public static class Engine
    {
        internal static bool building;

        // Calls Start once before the first Update of every enabled script on an object active at
        // the frame's start, then Update; an object turned on during the frame starts in a later one.
        public static void Frame(float deltaTime = 1 / 60f)
        {
            SceneManagement.SceneManager.LoadPending();
            Input.NextFrame();
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;

            var running = GameObject.all.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(Live).ToList();
            foreach (var script in running.Where(s => !s.started && Live(s)))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (var script in running.Where(Live)) { Call(script, "Update"); }

            if ((int)Time.time == (int)(Time.time - deltaTime)) { return; }
            foreach (var o in GameObject.all.Where(o => o.activeInHierarchy && o.transform.shown != o.transform.position))
            {
                o.transform.shown = o.transform.position;
                Say(o.name, FormattableString.Invariant($"at {o.transform.position.x:0.00} {o.transform.position.y:0.00}"));
            }
        }

        static bool Live(MonoBehaviour script) => script.enabled && script.gameObject.activeInHierarchy;

        static void Call(MonoBehaviour script, string method) =>
            script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);

        internal static void Say(string who, string what)
        {
            if (!building) { Console.WriteLine(FormattableString.Invariant($"{Time.time:0.00} {who}: {what}")); }
        }

        // Sets a field and says so when its value changes.
        internal static void Set<T>(ref T field, T value, GameObject who, string what)
        {
            if (!Equals(field, value)) { Say(who.name, what); }
            field = value;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode { C }

    public static class Input
    {
        static string[] held = { };
        static string[] before = { };
        static string[] down = { };

        // Fed by what drives the frames: the buttons and keys held from the next frame on.
        public static void Hold(params string[] names) => held = names;

        internal static void NextFrame()
        {
            down = held.Except(before).ToArray();
            before = held;
        }

        public static bool GetButton(string name) => held.Contains(name);
        public static bool GetButtonDown(string name) => down.Contains(name);
        public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Mathf
    {
        public static float Floor(float f) => MathF.Floor(f);
    }

    public static class Random
    {
        static System.Random dice = new();

        public static int Range(int minInclusive, int maxExclusive) => dice.Next(minInclusive, maxExclusive);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Dictionary<string, Action> builders = new();
        static string active;
        static string pending;

        // In the engine a scene is a file of the project; here the example registers what builds it.
        public static void Register(string name, Action build) => builders[name] = build;

        // Clears every object and builds the scene again at the start of the next frame.
        public static void LoadScene(string name) => pending = name;

        public static Scene GetActiveScene() => new Scene { name = active };

        internal static void LoadPending()
        {
            if (pending == null) { return; }
            GameObject.all.Clear();
            Engine.building = true;
            builders[pending]();
            Engine.building = false;
            foreach (var o in GameObject.all) { o.transform.shown = o.transform.position; }
            Console.WriteLine(FormattableString.Invariant($"{Time.time:0.00} scene {pending} loaded"));
            active = pending;
            pending = null;
        }
    }
}
