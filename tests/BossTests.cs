/*
 * Drives the two boss scenes end to end through Game. Each test seeds saved values before the
 * scene starts, sends press, move, release, key and click commands as text, and advances time with
 * Wait. It then reads saved numbers, UI texts, popups and tagged objects. Stars are thrown from
 * the bottom row at y -3.4 by dragging up to y -2.5. BossManager's static bMouseButtonDown is read
 * directly to see whether a press grabbed anything.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class BossTests
    {
        /// <summary>A boss scene with stars stored as "Shuriken3=2,Shuriken0=1" and other saved ints.</summary>
        static Game Boss(string scene, string saved)
        {
            // Each comma-separated pair becomes one SetInt, so "ShurikenLV7=19" stores 19 under
            // ShurikenLV7. Empty entries such as a trailing comma are skipped, but a pair without
            // '=' or with a non-integer value throws.
            return Game.Start(scene, () =>
            {
                foreach (var pair in saved.Split(',', System.StringSplitOptions.RemoveEmptyEntries))
                    ObscuredPrefs.SetInt(pair.Split('=')[0], int.Parse(pair.Split('=')[1]));
            });
        }

        /// <summary>Presses the star at x on the first row and flings it straight up.</summary>
        static Game Fling(Game game, string x = "-0.8") => game.Do("press " + x + " -3.4", "move " + x + " -2.5", "release " + x + " -2.5");

        /// <summary>
        /// Uses the first object with the tag, so the star must still exist when this is called.
        /// </summary>
        static Transform Star(string tag) => Game.Tagged(tag)[0].transform;
        static GameObject Popup(string name) => Game.Find(name);

        [Fact]
        public void StoredStarsAreLaidOutAndEachFlungStarHitsThreeSlimesThenTheFailPopupFollowsTheLast()
        {
            // Two saved stars give "2 / 5", with Shuriken0 at (-0.8, -3.4) and Shuriken3 at x
            // -0.5.
            var game = Boss("BossScene", "Shuriken0=1,Shuriken3=1");
            Assert.Equal("2 / 5", Game.Text("shurikenCountText"));
            Assert.Equal(-0.5f, Star("Shuriken3").position.x, 3);
            var star = Star("Shuriken0");
            Assert.Equal(new Vector3(-0.8f, -3.4f, 0), star.position);
            Fling(game);
            Assert.True(star.position.y > -3.3f);
            Assert.Equal(1, Game.Int("QuestBasicThrowCount"));
            Assert.Equal(1, Game.Int("RankThrowCount"));
            Assert.Equal(new[] { "shurikenThrowSound" }, Game.Get<AudioSource>("SFXAS").oneShots.Select(c => c.name));
            // One second after the fling, the star has spent all three hits, so attackCount has
            // gone from 3 to 0, and it is switched off.
            game.Wait(1f);
            Assert.False(star.gameObject.activeSelf);
            Assert.Equal(0, star.GetComponent<BossShurikenMove>().attackCount);

            // The second star is flung at its own x of -0.5. The fail popup is still hidden 3 s
            // after this fling and is shown by 4 s.
            Fling(game.Wait(3f), "-0.5").Wait(1f);
            Assert.Empty(Game.Tagged("Shuriken3"));
            game.Wait(2f);
            Assert.False(Popup("failUi").activeSelf);
            game.Wait(1f);
            Assert.True(Popup("failUi").activeSelf);
            Assert.Equal(2, Game.Int("QuestAdvancedThrowCount"));
        }

        [Fact]
        public void SavedSwitchesOffPauseTheMusicAndMuteTheThrowSound()
        {
            // With both switches off, the music is paused and the throw adds no one-shot, yet it
            // is still counted.
            Fling(Game.Start("BossScene", () => { ObscuredPrefs.SetInt("Shuriken0", 1); ObscuredPrefs.SetBool("ISBGM", false); ObscuredPrefs.SetBool("ISSFX", false); }));
            Assert.True(Game.Get<AudioSource>("AS").isPaused);
            Assert.Empty(Game.Get<AudioSource>("SFXAS").oneShots);
            Assert.Equal(1, Game.Int("RankThrowCount"));
        }

        [Theory]
        [InlineData(0, 3)]
        [InlineData(18, 3)]
        [InlineData(19, 4)]
        [InlineData(39, 5)]
        public void AStarHasThreeHitsAndOneMoreForEveryTwentyLevels(int level, int hits)
        {
            // Hits are 3 + (level + 1) / 20 in integer maths. Level 18 gives 19 / 20 = 0 extra, 19
            // gives 1, and 39 gives 40 / 20 = 2, so 5 hits.
            Boss("BossScene", "Shuriken7=1,ShurikenLV7=" + level);
            Assert.Equal(hits, Star("Shuriken7").GetComponent<BossShurikenMove>().attackCount);
        }

        [Theory]
        [InlineData(0, 8f)]
        [InlineData(50, 12f)]
        public void ArtifactShurikenSpeedRaisesTheFlightSpeed(int percent, float speed)
        {
            var game = Boss("BossScene", "Shuriken0=1,ArtifactShurikenSpeed=" + percent);
            // No release is sent: the move up to y -2.5 already starts the flight. The expected y
            // is 13/60 s of travel at speed units a second. At 50 percent the speed is 12, giving
            // -3.4 + 2.6 = -0.8; speed 8 gives about -1.67.
            game.Do("press -0.8 -3.4", "move -0.8 -2.5").Wait(0.2f);
            Assert.Equal(-3.4f + 13 * speed / 60, Star("Shuriken0").position.y, 2);
        }

        [Fact]
        public void AMonsterHitCostsOneHitAndTurnsTheStarTowardAnotherMonster()
        {
            // Level 39 gives five hits. By 0.55 s one has been spent, and over the next 0.1 s the
            // star must move more than 0.5 to the left.
            var game = Fling(Boss("BossScene", "Shuriken0=1,ShurikenLV0=39")).Wait(0.55f);
            var star = Star("Shuriken0");
            Assert.Equal(4, star.GetComponent<BossShurikenMove>().attackCount);
            float x = star.position.x;
            game.Wait(0.1f);
            Assert.True(star.position.x < x - 0.5f);
        }

        [Fact]
        public void AWallTurnsTheStarTowardTheMonster()
        {
            // At 1.05 s four of the five hits remain. Over the next 0.1 s the star must move down
            // and right and end nearer the dinosaur.
            var game = Fling(Boss("BossScene2", "Shuriken0=1,ShurikenLV0=39")).Wait(1.05f);
            var star = Star("Shuriken0");
            Assert.Equal(4, star.GetComponent<BossShurikenMove>().attackCount);
            var before = star.position;
            game.Wait(0.1f);
            var dinosaur = Game.Find("dinosaur").transform.position;
            Assert.True(star.position.y < before.y && star.position.x > before.x);
            Assert.True(Vector2.Distance(star.position, dinosaur) < Vector2.Distance(before, dinosaur));
        }

        [Fact]
        public void AThrownStarOrAMonsterCannotBeGrabbed()
        {
            var game = Fling(Boss("BossScene", "Shuriken0=1")).Wait(0.2f);
            var star = Star("Shuriken0");
            // Invariant culture keeps a dot as the decimal separator in the command on any
            // machine. Pressing the flying star must not set the grab flag.
            game.Do("press " + star.position.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " +
                star.position.y.ToString(System.Globalization.CultureInfo.InvariantCulture));
            Assert.False(BossManager.bMouseButtonDown);
            // The press at (-0.9, 3.3) stands for pressing a monster. It must not grab either, no
            // second throw may be counted, and nothing may log an exception.
            game.Do("release 0 0", "press -0.9 3.3", "release -0.9 3.3");
            Assert.False(BossManager.bMouseButtonDown);
            Assert.Equal(1, Game.Int("RankThrowCount"));
            Assert.False(Game.Logged("Exception"));
        }

        [Theory]
        [InlineData("move -0.3 -3.4", false)]
        [InlineData("move -0.8 -4.2|wait 0.25|move -0.8 -3.6", true)]
        public void ADragBelowTheLineMovesTheStarAndOnlyAnUpwardFlickThrowsItOnRelease(string moves, bool thrown)
        {
            // The first case slides sideways at the same height. The second drags down to -4.2,
            // pauses 0.25 s and comes back up to -3.6, still below -2.5. held is read before
            // release, so a thrown star must rise more than 0.5 in the following 0.1 s.
            var game = Boss("BossScene", "Shuriken0=1").Do("press -0.8 -3.4").Do(moves.Split('|'));
            var star = Star("Shuriken0");
            var held = star.position;
            game.Do("release " + (thrown ? "-0.8 -3.6" : "-0.3 -3.4")).Wait(0.1f);
            Assert.Equal(thrown ? 1 : 0, Game.Int("RankThrowCount"));
            Assert.Equal(thrown, star.position.y > held.y + 0.5f);
        }

        [Theory]
        [InlineData("BossScene", 0, 31, true)]
        [InlineData("BossScene", 0, 32, false)]
        [InlineData("BossScene2", 1, 0, true)]
        public void TheFailPopupShowsThreeSecondsAfterTheLastStarUnlessTheBossIsBeaten(string scene, int stage, int kills, bool fail)
        {
            var game = Boss(scene, "Shuriken0=1,BossStageSelect=" + stage);
            // The slime boss falls at 32 SlimeDeath clicks, so 31 still ends in the fail popup.
            // BossScene2 is given 7 s instead of 4.2 s before the check.
            for (int i = 0; i < kills; i++) game.Do("click BossManager.SlimeDeath");
            Fling(game).Wait(scene == "BossScene" ? 4.2f : 7f);
            Assert.Empty(Game.Tagged("Shuriken0"));
            Assert.Equal(fail, Popup("failUi").activeSelf);
        }

        [Theory]
        [InlineData("BossScene", "SlimeDeath", 32, 100000, "SlimeBoss")]
        [InlineData("BossScene2", "DinoDeath", 1, 500000, "DinoBoss")]
        public void KillingTheBossShowsVictoryAndPaysRubiesAndCoins(string scene, string death, int kills, long coins, string saved)
        {
            var game = Game.Start(scene, () => ObscuredPrefs.SetLong("COIN", 4321));
            // The "n0" format groups thousands, so 4321 shows as "4,321". After the last death
            // click, 4321 + 100000 shows as "104,321".
            Assert.Equal("4,321", Game.Text("coinText"));
            // Every death click but the last leaves victory hidden: 31 for the slime, none for the
            // dinosaur. The last click pays 10 rubies and 100000 or 500000 coins and saves the
            // boss flag.
            for (int i = 1; i < kills; i++) game.Do("click BossManager." + death);
            Assert.False(Popup("victoryUi").activeSelf);
            game.Do("click BossManager." + death);
            Assert.True(Popup("victoryUi").activeSelf);
            Assert.Equal(10, Game.Int("RUBY"));
            Assert.Equal(4321 + coins, Game.Long("COIN"));
            Assert.True(ObscuredPrefs.GetBool(saved, false));
            Assert.Equal("10", Game.Text("rubyText"));
            Assert.Equal((4321 + coins).ToString("n0"), Game.Text("coinText"));
        }

        [Theory]
        [InlineData(false, 120)]
        [InlineData(true, 240)]
        public void ACoinFliesInThenAddsItsPercentDoubledUnderTheCoinAd(bool ad, long paid)
        {
            var game = Game.Start("BossScene", () => ObscuredPrefs.SetBool("ADS0", ad));
            // The arguments are "0,2", 100 and 20. The expected 120 is 100 plus 20 percent, and
            // 240 is that doubled under ADS0. Nothing is paid at 0.6 s; by 0.85 s the coin has
            // paid, sits on CoinUi and is switched off.
            game.Do("click BossManager.CoinCreate 0,2 100 20");
            var coin = Game.Find("coin");
            game.Wait(0.6f);
            Assert.Equal(0, Game.Long("COIN"));
            game.Wait(0.25f);
            Assert.Equal(paid, Game.Long("COIN"));
            Assert.Equal(paid.ToString(), Game.Text("coinText"));
            Assert.Equal(Game.Find("CoinUi").transform.position, coin.transform.position);
            Assert.False(coin.activeSelf);
        }

        [Theory]
        [InlineData(true, 1f, 30 / 255f)]
        [InlineData(false, 1f, 1f)]
        public void ADamageTextShowsRedForACriticalAndReturnsToThePool(bool critical, float red, float green)
        {
            // The bool is appended as "True" or "False". A critical hit gives red 1 with green and
            // blue at 30/255, a normal hit stays white, and the text is hidden by 0.7 s.
            var game = Game.Start("BossScene").Do("click BossManager.UICreate -0.9,1.2 277 " + critical);
            var text = Game.Get<Text>("DamageText");
            Assert.Equal("277", text.text);
            Assert.Equal(new Color(red, green, green), text.color);
            game.Wait(0.7f);
            Assert.False(text.gameObject.activeSelf);
        }

        [Fact]
        public void BossTimersTickEverySecondAndProductionFillsCreateCount()
        {
            // With ArtifactMiniGameTime 25, MiniGameTime reads 449 after the first tick and 447
            // after the third. ADSTIMECOUNT1 at 0 clears ADS1 and resets the count to 300.
            // CREATETIME 1 adds one CREATECOUNT per second.
            var game = Game.Start("BossScene", () =>
            {
                ObscuredPrefs.SetBool("MiniGame", true); ObscuredPrefs.SetInt("ArtifactMiniGameTime", 25);
                ObscuredPrefs.SetBool("ADS1", true); ObscuredPrefs.SetInt("ADSTIMECOUNT1", 0);
                ObscuredPrefs.SetFloat("CREATETIME", 1f);
            });
            game.Wait(1.05f);
            Assert.Equal(1, Game.Int("QuestIntermediateTimeCount"));
            Assert.Equal(449, Game.Int("MiniGameTime"));
            Assert.False(ObscuredPrefs.GetBool("ADS1", true));
            Assert.Equal(300, Game.Int("ADSTIMECOUNT1"));
            Assert.Equal(1, Game.Int("CREATECOUNT"));
            game.Wait(2f);
            Assert.Equal(3, Game.Int("RankTimeCount"));
            Assert.Equal(447, Game.Int("MiniGameTime"));
        }

        [Fact]
        public void MiniGameTimerEndsAfterItPassesZero()
        {
            // Starting from 0, the first tick ends the minigame, clears its flag and resets
            // MiniGameTime to 600.
            var game = Game.Start("BossScene", () => { ObscuredPrefs.SetBool("MiniGame", true); ObscuredPrefs.SetInt("MiniGameTime", 0); });
            game.Wait(1.05f);
            Assert.False(ObscuredPrefs.GetBool("MiniGame", true));
            Assert.Equal(600, Game.Int("MiniGameTime"));
        }

        [Fact]
        public void BackKeyTogglesThePopupAndSceneMoveReturnsToTheMainScene()
        {
            // Escape opens backUi and a second Escape closes it. SceneMove disables the canvas's
            // GraphicRaycaster at once, and MainScene is loaded within 0.6 s.
            var game = Game.Start("BossScene2").Do("key Escape");
            Assert.True(Popup("backUi").activeSelf);
            game.Do("key Escape");
            Assert.False(Popup("backUi").activeSelf);
            game.Do("click BossManager.SceneMove");
            Assert.False(Game.Live<Canvas>().GetComponent<GraphicRaycaster>().enabled);
            game.Wait(0.6f);
            Assert.Equal("MainScene", Engine.SceneName);
        }
    }
}
