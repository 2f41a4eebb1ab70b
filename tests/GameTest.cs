using System;
using System.IO;
using GameHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameTests
{
    /// <summary>
    /// Each test starts the host on a fresh data folder (new prefs, no save file) with a fixed
    /// random seed, and fails on any script exception that Unity would only log.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

        protected GameTest()
        {
            Application.persistentDataPath = dataPath;
            Time.timeScale = 1f;
            UnityEngine.Random.InitState(7);
            Engine.errors.Clear();
            Host.Start();
        }

        /// <summary>Runs a typed command as the host does and returns what it prints.</summary>
        protected static string Run(string command)
        {
            string output = Host.Run(command);
            Assert.Empty(Engine.errors);
            Assert.DoesNotContain("script errors", output);
            return output;
        }

        /// <summary>A new run of the program on the same data folder.</summary>
        protected void Restart()
        {
            Host.Start();
        }

        public virtual void Dispose()
        {
            Assert.Empty(Engine.errors);
        }
    }
}
