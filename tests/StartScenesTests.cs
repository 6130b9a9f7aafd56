/*
 * Tests drive scenes through simulated time and taps and assert which scene ends up loaded. The
 * title advances on its own, the loading screen waits for a tap, and the loader picks a scene from
 * a saved number.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class StartScenesTests
    {
        [Fact]
        public void TitleFadesThenLoadsTheLoadingScreenAfterAboutTwelveSeconds()
        {
            var game = Game.Start("TitleScene");
            // At 10 seconds the title is still showing and by 12.5 the loading scene has replaced
            // it, so the switch falls between the two.
            game.Wait(10f);
            Assert.Equal("TitleScene", Engine.SceneName);
            game.Wait(2.5f);
            Assert.Equal("LoadingScene", Engine.SceneName);
        }

        [Fact]
        public void LoadingScreenOpensTheMainSceneOnlyOnATapAfterItsTextsShow()
        {
            var game = Game.Start("LoadingScene");
            // A tap half a second in must not open the main scene, because the texts have not
            // shown yet.
            game.Wait(0.5f).Do("press 0 0", "release 0 0");
            Assert.Equal("LoadingScene", Engine.SceneName);
            game.Wait(3f);
            Assert.Equal("version " + Application.version, Game.Text("loadingText2"));
            Assert.StartsWith("주의", Game.Text("loadingText3"));
            // Full alpha shows the warning text has finished fading in.
            Assert.Equal(1f, Game.Get<Text>("loadingText3").color.a);
            // A nonzero rotation shows the shuriken has been turned.
            Assert.NotEqual(Vector3.zero, Game.Find("shuriken").transform.eulerAngles);
            // The short wait gives the scene load time to finish.
            game.Do("press 0 0", "release 0 0", "wait 0.1");
            Assert.Equal("MainScene", Engine.SceneName);
        }

        [Theory]
        [InlineData(0, "MainScene")]
        [InlineData(1, "BattleScene")]
        [InlineData(2, "MiniGameScene")]
        public void LoaderOpensTheSceneOfTheSavedNumber(int number, string scene)
        {
            // The setup saves the number, 0 to 2 here, that picks the scene.
            var game = Game.Start(Example.Scenes.LoaderScene, () => ObscuredPrefs.SetInt("SceneNumber", number));
            game.Wait(0.2f);
            Assert.Equal(scene, Engine.SceneName);
        }

        [Fact]
        public void LoaderWithAnotherNumberOpensNothingAndLogsTheError()
        {
            var game = Game.Start(Example.Scenes.LoaderScene, () => ObscuredPrefs.SetInt("SceneNumber", 3));
            game.Wait(0.5f);
            Assert.Equal(Example.Scenes.LoaderScene, Engine.SceneName);
            Assert.True(Game.Logged("NullReferenceException"));
        }
    }
}
