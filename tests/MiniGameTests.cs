/*
 * Drives the mini-game scene through the scripted Game harness and checks what the player would
 * see. Each test starts the scene, sometimes seeding ObscuredPrefs first, then sends input
 * commands such as clicks, presses and keys. It advances simulated time with Wait and asserts on
 * UI text, tagged objects, audio one-shots and saved prefs. Drag turns two objects' positions into
 * a press-move-release sequence, so merges go through the same pointer path a player uses. Started
 * clicks GameStart, which most tests need before stars spawn or the round timer runs.
 */
using System.Globalization;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MiniGameTests
    {
        /// <summary>
        /// Uses the invariant culture so the command parses the same whatever the machine's decimal
        /// separator is; a position of (1.5, -2) becomes "1.5 -2".
        /// </summary>
        static string At(GameObject o) => string.Format(CultureInfo.InvariantCulture, "{0} {1}", o.transform.position.x, o.transform.position.y);

        /// <summary>Drags the first object onto the second: press, move, release.</summary>
        static void Drag(Game game, GameObject from, GameObject onto) =>
            game.Do("press " + At(from), "move " + At(onto), "release " + At(onto));

        /// <summary>
        /// The optional setup is passed into Game.Start so the prefs it writes exist before the
        /// scene reads them; only afterwards is GameStart clicked.
        /// </summary>
        static Game Started(System.Action setup = null) => Game.Start("MiniGameScene", setup).Do("click MiniGameManager.GameStart");

        [Fact]
        public void MiniGameMergesDraggedTwinsAndPaysHighestTierPlusOneWhenTheTimeRunsOut()
        {
            // Two seconds into the round the timer text shows 28.0 seconds and the MiniGame flag
            // is saved. Five tier-0 stars is 2 / 0.4, one spawn per 0.4 seconds.
            var game = Started().Wait(2f);
            Assert.Equal("남은시간\n 28.0초", Game.Text("timeText"));
            Assert.True(ObscuredPrefs.GetBool("MiniGame", false));
            var stars = Game.Tagged("Shuriken0");
            Assert.Equal(5, stars.Length);
            // A merge removes both tier-0 stars and adds one tier-1 star, so 5 stars become 3 + 1
            // and the counter reads 4 of 10.
            Drag(game, stars[0], stars[1]);
            Assert.Single(Game.Tagged("Shuriken1"));
            Assert.Equal(3, Game.Tagged("Shuriken0").Length);
            Assert.Equal("4 / 10", Game.Text("objCountText"));

            // The remaining 28 seconds end the round. The highest tier made is 1, so the payout is
            // 1 + 1 = 2 rubies, shown in the popup and added to RUBY, and the create button is
            // disabled.
            game.Wait(28f);
            Assert.True(Game.Find("resultPopup").activeSelf);
            Assert.Equal("미니 게임 결과\n\n2번째 표창까지 만들었습니다\n루비 + 2", Game.Text("resultText"));
            Assert.Equal("+2", Game.Text("resultRubyText"));
            Assert.Equal(2, Game.Int("RUBY"));
            Assert.Equal("2", Game.Text("rubyText"));
            Assert.False(Game.Get<Button>("createButton").interactable);
        }

        [Fact]
        public void StarsComeEveryFifthOfTwoSecondsAndOnTheButtonUpToTenThenTheCountFlashes()
        {
            // The button adds a star at once (1 of 10), and the timed spawn at 0.4 s adds the
            // second. Four more seconds would pass ten, so the field stops at 10. A further click
            // adds nothing and turns the counter red for less than 0.35 s.
            var game = Started().Do("click MiniGameManager.ObjOneCreateTouch");
            Assert.Equal("1 / 10", Game.Text("objCountText"));
            game.Wait(0.45f);
            Assert.Equal("2 / 10", Game.Text("objCountText"));
            game.Wait(4f);
            Assert.Equal(10, Game.Tagged("Shuriken0").Length);
            game.Do("click MiniGameManager.ObjOneCreateTouch");
            Assert.Equal(10, Game.Tagged("Shuriken0").Length);
            Assert.Equal(Color.red, Game.Get<Text>("objCountText").color);
            game.Wait(0.35f);
            Assert.Equal(Color.black, Game.Get<Text>("objCountText").color);
        }

        [Fact]
        public void StarsOfTwoTiersOrDroppedOnNothingDoNotMerge()
        {
            var game = Started().Wait(2.5f);
            var stars = Game.Tagged("Shuriken0");
            Drag(game, stars[0], stars[1]);
            var merged = Game.Tagged("Shuriken1")[0];
            // A tier-0 star dropped on the tier-1 star is refused because the tiers differ, so
            // there is still exactly one tier-1 star.
            Drag(game, Game.Tagged("Shuriken0")[0], merged);
            Assert.Single(Game.Tagged("Shuriken1"));
            // Dropping on empty space at (0, 4.5) leaves the star where it was released instead of
            // returning it, checked to three decimals.
            game.Do("press " + At(merged), "move 0 4.5", "release 0 4.5");
            Assert.Single(Game.Tagged("Shuriken1"));
            Assert.Equal(4.5f, Game.Tagged("Shuriken1")[0].transform.position.y, 3);
        }

        [Fact]
        public void AnEmptyFieldAtTheResultPaysNothing()
        {
            // GameResult is clicked without GameStart, so no star exists. Both the reported tier
            // and the payout are 0, not the highest tier plus one.
            Game.Start("MiniGameScene").Do("click MiniGameManager.GameResult");
            Assert.Equal("미니 게임 결과\n\n0번째 표창까지 만들었습니다\n루비 + 0", Game.Text("resultText"));
            Assert.Equal(0, Game.Int("RUBY"));
        }

        [Fact]
        public void BackKeyOpensAndClosesTheBackPopupWithTheButtonSound()
        {
            // Escape toggles backUi each time, and every toggle plays the buyBtn clip once, so two
            // presses record two one-shots.
            var game = Game.Start("MiniGameScene").Do("key Escape");
            Assert.True(Game.Find("backUi").activeSelf);
            game.Do("key Escape");
            Assert.False(Game.Find("backUi").activeSelf);
            Assert.Equal(new[] { "buyBtn", "buyBtn" }, Game.Get<AudioSource>("SFXAS").oneShots.Select(c => c.name));
        }

        [Fact]
        public void MainSceneMoveGoesBackThroughTheTransition()
        {
            // The canvas raycaster is switched off at once so no click lands during the
            // transition. The scene itself only changes to MainScene after a delay of at most 0.6
            // s.
            var game = Game.Start("MiniGameScene").Do("click MiniGameManager.MainSceneMove");
            Assert.False(Game.Live<Canvas>().GetComponent<GraphicRaycaster>().enabled);
            Assert.Equal("MiniGameScene", Engine.SceneName);
            game.Wait(0.6f);
            Assert.Equal("MainScene", Engine.SceneName);
        }

        [Fact]
        public void TimersTickEverySecondAndProductionFillsToItsCap()
        {
            // Seeds an ad cooldown with 1 second left, a boss timer of 5 and production of 3 at 1
            // second per item, all read when the scene starts.
            var game = Game.Start("MiniGameScene", () =>
            {
                ObscuredPrefs.SetBool("ADS0", true); ObscuredPrefs.SetInt("ADSTIMECOUNT0", 1);
                ObscuredPrefs.SetBool("DinoBoss", true); ObscuredPrefs.SetInt("DinoBossTime", 5);
                ObscuredPrefs.SetInt("CREATECOUNT", 3); ObscuredPrefs.SetFloat("CREATETIME", 1f);
            });
            // After about one second every counter has ticked once: quest and rank time rise to 1,
            // ADSTIMECOUNT0 falls to 0, DinoBossTime goes 5 to 4 and CREATECOUNT goes 3 to 4.
            game.Wait(1.05f);
            Assert.Equal(1, Game.Int("QuestBasicTimeCount"));
            Assert.Equal(1, Game.Int("RankTimeCount"));
            Assert.Equal(0, Game.Int("ADSTIMECOUNT0"));
            Assert.Equal(4, Game.Int("DinoBossTime"));
            Assert.Equal(4, Game.Int("CREATECOUNT"));
            // The cooldown that reached 0 clears ADS0 and resets to 300. Two more ticks would give
            // CREATECOUNT 6, but production stops at its cap of 5.
            game.Wait(2f);
            Assert.Equal(3, Game.Int("QuestAdvancedTimeCount"));
            Assert.False(ObscuredPrefs.GetBool("ADS0", true));
            Assert.Equal(300, Game.Int("ADSTIMECOUNT0"));
            Assert.Equal(5, Game.Int("CREATECOUNT"));
        }

        [Theory]
        [InlineData(true, false, 1)]
        [InlineData(false, true, 0)]
        public void SavedSoundSwitchesApplyAndTheCreateSoundPlays(bool on, bool paused, int sounds)
        {
            // When the switches are on, the music plays, SFX is unmuted and the first spawn within
            // 0.45 s plays shurikenCreateSound once. When they are off, music is paused, SFX is
            // muted and no create sound is recorded.
            var game = Started(() => { ObscuredPrefs.SetBool("ISBGM", on); ObscuredPrefs.SetBool("ISSFX", on); }).Wait(0.45f);
            Assert.Equal(paused, Game.Get<AudioSource>("AS").isPaused);
            Assert.Equal(!on, Game.Get<AudioSource>("SFXAS").mute);
            Assert.Equal(sounds, Game.Get<AudioSource>("SFXAS").oneShots.Count(c => c.name == "shurikenCreateSound"));
        }
    }
}
