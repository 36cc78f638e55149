using System.Collections.Concurrent;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void HostBuildsBootSceneAndRunsFrames()
        {
            EngineLoop.Reset();
            Host.Program.Configure(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-start"), "http://127.0.0.1:1");
            Host.Program.BuildBootScene();
            Host.Program.Run(new ConcurrentQueue<string>(), 3, 0.02f);
            Assert.NotNull(GameObject.Find("UI Root/Camera/OkCancelDialog"));
            Assert.NotNull(GameApp.self);
            Assert.True(Time.frameCount >= 3);
        }
    }
}
