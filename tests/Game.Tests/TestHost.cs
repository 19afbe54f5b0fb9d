using System;
using System.IO;
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the host in-process on its own data folder and feeds it input lines, as a player
    /// would; the static state that a new process would start without is set back first.
    /// </summary>
    public sealed class TestHost : IDisposable
    {
        public readonly string DataPath;
        private readonly StringWriter output = new StringWriter();
        public GameHost Host { get; private set; }

        /// <summary>Texts are checked in English, whatever the language of the machine that runs the tests.</summary>
        static TestHost() => System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = System.Globalization.CultureInfo.InvariantCulture;

        public TestHost(string dataPath = null)
        {
            DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataPath);
            ResetStatics();
            Host = new GameHost(DataPath, output);
        }

        public static void ResetStatics()
        {
            SetStatic(typeof(GameModeInitializer), "<Mode>k__BackingField", GameMode.TUTORIAL);
            SetStatic(typeof(Difficulty), "difficultyValue", DifficultyValue.NORMAL);
            SetStatic(typeof(GameTime), "<IsPaused>k__BackingField", false);
            SetStatic(typeof(GameTime), "m_scale", 1.0f);
            SetStatic(typeof(GameTime), "<Time>k__BackingField", 0.0f);
            SetStatic(typeof(GameTime), "<DeltaTime>k__BackingField", 0.0f);
            SetStatic(typeof(GameTime), "trackMissionTime", false);
            SetStatic(typeof(GameTime), "minuteTimerRealtime", 0.0f);
            ((System.Collections.IList)typeof(GameTime).GetField("pausers", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
        }

        private static void SetStatic(Type type, string field, object value) =>
            type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);

        /// <summary>Runs the lines, each argument one or more, and returns what they printed.</summary>
        public string Run(params string[] lines)
        {
            var start = output.GetStringBuilder().Length;
            foreach (var line in string.Join("\n", lines).Split('\n')) Host.Run(line);
            return output.ToString().Substring(start);
        }

        /// <summary>Loads a mission by its public call, as the map does, and runs until it has begun.</summary>
        public Game Load(string missionKey)
        {
            var game = Find<Game>();
            game.missions.LoadMissionFromScene(missionKey);
            Run("wait 3");
            return game;
        }

        public string Log => output.ToString();

        /// <summary>The lines logged as errors or exceptions.</summary>
        public string[] Errors => System.Array.FindAll(Log.Split('\n'), l => l.StartsWith("Error: ") || l.StartsWith("Exception: "));

        /// <summary>Quits and starts the program again on the same data folder.</summary>
        public void Restart()
        {
            Host.Quit();
            ResetStatics();
            Host = new GameHost(DataPath, output);
        }

        public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

        public void Dispose()
        {
            Host.Quit();
            Directory.Delete(DataPath, true);
        }
    }
}
