/*
 * Plays the main scene's menu layer through Game: panels and the back key, stage unlocks and
 * cooldown timers, link and reward buttons, the ad counter, scene transitions, quests, gifts,
 * relics, encyclopedia pages and sound switches. Saved values go in through the setup action of
 * Game.Start. Commands are clicks, key presses, pointer steps and waits. Results are read from
 * texts, Button interactability, active flags, ObscuredPrefs, the engine log, the prefs file on
 * disk and the Play Games achievement map. Timed behaviour is checked by waiting to either side of
 * a boundary, usually 0.3 s or 0.6 s past an animation or one second past a tick.
 */
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The main scene's menus and side systems, driven as a player does.</summary>
    public class MenuTests
    {

        // ---- panels, back key, exit (MainButton)

        [Fact]
        public void PanelsOpenOneAtATimeAndTheBackKeyClosesThemThenAsksToExit()
        {
            var game = Game.Start("MainScene");
            // A panel is shown after a 0.3 s wait. Its tab image turns gray and the live
            // MainButton reports that a panel is open.
            game.Do("click MainButton.ItemUiOn", "wait 0.3");
            Assert.True(Game.On("itemUi"));
            Assert.Equal(Color.gray, Game.Get<Image>("itemUiBtn").color);
            Assert.True(Live().isPanel);

            // Opening a second panel closes the first one and takes the gray off its tab.
            game.Do("click MainButton.QuestPopupOn", "wait 0.3");
            Assert.True(Game.On("questUi"));
            Assert.False(Game.On("itemUi"));
            Assert.NotEqual(Color.gray, Game.Get<Image>("itemUiBtn").color);

            // The first Escape closes the open panel. The second, with nothing open, shows the
            // exit dialog, and its button requests a quit.
            game.Do("key Escape");
            Assert.False(Game.On("questUi"));
            Assert.False(Live().isPanel);
            game.Do("key Escape");
            Assert.True(Game.On("exitUi"));
            game.Do("click MainButton.GameExitButton");
            Assert.True(Application.quitRequested);
        }

        /// <summary>
        /// The single active MainButton in the scene, found through Game.Live.
        /// </summary>
        static MainButton Live() => Game.Live<MainButton>();

        [Fact]
        public void TheSameCallAgainClosesItsPanelAndEveryCloseClicks()
        {
            var game = Game.Start("MainScene");
            // oneShots counts effect plays: two toggles and one AllClose make three, one click
            // sound for each call.
            var sfx = Game.Get<AudioSource>("SFXAS");
            game.Do("click MainButton.ArtifactPopupOn", "click MainButton.ArtifactPopupOn");
            Assert.False(Game.On("MainButton.artifactUi"));
            game.Do("click MainButton.AllClose");
            Assert.Equal(3, sfx.oneShots.Count);
        }

        [Fact]
        public void AnOpenPanelStopsStarDragging()
        {
            var game = Game.Start("MainScene", () => Game.Save(("Shuriken0", 1)));
            var star = Game.Tagged("Shuriken0").Single();
            // While the settings panel is open, pressing on the star in its top-left slot and
            // dragging it leaves it where it was.
            game.Do("click MainButton.SettingPopupOn", "press -0.8 2.2", "move 0 0", "release 0 0");
            Assert.Equal(-0.8f, star.transform.position.x, 3);
            // The second call closes the panel, and the star then follows the pointer to 0 even
            // before any release.
            game.Do("click MainButton.SettingPopupOn", "press -0.8 2.2", "move 0 0", "move 0 0");
            Assert.Equal(0f, star.transform.position.x, 3);
        }

        [Fact]
        public void TheBattleTabsOpenTheDimBackgroundWhichTheBackKeyClosesFirst()
        {
            var game = Game.Start("MainScene");
            // The battle tab opens the dim background. Escape closes that first and does not open
            // the exit dialog.
            game.Do("click MainButton.BossBtn", "key Escape");
            Assert.False(Game.On("blackUi"));
            Assert.False(Game.On("exitUi"));
            game.Do("click MainButton.SelectStagePopupOn");
            Assert.Equal(Color.gray, Game.Get<Image>("bossBtn").color);
        }

        // ---- stage unlocks and cooldowns (MainButton)

        [Fact]
        public void SavedStagesUnlockTheirButtonsAndCooldownsCountDownToReady()
        {
            // The stage key maps to a button index of stage / 10 − 1, so Stage10 unlocks stageBtn0
            // and Stage320 unlocks stageBtn31. Any timer above zero keeps its entry button off at
            // start.
            var game = Game.Start("MainScene", () => Game.Save(("Stage10", true), ("Stage320", true),
                ("SlimeBoss", true), ("SlimeBossTime", 1), ("DinoBoss", true), ("DinoBossTime", 0), ("MiniGame", true), ("MiniGameTime", 61)));
            Assert.True(Game.Enabled("stageBtn0") && Game.Enabled("stageBtn31"));
            Assert.False(Game.Enabled("stageBtn1"));
            Assert.False(Game.On("stageLock0"));
            Assert.True(Game.On("stageLock1"));
            Assert.False(Game.Enabled("slimeBtn") || Game.Enabled("miniGameStartBtn"));

            game.Wait(1f);
            // After one tick the slime timer reads 00:00 but is not ready yet. The mini-game timer
            // has gone from 61 to 60, and the dino boss, saved at 0, is ready.
            Assert.Equal("입장까지 남은 시간 : 00:00", Game.Text("slimeBossTime"));
            Assert.Equal("쿨타임 01:00", Game.Text("miniGameSecond"));
            Assert.Equal("입장 가능", Game.Text("dinoBossTime"));
            game.Wait(1f);
            // On the next tick the slime entry opens and its timer is saved back at 600, while the
            // mini-game timer reaches 59.
            Assert.True(Game.Enabled("slimeBtn"));
            Assert.Equal("입장 가능", Game.Text("slimeBossTime"));
            Assert.Equal("입장 가능", Game.Text("slimeCheckText"));
            Assert.Equal(600, Game.Int("SlimeBossTime"));
            Assert.Equal("쿨타임 00:59", Game.Text("miniGameSecond"));
        }

        [Theory]
        [InlineData(false, "쿨타임 07:29")]   // nothing saved: 600 less 25 % is 450, one tick off
        [InlineData(true, "쿨타임 07:30")]    // past zero: reset to the full, shortened cooldown
        public void TheMiniGameCooldownIsShortenedByTheRelicPercent(bool atZero, string label)
        {
            // The relic cuts 25% off 600 s, giving 450 s or 7:30. With nothing saved, the first
            // tick shows 7:29. A timer saved at 0 resets to the full 7:30 and the start button is
            // on.
            var game = Game.Start("MainScene", () =>
            {
                Game.Save(("MiniGame", true), ("ArtifactMiniGameTime", 25));
                if (atZero) Game.Save(("MiniGameTime", 0));
            });
            game.Wait(1f);
            Assert.Equal(label, Game.Text("miniGameSecond"));
            Assert.Equal(atZero, Game.Enabled("miniGameStartBtn"));
        }

        // ---- more games, review, links (MainButton)

        [Fact]
        public void MoreGamesPayTwentyRubiesOnceEachAndTheNoticeGoesWhenBothAreClaimed()
        {
            var game = Game.Start("MainScene");
            // The second click on the same button pays nothing, and the notice stays up while one
            // reward is still unclaimed.
            game.Do("click MainButton.MoreGameDoveBtn", "click MainButton.MoreGameDoveBtn");
            Assert.Equal(20, Game.Int("RUBY"));
            Assert.Equal("보상 완료", Game.Text("moreGameDoveText"));
            Assert.True(Game.On("moreGameNotice"));
            // The second game pays another 20, the label shows 40, the notice goes, and the log
            // records the opened store page.
            game.Do("click MainButton.MoreGameBlockGameBtn");
            Assert.Equal(40, Game.Int("RUBY"));
            Assert.Equal("40", Game.Text("rubyText"));
            Assert.False(Game.On("moreGameNotice"));
            Assert.True(Game.Logged("OpenURL https://play.google.com/store/apps/details?id=com.example.BOG"));

            // The review reward saves REVIEW, which the review popup case below checks.
            game.Do("click MainButton.ReviewReward");
            Assert.True(ObscuredPrefs.GetBool("REVIEW", false));
        }

        [Theory]
        [InlineData("FacebookBtn", "https://social.example/studiopage/")]
        [InlineData("HomepageBtn", "http://cafe.example/studio")]
        [InlineData("ReviewBtn", "https://play.google.com/store/apps/details?id=com.example.ShurikenGame")]
        [InlineData("DoveGameBtn", "https://play.google.com/store/apps/details?id=com.example.DoveGame")]
        public void EachLinkButtonOpensItsAddress(string method, string url)
        {
            // Each button must leave an OpenURL line with its own address in the engine log.
            Game.Start("MainScene").Do("click MainButton." + method);
            Assert.True(Game.Logged("OpenURL " + url));
        }

        // ---- ad counting (MainButton.AdMobCounting, AdMob)

        [Theory]
        [InlineData(false, true)]
        [InlineData(true, false)]
        public void EveryFiftiethCountedTapShowsAnAdUnlessAdsWereBought(bool noAds, bool shown)
        {
            // From a saved 48, the two clicks leave the counter at 49 and no ad shows. The next
            // counted tap resets it to 0 and shows the interstitial, unless NoAdsBuy was saved.
            var game = Game.Start("MainScene", () => Game.Save(("touchCount", 48), ("NoAdsBuy", noAds)));
            game.Do("click MainButton.ShurikenLevelUpUiOn", "click MainButton.GiftPopupOn");
            Assert.Equal(49, Game.Int("touchCount"));
            Assert.False(Game.Logged("showed interstitial"));
            game.Do("click MainButton.WarUiOn");
            Assert.Equal(shown, Game.Logged("Google Mobile Ads: showed interstitial"));
            Assert.Equal(0, Game.Int("touchCount"));
            // After a show the next interstitial is loaded; with ads bought none ever was.
            Assert.Equal(shown, Game.Get<AdMob>("Admob").interstitial?.IsLoaded() == true);
        }

        // ---- scene moves (MainButton, SMTransition)

        [Theory]
        [InlineData("BattleSceneMove 7", "BattleScene")]
        [InlineData("BossSceneMove 1", "BossScene")]
        [InlineData("BossSceneMove2 1", "BossScene2")]
        [InlineData("MiniGameSceneMove", "MiniGameScene")]
        public void SceneMovesPlayTheTransitionWithTheCanvasOffThenLoad(string call, string scene)
        {
            var game = Game.Start("MainScene");
            // Straight after the click the canvas raycaster is off and the old scene is still
            // loaded. The target scene is loaded within 0.5 s.
            game.Do("click MainButton." + call);
            Assert.False(Game.Get<GraphicRaycaster>("Canvas").enabled);
            Assert.Equal("MainScene", Engine.SceneName);
            game.Wait(0.5f);
            Assert.Equal(scene, Engine.SceneName);
            // The battle move saves its argument as the current stage.
            if (scene == "BattleScene") Assert.Equal(7, Game.Int("Stage"));
        }

        // ---- quests and the review popup (QuestManager)

        [Fact]
        public void AQuestClaimKeepsTheSurplusAndPaysAfterTheGemFliesIn()
        {
            var game = Game.Start("MainScene", () => Game.Save(("QuestBasicShurikenCount", 130)));
            // 130 out of 50: the gauge stops at full, the claim button is on and the notice shows.
            Assert.Equal("130/ 50", Game.Text("shurikeBasicText"));
            Assert.Equal(1f, Game.Get<Image>("shurikenBasicGageBar").fillAmount);
            Assert.True(Game.Enabled("shurikenBasicBtn"));
            Assert.True(Game.On("notice"));

            // A claim takes 50 off at once and keeps the surplus, 130 to 80. The ruby and the
            // achievement only come after the 0.6 s gem flight.
            game.Do("click QuestManager.ShurikenBasicButton");
            Assert.Equal("80/ 50", Game.Text("shurikeBasicText"));
            Assert.Equal(0, Game.Int("RUBY"));
            game.Wait(0.6f);
            Assert.Equal(1, Game.Int("RUBY"));
            Assert.True(PlayGamesPlatform.Achievements.ContainsKey(GoogleManager.achievement_5));

            // Two more clicks: the first goes from 80 to 30, and the second, now below target,
            // pays nothing. The gauge reads 30/50 = 0.6, the button turns off and the notice goes.
            game.Do("click QuestManager.ShurikenBasicButton", "click QuestManager.ShurikenBasicButton", "wait 0.6");
            Assert.Equal("30/ 50", Game.Text("shurikeBasicText"));
            Assert.Equal(0.6f, Game.Get<Image>("shurikenBasicGageBar").fillAmount, 3);
            Assert.False(Game.Enabled("shurikenBasicBtn"));
            Assert.False(Game.On("notice"));
            Assert.Equal(2, Game.Int("RUBY"));
        }

        [Theory]
        [InlineData("ShurikenIntermediateButton", "QuestIntermediateShurikenCount", 200, 3)]
        [InlineData("MonsterAdvancedButton", "QuestAdvancedMonsterCount", 4800, 10)]
        [InlineData("ThrowBasicButton", "QuestBasicThrowCount", 400, 1)]
        [InlineData("TimeIntermediateButton", "QuestIntermediateTimeCount", 2400, 3)]
        public void EachQuestPaysItsTierAndKeepsTheSurplus(string claim, string key, int target, int rubies)
        {
            // Saving the target plus 5 leaves exactly 5 after one claim. Each quest tier pays its
            // own amount: 3, 10, 1 and 3 rubies.
            Game.Start("MainScene", () => Game.Save((key, target + 5))).Do("click QuestManager." + claim, "wait 0.6");
            Assert.Equal(rubies, Game.Int("RUBY"));
            Assert.Equal(5, Game.Int(key));
        }

        [Fact]
        public void TimeQuestsTickEverySecondAndTheNoticeFollowsTheGauges()
        {
            var game = Game.Start("MainScene", () => Game.Save(("QuestBasicTimeCount", 599)));
            Assert.False(Game.On("notice"));
            game.Wait(1f);
            // One second moves both time counters: the basic one from 599 to its target of 600,
            // and the intermediate one from 0 to 1.
            Assert.Equal("600/600", Game.Text("timeBasicText"));
            Assert.Equal("1/2400", Game.Text("timeIntermediateText"));
            Assert.True(Game.Enabled("timeBasicBtn"));
            // The notice is off at start and on after four more seconds, once the basic gauge is
            // full.
            game.Wait(4f);
            Assert.True(Game.On("notice"));
        }

        [Theory]
        [InlineData(479, false, true)]
        [InlineData(1439, true, false)]
        [InlineData(1441, false, false)]
        public void TheReviewPopupOpensAtEachMarkUnlessReviewed(int played, bool reviewed, bool opens)
        {
            // The played time goes up by one in the first second, so 479 reaches 480 and 1439
            // reaches 1440. The popup opens at a mark unless the game was reviewed; 1442 is not a
            // mark.
            var game = Game.Start("MainScene", () => Game.Save(("ReviewTimeCount", played), ("REVIEW", reviewed)));
            game.Wait(1f);
            Assert.Equal(opens, Game.On("reviewUi"));
        }

        // ---- gifts (GiftManager)

        [Fact]
        public void GiftsPayOnceAndTheNoticeGoesWhenAllNineAreClaimed()
        {
            var game = Game.Start("MainScene", () =>
            {
                // Gifts 0 to 5 and gift 7 are saved as claimed, leaving 6 and 8 open. A claimed
                // gift shows its off cover.
                foreach (int i in new[] { 0, 1, 2, 3, 4, 5, 7 }) Game.Save(("Gift" + i, true));
            });
            Assert.False(Game.Enabled("giftBtn0"));
            Assert.True(Game.On("giftBtnOff0"));
            Assert.True(Game.Enabled("giftBtn6"));
            // Gift 6 pays 200 and gift 8 pays 50. The notice goes only once all nine are claimed.
            game.Do("click GiftManager.GiftGet 6", "wait 0.6");
            Assert.Equal(200, Game.Int("RUBY"));
            Assert.False(Game.Enabled("giftBtn6"));
            Assert.True(Game.On("GiftManager.notice"));
            game.Do("click GiftManager.GiftGet 8", "wait 0.6");
            Assert.Equal(250, Game.Int("RUBY"));
            Assert.False(Game.On("GiftManager.notice"));
        }

        [Fact]
        public void TheOtherGiftsPayTen()
        {
            // The prefs file on disk is read directly, in the key=type:value form these strings
            // expect.
            var game = Game.Start("MainScene").Do("click GiftManager.GiftGet 2", "click MainButton.GameExitButton");
            // The quit writes the claim; the gem pays when it lands.
            Assert.Contains("Gift2=bool:true", File.ReadAllText(ObscuredPrefs.FilePath));
            game.Wait(0.6f);
            Assert.Contains("RUBY=int:10", File.ReadAllText(ObscuredPrefs.FilePath));
        }

        // ---- artifacts (ArtifactManager)

        [Fact]
        public void ArtifactsCostTwoHundredRubiesAndFillTheFirstEmptySlot()
        {
            // Seed 3 fixes the draw. The slot is read with a default of 1000, so an empty slot
            // fails the range check of relics 0 to 8.
            var game = Game.Start("MainScene", () => Game.Save(("RUBY", 450)), seed: 3);
            game.Do("click ArtifactManager.ArtifactBuy");
            int relic = Game.Int("Artifact0", 1000);
            Assert.InRange(relic, 0, 8);
            Assert.True(Game.On("artifactUi0"));
            // One relic shows at level 1, adds 5 to the shared damage bonus, costs 200 of 450
            // rubies and sets the panel height to 550.
            Assert.Equal("1번 획득", Game.Text("artifactLevelText0"));
            Assert.Contains("+5% 모든 표창 공격력 증가", Game.Text("artifactText0"));
            Assert.True(Game.On("artifactUiDogam"));
            Assert.Equal("구매 성공", Game.Text("popupText"));
            Assert.Equal(250, Game.Int("RUBY"));
            Assert.Equal(5, Game.Int("ArtifactPublicDamage"));
            Assert.Equal(new Vector2(1064, 550), Game.Get<RectTransform>("artifactBuyPanelTr").sizeDelta);

            // The second purchase takes the last 200 (250 to 50). The third is refused with the
            // too-few-rubies popup.
            game.Do("click ArtifactManager.ArtifactBuy", "click ArtifactManager.ArtifactBuy");
            Assert.Equal("루비가 부족합니다", Game.Text("popupText"));
            Assert.Equal(50, Game.Int("RUBY"));
        }

        /// <summary>The eight other relics fill slots 0..7 at the top level, so every draw but relic s is drawn again.</summary>
        static void EightFullRelicsBut(int s)
        {
            // The slot counter moves only when a relic is saved, so the other eight relics fill
            // slots 0 to 7 with no gap. Each is at stored level 19, which is displayed as 20. The
            // 200 rubies pay for exactly one purchase.
            int slot = 0;
            for (int r = 0; r < 9; r++)
                if (r != s) Game.Save(("Artifact" + slot, r), ("ArtifactD" + slot++, 19));
            Game.Save(("RUBY", 200));
        }

        [Theory]
        [InlineData(0, "ArtifactDamage", 5)]
        [InlineData(1, "ArtifactCoin", 10)]
        [InlineData(2, "ArtifactCriticalDamage", 10)]
        [InlineData(3, "ArtifactCriticalPersent", 1)]
        [InlineData(4, "ArtifactMonsterHp", 2)]
        [InlineData(5, "ArtifactShurikenSpeed", 2)]
        [InlineData(6, "ArtifactAutoAttackTime", 3)]
        [InlineData(7, "ArtifactMiniGameTime", 2)]
        [InlineData(8, "ArtifactFastGrow", 1)]
        public void ARelicSavesItsStatAndRedrawsPastRelicsAtTheTopLevel(int relic, string key, int value)
        {
            // Only relic s is left to draw, so it has to land in slot 8 and save its stat value
            // for one level.
            Game.Start("MainScene", () => EightFullRelicsBut(relic)).Do("click ArtifactManager.ArtifactBuy");
            Assert.Equal(relic, Game.Int("Artifact8", 1000));
            Assert.Equal(value, Game.Int(key));
            // Eight relics at 20 levels plus the new one at 1 make 161 levels; 161 × 5 gives 805.
            Assert.Equal((8 * 20 + 1) * 5, Game.Int("ArtifactPublicDamage"));
            // The panel grows by 200 for each extra slot: 550 + 8 × 200 = 2150.
            Assert.Equal(new Vector2(1064, 2150), Game.Get<RectTransform>("artifactBuyPanelTr").sizeDelta);
            // Buying stays on while slot 8 is below the top level.
            Assert.True(Game.Enabled("artifactBtn"));
        }

        [Fact]
        public void LevellingTheLastRelicToTheTopDisablesBuyingAndRedrawsTheMiniGameCooldown()
        {
            // Slot 8 already holds relic 7 at 18, so the draw levels it to 19. The mini-game stat
            // key is not saved, so the cooldown still reads the full 10:00.
            var game = Game.Start("MainScene", () => { EightFullRelicsBut(7); Game.Save(("Artifact8", 7), ("ArtifactD8", 18)); });
            Assert.Equal("쿨타임 10:00", Game.Text("miniGameCollTimeText"));
            game.Do("click ArtifactManager.ArtifactBuy");
            Assert.Equal(19, Game.Int("ArtifactD8"));
            Assert.Equal("20번 획득", Game.Text("artifactLevelText8"));
            // Twenty levels at 2 each give 40%, and 600 × 0.6 = 360 s, or 06:00, in both labels.
            Assert.Equal("쿨타임 06:00", Game.Text("miniGameCollTimeText"));
            Assert.Contains("06:00 마다", Game.Text("miniGameText"));
            // All nine relics are now at the top level, so the buy button turns off.
            Assert.False(Game.Enabled("artifactBtn"));
        }

        // ---- encyclopedias (Prefs, MainShurikenMove)

        [Fact]
        public void SavedPagesShowAtStartAndAMonsterPageOpensAndCloses()
        {
            var game = Game.Start("MainScene", () => Game.Save(("BOOLShuriken3", true), ("BOOLMonster1", true)));
            // Saved page flags show their names and images at start. A monster page that was never
            // saved shows an empty text.
            Assert.Equal("4. 삼각표창", Game.Text("dogamText3"));
            Assert.True(Game.On("dogamImage3"));
            Assert.False(Game.On("dogamImage2"));
            Assert.Equal("2. 전사슬라임", Game.Text("dogamMonsterText1"));
            Assert.Equal("", Game.Text("dogamMonsterText0"));

            // Each call shows one page in place of the last: argument 0 showed dogams1, and 4
            // shows dogams5.
            game.Do("click Prefs.MonsterDogamActive 0", "click Prefs.MonsterDogamActive 4");
            Assert.True(Game.On("oneDogam"));
            Assert.True(Game.On("dogams5"));
            Assert.False(Game.On("dogams1"));
            Assert.Equal("6. 뿔전사슬라임", Game.Text("dogamNameText0"));
            // Opening a star page closes the monster view, and DogamDestroy closes the star page.
            game.Do("click MainShurikenMove.DogamActive 2");
            Assert.False(Game.On("oneDogam"));
            Assert.True(Game.On("MainShurikenMove.oneDogam"));
            game.Do("click MainShurikenMove.DogamDestroy");
            Assert.False(Game.On("MainShurikenMove.oneDogam"));
        }

        // ---- sound switches (SoundManager)

        [Fact]
        public void SoundSwitchesPauseTheMusicAndMuteEffectsAndComeBack()
        {
            var game = Game.Start("MainScene");
            var music = Game.Get<AudioSource>("AS");
            var sfx = Game.Get<AudioSource>("SFXAS");
            // The closing click after the switches records no effect play while effects are muted.
            game.Do("click SoundManager.BGMBtn", "click SoundManager.SFXBtn", "click MainButton.AllClose");
            Assert.True(music.isPaused);
            Assert.True(sfx.mute);
            Assert.Empty(sfx.oneShots);
            Assert.Equal("bgmSr1", Game.Get<Image>("bgmSprite").sprite.name);
            Assert.False(ObscuredPrefs.GetBool("ISBGM", true) || ObscuredPrefs.GetBool("ISSFX", true));

            // Clicking both switches again resumes the music and unmutes effects, so the closing
            // click records one play. Each switch sprite is numbered 0 when on and 1 when off.
            game.Do("click SoundManager.BGMBtn", "click SoundManager.SFXBtn", "click MainButton.AllClose");
            Assert.False(music.isPaused || sfx.mute);
            Assert.Single(sfx.oneShots);
            Assert.Equal("sfxSr0", Game.Get<Image>("sfxSprite").sprite.name);
        }

        [Theory]
        [InlineData("ISBGM")]
        [InlineData("ISSFX")]
        public void ASavedSwitchAppliesAtTheNextStart(string key)
        {
            // A false value saved before start has to pause the music or mute the effects at start
            // and show the off sprite, leaving the other switch untouched.
            Game.Start("MainScene", () => Game.Save((key, false)));
            Assert.Equal(key == "ISBGM", Game.Get<AudioSource>("AS").isPaused);
            Assert.Equal(key == "ISSFX", Game.Get<AudioSource>("SFXAS").mute);
            Assert.Equal(key == "ISBGM" ? "bgmSr1" : "sfxSr1", Game.Get<Image>(key == "ISBGM" ? "bgmSprite" : "sfxSprite").sprite.name);
        }
    }
}
