using System;
using System.IO;
using FootbalTycoon.Domain;
using FootbalTycoon.UI.Loading;
using SyroLio.Core;
using SyroLio.UI;
using UnityEngine;
using Xunit;

namespace FootbalTycoon.Tests
{
    public sealed class StartTests : IDisposable
    {
        private readonly string _saveDir;

        public StartTests()
        {
            _saveDir = Path.Combine(Path.GetTempPath(), "ft-start-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("FOOTBALTYCOON_SAVE_DIR", _saveDir);
        }

        public void Dispose()
        {
            EngineLoop.Reset();
            Environment.SetEnvironmentVariable("FOOTBALTYCOON_SAVE_DIR", null);
            if (Directory.Exists(_saveDir))
                Directory.Delete(_saveDir, true);
        }

        [Fact]
        public void AFreshStartSavesANewGameThatTheNextStartLoads()
        {
            var first = Start();
            Assert.True(File.Exists(Path.Combine(_saveDir, UserProfile.GetName())));
            Assert.True(File.Exists(Path.Combine(_saveDir, Team.GetName())));

            first.MatchResultInterstitialCounter = 2;
            first.SetChanged();

            var second = Start();
            Assert.NotSame(first, second);
            Assert.Equal(first.User.Money, second.User.Money);
            Assert.Equal(first.Team.Name, second.Team.Name);
            Assert.Equal(2, second.MatchResultInterstitialCounter);
        }

        private static UpdatedAppModel Start()
        {
            EngineLoop.Reset();
            UIManager.Load(typeof(LoadingScreenSceneController));
            EngineLoop.Run(1f);

            Assert.True(MonoSingleton<AppController>.Instance.IsReady);
            return MonoSingleton<AppController>.Instance.Model;
        }
    }
}
