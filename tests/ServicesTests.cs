/*
 * Exercises the main scene's external services through test doubles of Google Play Games, Unity
 * Ads, Unity IAP, AdMob and the anti-cheat speed-hack detector. A test seeds ObscuredPrefs in the
 * Start callback, triggers a manager method with a click command, and checks what the doubles
 * recorded alongside prefs and UI state. The doubles record achievements, scores, saved-game files
 * and logged lines. Static switches steer the doubles and must be set before the click that
 * consumes them: Advertisement.TestNextResult, TestAdsReady and
 * UnityPurchasing.TestSetNextPurchasePaid. Saved games are real files in
 * PlayGamesPlatform.SavedGamesFolder, so a test can read or lock them.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.Detectors;
using CodeStage.AntiCheat.ObscuredTypes;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class ServicesTests
    {

        // ---- Google Play: sign-in, achievements, leaderboards

        [Fact]
        public void SignInReportsAchievementsByHighestTierAndTheButtonShowsThem()
        {
            // Owning tier 14 gives (14 + 1) / 5 = 3 tier achievements. The 50 basic-shuriken quest
            // count is what later earns ACHIEVEMENT_ID_5.
            var game = Game.Start("MainScene", () =>
            {
                ObscuredPrefs.SetBool("BOOLShuriken14", true);
                ObscuredPrefs.SetInt("QuestBasicShurikenCount", 50);
            });
            game.Do("click GoogleManager.GoogleLoginBtn");
            // Sign-in alone reports the three tier achievements. The quest button followed by the
            // achievement button adds ACHIEVEMENT_ID_5 at 100%, and the log lists all four in id
            // order.
            Assert.Equal(new[] { "ACHIEVEMENT_ID_1", "ACHIEVEMENT_ID_2", "ACHIEVEMENT_ID_3" }, PlayGamesPlatform.Achievements.Keys);
            game.Do("click QuestManager.ShurikenBasicButton", "click GoogleManager.AchievementButton");
            Assert.Equal(100.0, PlayGamesPlatform.Achievements["ACHIEVEMENT_ID_5"]);
            Assert.True(Game.Logged("Play Games achievements: ACHIEVEMENT_ID_1 100%, ACHIEVEMENT_ID_2 100%, ACHIEVEMENT_ID_3 100%, ACHIEVEMENT_ID_5 100%"));
        }

        [Theory]
        [InlineData(3, 0)]
        [InlineData(4, 1)]
        [InlineData(9, 2)]
        [InlineData(19, 4)]
        public void AchievementTiersCountTheHighestOwnedTierPlusOne(int tier, int reported)
        {
            // Owning a single tier sets the achievement count to the tier plus one, divided by
            // five and rounded down. Tier 3 gives 4/5 = 0, tier 4 gives 5/5 = 1, tier 9 gives 2
            // and tier 19 gives 4. Ids 1 through that count are the ones reported.
            var game = Game.Start("MainScene", () => ObscuredPrefs.SetBool("BOOLShuriken" + tier, true));
            game.Do("click GoogleManager.AchievementButton");
            Assert.Equal(reported, PlayGamesPlatform.Achievements.Count);
            for (int i = 1; i <= reported; i++) Assert.True(PlayGamesPlatform.Achievements.ContainsKey("ACHIEVEMENT_ID_" + i));
        }

        [Fact]
        public void RankingReportsTheFiveScoresAndShowsThem()
        {
            // Leaderboards 1 to 4 take the four rank counters unchanged. Leaderboard 5 gets 4,
            // built only from the owned tiers 0 and 3.
            var game = Game.Start("MainScene", () =>
            {
                ObscuredPrefs.SetInt("RankShurikenCount", 12);
                ObscuredPrefs.SetInt("RankMonsterCount", 3);
                ObscuredPrefs.SetInt("RankThrowCount", 40);
                ObscuredPrefs.SetInt("RankTimeCount", 95);
                ObscuredPrefs.SetBool("BOOLShuriken0", true);
                ObscuredPrefs.SetInt("ShurikenLV0", 2);
                ObscuredPrefs.SetBool("BOOLShuriken3", true);
                ObscuredPrefs.SetInt("ShurikenLV5", 9); // not owned: not counted
            });
            game.Do("click GoogleManager.RankingButton");
            // Scores are read back in leaderboard order 1 to 5 and compared with the seeded
            // counters and the derived fifth value.
            Assert.Equal(new long[] { 12, 3, 40, 95, 4 }, new[] { 1, 2, 3, 4, 5 }.Select(i => PlayGamesPlatform.Scores["LEADERBOARD_ID_" + i]));
            Assert.True(Game.Logged("Play Games leaderboards: LEADERBOARD_ID_1 12, LEADERBOARD_ID_2 3, LEADERBOARD_ID_3 40, LEADERBOARD_ID_4 95, LEADERBOARD_ID_5 4"));
        }

        // ---- cloud save and load

        [Fact]
        public void CloudSaveThenLoadRestoresTheSavedValuesAndReloadsTheTitle()
        {
            var game = Game.Start("MainScene", () => { ObscuredPrefs.SetLong("COIN", 1234); ObscuredPrefs.SetInt("RUBY", 7); });
            // The notice screen is empty before any cloud action, so the text checked after Save
            // must come from that save.
            Assert.Empty(Example.Player.Screen("cloudNotice"));
            game.Do("click GoogleManager.Save");
            Assert.Contains("cloudNoticeText: \"클라우드 저장 완료\"", Example.Player.Screen("cloudNotice"));
            Assert.True(Game.Enabled("cloudNotice"));
            // The save is a GDv1 text of type#key#value entries joined by @, beginning with COIN
            // as LONG. Exactly one .sav file must exist.
            string saved = File.ReadAllText(Directory.GetFiles(PlayGamesPlatform.SavedGamesFolder, "*.sav").Single());
            Assert.StartsWith("GDv1:LONG#COIN#1234@INT#", saved);
            Assert.Contains("@INT#RUBY#7@", saved);

            // Watching ad 1 and overwriting COIN makes local state differ from the save: RUBY
            // becomes 7 + 5 = 12 and ADS1 is set.
            game.Do("click UnityAdsHelper.AdsBtn 1", "click UnityAdsHelper.ShowRewardedAd");
            ObscuredPrefs.SetLong("COIN", 5);
            Assert.Equal(12, Game.Int("RUBY"));
            // Loading writes the saved values back and reloads TitleScene within 0.1 s. COIN
            // returns to 1234, RUBY to 7 and ADS1 to its saved false.
            game.Do("click GoogleManager.Load", "wait 0.1");
            Assert.Equal("TitleScene", Engine.SceneName);
            Assert.Equal(1234, Game.Long("COIN"));
            Assert.Equal(7, Game.Int("RUBY"));
            Assert.False(ObscuredPrefs.GetBool("ADS1", false));
        }

        [Fact]
        public void LoadWithNothingSavedLogsTheClosedPickerAndStays()
        {
            var game = Game.Start("MainScene", () => ObscuredPrefs.SetInt("RUBY", 3));
            // With no save file the picker closes with UserClosedUI. That is logged, and the scene
            // and RUBY are left untouched.
            game.Do("click GoogleManager.Load", "wait 0.1");
            Assert.True(Game.Logged("Error selecting save game: UserClosedUI"));
            Assert.Equal("MainScene", Engine.SceneName);
            Assert.Equal(3, Game.Int("RUBY"));
        }

        [Fact]
        public void ALoadWhoseReadFailsLetsTheNoticeBeClosed()
        {
            var game = Game.Start("MainScene");
            game.Do("click GoogleManager.Save");
            string saved = Directory.GetFiles(PlayGamesPlatform.SavedGamesFolder, "*.sav").Single();
            // Holding the file open with FileShare.None makes the double's read fail with
            // InternalError. The cloud notice then opens with the failure text and stays enabled
            // so it can be closed.
            using (File.Open(saved, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                game.Do("click GoogleManager.Load", "wait 0.1");
            Assert.True(Game.Logged("Error reading game: InternalError"));
            Assert.True(Game.Enabled("cloudNotice"));
            Assert.Contains("cloudNoticeText: \"클라우드 저장 실패\"", Example.Player.Screen("cloudNotice"));
        }

        // ---- rewarded ads

        [Fact]
        public void RewardedAdsLockTheirButtonForTheCooldownAndPay()
        {
            var game = Game.Start("MainScene");
            // Ad 0 sets ADS0 and disables BtnArr0. Five seconds later the button shows 04:55 left
            // of a 300-second cooldown.
            game.Do("click UnityAdsHelper.AdsBtn 0", "click UnityAdsHelper.ShowRewardedAd");
            Assert.True(ObscuredPrefs.GetBool("ADS0", false));
            Assert.False(Game.Enabled("BtnArr0"));
            game.Wait(5f);
            Assert.Contains("쿨타임 04:55", Game.Text("BtnText0"));
            // Ad 1 pays 5 rubies and locks only its own button. Its cooldown starts 5 s after ad
            // 0's, so it is still locked when ad 0 unlocks.
            game.Do("click UnityAdsHelper.AdsBtn 1", "click UnityAdsHelper.ShowRewardedAd");
            Assert.Equal(5, Game.Int("RUBY"));
            Assert.False(Game.Enabled("BtnArr1"));
            // At exactly 300 s the label reads 00:00 but the button is still locked. The unlock
            // and the clearing of ADS0 come on the following tick.
            game.Wait(295f);
            Assert.False(Game.Enabled("BtnArr0"));
            Assert.Contains("쿨타임 00:00", Game.Text("BtnText0"));
            game.Wait(1f);
            Assert.True(Game.Enabled("BtnArr0"));
            Assert.False(ObscuredPrefs.GetBool("ADS0", true));
            Assert.False(Game.Enabled("BtnArr1"));
        }

        [Theory]
        [InlineData(ShowResult.Skipped)]
        [InlineData(ShowResult.Failed)]
        public void AnAdNotWatchedToTheEndGrantsNothing(ShowResult result)
        {
            var game = Game.Start("MainScene");
            // TestNextResult applies to the next ad shown. Skipped and Failed both leave RUBY at
            // 0, ADS1 unset and the button enabled.
            Advertisement.TestNextResult = result;
            game.Do("click UnityAdsHelper.AdsBtn 1", "click UnityAdsHelper.ShowRewardedAd");
            Assert.Equal(0, Game.Int("RUBY"));
            Assert.False(ObscuredPrefs.GetBool("ADS1", false));
            Assert.True(Game.Enabled("BtnArr1"));
        }

        [Fact]
        public void WithAdsBoughtAwayTheRewardComesWithoutAnAd()
        {
            // With NoAdsBuy saved, the reward and the ADS1 lock are applied directly, and no ad is
            // played or logged.
            var game = Game.Start("MainScene", () => ObscuredPrefs.SetBool("NoAdsBuy", true));
            game.Do("click UnityAdsHelper.AdsBtn 1", "click UnityAdsHelper.ShowRewardedAd");
            Assert.Equal(5, Game.Int("RUBY"));
            Assert.True(ObscuredPrefs.GetBool("ADS1", false));
            Assert.False(Game.Logged("played ad"));
        }

        [Fact]
        public void WithNoAdReadyBothButtonsLockAndWait()
        {
            // The not-ready switch is set before the scene starts. By 5.1 s both buttons are
            // disabled and show the waiting text, so the click grants nothing.
            var game = Game.Start("MainScene", () => Advertisement.TestAdsReady = false);
            game.Wait(5.1f).Do("click UnityAdsHelper.AdsBtn 1", "click UnityAdsHelper.ShowRewardedAd");
            Assert.False(Game.Enabled("BtnArr0"));
            Assert.False(Game.Enabled("BtnArr1"));
            Assert.Equal("광고 대기중", Game.Text("UnityAdsHelper.rubyText0"));
            Assert.Equal(0, Game.Int("RUBY"));
        }

        // ---- purchases

        [Fact]
        public void APurchaseFromThePlayerAnswersUnpaid()
        {
            var game = Game.Start("MainScene");
            // Without TestSetNextPurchasePaid the purchase fails with PaymentDeclined: no rubies
            // are added and the package button stays on. Restore is logged as unsupported on
            // Android.
            game.Do("click Purchaser.RubyPackageBuy", "click Purchaser.RestorePurchases");
            Assert.True(Game.Logged("OnPurchaseFailed: FAIL. Product: 'rubypackage', PurchaseFailureReason: PaymentDeclined"));
            Assert.Equal(0, Game.Int("RUBY"));
            Assert.True(Game.Enabled("rubyPackageBtn"));
            Assert.True(Game.Logged("RestorePurchases FAIL. Not supported on this platform. Current = Android"));
        }

        [Theory]
        [InlineData("Ruby100Buy", 110, null)]
        [InlineData("Ruby500Buy", 600, null)]
        [InlineData("Ruby1000Buy", 1300, null)]
        [InlineData("Ruby2000Buy", 2800, null)]
        [InlineData("Ruby4000Buy", 6000, null)]
        [InlineData("Ruby8000Buy", 12800, null)]
        [InlineData("RubyPackageBuy", 18000, "RubyPackage")]
        [InlineData("RubyPackage3000Buy", 6000, "RubyPackage3000")]
        public void APaidPurchaseAddsItsRubies(string buy, int rubies, string package)
        {
            // Starting from 5 rubies, Ruby1000Buy ends at 5 + 1300 = 1305, shown with the n0 group
            // format. A package also sets its pref and disables its button, whose name is the
            // package with a lower-case first letter plus Btn, for example rubyPackageBtn.
            var game = Game.Start("MainScene", () => ObscuredPrefs.SetInt("RUBY", 5));
            UnityPurchasing.TestSetNextPurchasePaid();
            game.Do("click Purchaser." + buy);
            Assert.Equal(5 + rubies, Game.Int("RUBY"));
            Assert.Equal((5 + rubies).ToString("n0"), Game.Text("rubyText"));
            Assert.True(Game.Logged("Receipt is valid."));
            if (package == null) return;
            Assert.True(ObscuredPrefs.GetBool(package, false));
            Assert.False(Game.Enabled(package.Substring(0, 1).ToLower() + package.Substring(1) + "Btn"));
        }

        [Fact]
        public void OwnedPackagesAndNoAdsStartWithTheirButtonsOff()
        {
            // Owned packages and NoAdsBuy turn their buttons off at start. With NoAdsBuy saved,
            // AdMob never creates an interstitial.
            Game.Start("MainScene", () =>
            {
                ObscuredPrefs.SetBool("RubyPackage", true);
                ObscuredPrefs.SetBool("RubyPackage3000", true);
                ObscuredPrefs.SetBool("NoAdsBuy", true);
            });
            Assert.False(Game.Enabled("rubyPackageBtn") || Game.Enabled("rubyPackage3000Btn") || Game.Enabled("noAdsBtn"));
            Assert.Null(Game.Get<AdMob>("Admob").interstitial);
        }

        [Fact]
        public void PaidNoAdsSavesItDisablesItsButtonAndStopsTheInterstitial()
        {
            // With touchCount seeded at 49, the ItemUiOn click after buying NoAds shows no
            // interstitial and leaves the counter reset to 0.
            var game = Game.Start("MainScene", () => ObscuredPrefs.SetInt("touchCount", 49));
            UnityPurchasing.TestSetNextPurchasePaid();
            game.Do("click Purchaser.NoAdsBuy", "click MainButton.ItemUiOn");
            Assert.True(ObscuredPrefs.GetBool("NoAdsBuy", false));
            Assert.False(Game.Enabled("noAdsBtn"));
            Assert.Null(Game.Get<AdMob>("Admob").interstitial);
            Assert.False(Game.Logged("showed interstitial"));
            Assert.Equal(0, Game.Int("touchCount"));
        }

        [Fact]
        public void AReceiptForAnotherAppIsRejectedAndGrantsNothing()
        {
            var game = Game.Start("MainScene");
            // The paid receipt names another app's package, so validation rejects it. No rubies,
            // package flag or button change follow.
            UnityPurchasing.TestSetNextPurchasePaid("com.other.game");
            game.Do("click Purchaser.RubyPackageBuy");
            Assert.True(Game.Logged("Invalid receipt, not unlocking content"));
            Assert.Equal(0, Game.Int("RUBY"));
            Assert.False(ObscuredPrefs.GetBool("RubyPackage", false));
            Assert.True(Game.Enabled("rubyPackageBtn"));
        }

        // ---- speed-hack quit

        [Fact]
        public void AFastClockQuitsThreeGameSecondsAfterDetection()
        {
            var game = Game.Start("MainScene");
            // Frames are stepped until the detector stops after detecting, bounded by 20 real
            // seconds so a detector that never fires cannot hang the test.
            var wall = Stopwatch.StartNew();
            while (SpeedHackDetector.IsRunning && wall.Elapsed.TotalSeconds < 20) game.Player.Frame();
            Assert.False(SpeedHackDetector.IsRunning);
            // The quit is requested three game seconds after detection: not yet at 2.9 s, but by
            // 3.1 s.
            game.Wait(2.9f);
            Assert.False(Application.quitRequested);
            game.Wait(0.2f);
            Assert.True(Application.quitRequested);
        }

        [Fact]
        public void AClockAtRealSpeedNeverTriggers()
        {
            var player = new Example.Player(1f);
            // Runs at speed 1 with its own prefs file under the temp folder, named with a fresh
            // Guid so no state from other tests is read.
            player.Start("MainScene", Path.Combine(Path.GetTempPath(), "shuriken-test-" + System.Guid.NewGuid().ToString("N") + ".prefs"));
            player.Wait(3.5f);
            Assert.True(SpeedHackDetector.IsRunning);
            Assert.False(Application.quitRequested);
        }
    }
}
