/*
 * Plays the main scene through Game to check how stars are made from a stored count, placed,
 * merged by dragging and upgraded, and how shop items, timed items, the tutorial, language buttons
 * and cheat keys change saved keys and labels. Every case starts a fresh game and writes its saved
 * pairs inside the setup action. It picks a seed so random rolls land on a known side, then runs
 * pipe-separated commands and waits and reads tags, positions, texts, fill amounts and
 * ObscuredPrefs keys. Time checks wait to just before a boundary and again to just after it.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>Make, merge and upgrade stars, the shop, timed items, tutorial, language, cheats.</summary>
    public class MainJobsTests
    {
        // Restored stars fill the top row from the highest tier down: x -0.8, -0.5, -0.2, ... at y 2.2.
        const string Drag = "press -0.8 2.2|move -0.65 2.2|move -0.5 2.2|release -0.5 2.2";

        /// <summary>
        /// The pairs are written through Game.Save inside the setup action, after the seed is set.
        /// With none given, the start uses only what the scene itself saves.
        /// </summary>
        static Game Start(int seed = 1, params (string key, object value)[] saved) =>
            Game.Start("MainScene", () => Game.Save(saved), seed);

        /// <summary>
        /// Splits on '|' so that a whole drag or craft sequence fits in one string such as Drag,
        /// and each piece becomes one player command.
        /// </summary>
        static Game Do(Game game, string commands) => game.Do(commands.Split('|'));
        /// <summary>
        /// Sorted by string, not by tier number, so Shuriken23 sorts before Shuriken3, and the
        /// expected arrays are written in that order.
        /// </summary>
        static string[] Tags() => Engine.Objects.Where(o => o.activeInHierarchy && o.tag.StartsWith("Shuriken")).Select(o => o.tag).OrderBy(t => t).ToArray();
        /// <summary>
        /// Single throws unless exactly one active object carries the tag, so any call also checks
        /// that nothing was duplicated or left behind.
        /// </summary>
        static Vector3 At(string tag) => Game.Tagged(tag).Single().transform.position;
        static float Fill(string name) => Game.Get<Image>(name).fillAmount;

        // ---- field restore and counters (Prefs)

        [Fact]
        public void SavedStarsComeBackInRowsWithTheCountAndMoneyLabels()
        {
            // The tier-5 star is placed first because it is the highest tier. The six tier-0 stars
            // take the other five top-row slots, and the sixth wraps to the next row, whose last
            // position is asserted below.
            Start(1, ("Shuriken5", 1), ("Shuriken0", 6), ("COIN", 12345L), ("RUBY", 1500));
            Assert.Equal(new Vector3(-0.8f, 2.2f, 0), At("Shuriken5"));
            var zeros = Game.Tagged("Shuriken0").Select(o => o.transform.position).ToArray();
            Assert.Equal(6, zeros.Length);
            Assert.Equal(5, zeros.Count(p => p.y == 2.2f));
            Assert.Equal(new Vector3(-1.4f, 1.6f, 0), zeros.Last());
            // Seven stars against a limit of five: the field label shows the real count even when
            // it is past the limit. The money labels add thousands separators, so 12345 becomes
            // 12,345.
            Assert.Equal("7 / 5", Game.Text("shurikenCountText"));
            Assert.Equal("12,345", Game.Text("coinText"));
            Assert.Equal("1,500", Game.Text("rubyText"));
        }

        [Theory]
        [InlineData(false, 5)] // first start: 5 stored stars, then the flag is saved
        [InlineData(true, 2)]  // later starts keep the saved count
        public void TheFirstStartGrantsFiveStoredStarsOnlyOnce(bool startedBefore, int stored)
        {
            // A false flag with a count of 2 stands for an earlier start. The empty array leaves
            // both keys unset, which is a true first start.
            var saved = startedBefore ? new (string, object)[] { ("firstRewoard", false), ("CREATECOUNT", 2) } : new (string, object)[0];
            Start(1, saved);
            Assert.Equal("(" + stored + " / 5)", Game.Text("ShurikenCreate.shurikenCountText"));
            // The flag is read with a default of true, so reading false means the start wrote it,
            // in both cases.
            Assert.False(ObscuredPrefs.GetBool("firstRewoard", true));
        }

        // ---- production and craft button (ShurikenCreate)

        [Fact]
        public void ProductionStopsAtTheLimitAndTheCraftButtonSendsAStarOntoTheField()
        {
            var game = Start();
            // The first start already grants five, so eight seconds later the count must still sit
            // at the limit and the cooldown fill must be full, meaning no production past five.
            game.Wait(8f);
            Assert.Equal("(5 / 5)", Game.Text("ShurikenCreate.shurikenCountText"));
            Assert.Equal(1f, Fill("shurikenCooltime"));

            // One craft spends a stored star and drops a tier-0 star at a random spot. That is why
            // its position is only checked against a box, and why the field label, the saved field
            // count and the page flag are checked separately.
            game.Do("click ShurikenCreate.InstantiateShuriken true", "wait 1");
            Assert.Equal("(4 / 5)", Game.Text("ShurikenCreate.shurikenCountText"));
            var star = At("Shuriken0");
            Assert.InRange(star.x, -2f, 2.5f);
            Assert.InRange(star.y, -2f, 0.4f);
            Assert.Equal("1 / 5", Game.Text("shurikenCountText"));
            Assert.Equal(1, Game.Int("Shuriken0"));
            Assert.True(ObscuredPrefs.GetBool("BOOLShuriken0", false));

            // With the count below the limit, production runs again. Counting from the craft, the
            // refill must come after 6.9 s and by 7.1 s, which matches the 7.0 s craft time in the
            // English item text checked further down.
            game.Wait(5.9f); // 6.9 s after the craft
            Assert.Equal("(4 / 5)", Game.Text("ShurikenCreate.shurikenCountText"));
            game.Wait(0.2f);
            Assert.Equal("(5 / 5)", Game.Text("ShurikenCreate.shurikenCountText"));
        }

        [Theory]
        [InlineData(5, 5, "표창이 꽉 찼습니다")] // full field: nothing spent, the hint pops up
        [InlineData(0, 0, "")]                 // none stored: nothing happens but a flash
        public void NoStarIsMadeOnAFullFieldOrWithNoneStored(int onField, int stored, string popup)
        {
            // Saving firstRewoard as false stops the first-start grant, so CREATECOUNT keeps the
            // saved value. Saving Shuriken0 as onField places that many tier-0 stars on the field.
            var game = Start(1, ("firstRewoard", false), ("CREATECOUNT", stored), ("Shuriken0", onField));
            game.Do("click ShurikenCreate.InstantiateShuriken true", "wait 1");
            Assert.Equal(onField, Game.Tagged("Shuriken0").Length);
            Assert.Equal(stored, Game.Int("CREATECOUNT"));
            // In the empty case the expected prefix is empty, which any text starts with. In the
            // full-field case the popup must begin with the full-field hint.
            Assert.StartsWith(popup, Game.Text("popupText"));
        }

        // ---- merge by drag (MainShurikenMove)

        [Fact]
        public void DraggingAStarOntoItsTwinMakesTheNextTierOpensItsPageAndReportsAchievements()
        {
            // The two tier-3 stars are placed at x -0.8 and -0.5 in the top row. Drag picks up the
            // first and drops it on the second, so the new tier-4 star sits where the second one
            // was.
            var game = Start(1, ("Shuriken3", 2));
            Do(game, Drag);
            Assert.Equal(new[] { "Shuriken4" }, Tags());
            Assert.Equal(new Vector3(-0.5f, 2.2f, 0), At("Shuriken4"));
            // The saved counts move as one step: tier 3 drops from 2 to 0 and tier 4 goes from 0
            // to 1.
            Assert.Equal((0, 1), (Game.Int("Shuriken3"), Game.Int("Shuriken4")));
            Assert.Equal("1 / 5", Game.Text("shurikenCountText"));
            // The quest counter and the rank counter each go up by one for each merge.
            Assert.Equal(1, Game.Int("QuestBasicShurikenCount"));
            Assert.Equal(1, Game.Int("RankShurikenCount"));
            Assert.True(ObscuredPrefs.GetBool("BOOLShuriken4", false));
            // A tier made for the first time opens its encyclopedia page. Page objects are indexed
            // from 0 like the tiers, and the name labels number them from 1.
            Assert.True(Game.On("MainShurikenMove.oneDogam") && Game.On("MainShurikenMove.dogams4"));
            Assert.Equal("5. 톱니바퀴표창", Game.Text("MainShurikenMove.dogamNameText0"));
            Assert.Equal("5. 톱니바퀴표창", Game.Text("dogamText4"));
            // Only the first achievement key must be reported after one merge.
            Assert.Equal(new[] { GoogleManager.achievement_1 }, PlayGamesPlatform.Achievements.Keys.ToArray());
        }

        [Theory]
        [InlineData(1, 0, new[] { "Shuriken0", "Shuriken1" })] // different tiers
        [InlineData(23, 23, new[] { "Shuriken23", "Shuriken23" })] // the top tier has no next
        [InlineData(0, -1, new[] { "Shuriken0" })] // a lone star is only moved
        public void StarsMergeOnlyWithATwinBelowTheTopTier(int first, int second, string[] left)
        {
            // A second tier of -1 means one lone star, equal tiers mean two stars of that tier,
            // and anything else means one star of each. In the 1 and 0 case the tier-1 star is
            // placed first at -0.8, so Drag drops it onto the tier-0 star.
            var saved = second < 0 ? new (string, object)[] { ("Shuriken" + first, 1) }
                : first == second ? new (string, object)[] { ("Shuriken" + first, 2) }
                : new (string, object)[] { ("Shuriken" + first, 1), ("Shuriken" + second, 1) };
            Do(Start(1, saved), Drag);
            Assert.Equal(left, Tags());
            // No merge took place, so the rank counter stays at 0 in every case.
            Assert.Equal(0, Game.Int("RankShurikenCount"));
            // A lone star is simply moved to the release point, -0.5.
            if (second < 0) Assert.Equal(new Vector3(-0.5f, 2.2f, 0), At("Shuriken0"));
        }

        [Fact]
        public void ATierMadeBeforeOpensNoPage()
        {
            // BOOLShuriken1 marks tier 1 as made before. The merge still happens, but its page
            // must stay shut.
            Do(Start(1, ("Shuriken0", 2), ("BOOLShuriken1", true)), Drag);
            Assert.Equal(new[] { "Shuriken1" }, Tags());
            Assert.False(Game.On("MainShurikenMove.oneDogam"));
        }

        [Theory]
        [InlineData(14, true, false, "Shuriken2")]  // roll 5 < 10%: skips a tier
        [InlineData(14, true, true, "Shuriken1")]   // switched off: a plain merge
        [InlineData(1, true, false, "Shuriken1")]   // roll 25: lost
        [InlineData(14, false, false, "Shuriken1")] // the tier two up not yet made
        public void FastGrowthSkipsATierOnAWonRollOnceTheTierTwoUpIsKnown(int seed, bool known, bool switchOff, string made)
        {
            // Level 1 of the fast-grow item is saved, and BOOLShuriken2 sets whether tier 2, two
            // above the merged tier 0, counts as known. The seed decides the roll: 14 wins and 1
            // loses.
            var game = Start(seed, ("fastGrowPRICE", 1), ("Shuriken0", 2), ("BOOLShuriken2", known));
            // The toggle is clicked before the drag so that the merge already sees it switched
            // off.
            if (switchOff) game.Do("click ItemManager.FastGrowOnOff");
            Do(game, Drag);
            Assert.Equal(new[] { made }, Tags());
            // FASTGROWONOFF is read with a default of true: when nobody clicks, it reads true, and
            // one click saves false.
            Assert.Equal(!switchOff, ObscuredPrefs.GetBool("FASTGROWONOFF", true));
        }

        // ---- tier upgrade (Prefs.ShurikenLevelUp)

        [Fact]
        public void AnUpgradeSpendsCoinsAndRaisesTheLevelAndItsTexts()
        {
            // The costs expected here and in the next theory fit price = k × (level + 1), with k 2
            // for tier 0 and 22 for tier 5. So level 0 costs 2, the next price shows 4, level 98
            // costs 198, and tier 5 at level 50 costs 1122.
            var game = Start(1, ("COIN", 100L));
            game.Do("click Prefs.ShurikenLevelUp ShurikenLV0");
            Assert.Equal(98, Game.Long("COIN"));
            Assert.Equal("98", Game.Text("coinText"));
            Assert.Equal(1, Game.Int("ShurikenLV0"));
            Assert.Equal(1, Game.Long("ShurikenDamage0"));
            // After one upgrade the labels show the saved level plus one, a chance of 100 minus
            // the saved level, and the damage going from its current value to the next.
            Assert.Equal("강화 성공", Game.Text("popupText"));
            Assert.Equal("LV 2", Game.Text("levelText0"));
            Assert.Equal("4", Game.Text("ShurikenCoin0"));
            Assert.Equal("강화 [확률 99%]", Game.Text("ShurikenPersent0"));
            Assert.Contains("공격력 : 2-> 3", Game.Text("ShurikenLevelText0"));
        }

        [Theory]
        [InlineData(50, 2000, 1, 50, 2000 - 22 * 51, "강화 실패")] // roll 24 < 50: lost but paid
        [InlineData(0, 1, 1, 0, 1, "코인이 부족합니다")]              // too few coins: nothing spent
        [InlineData(98, 500, 12, 99, 500 - 2 * 99, "강화 성공")]     // roll 99: level 99, button off
        public void UpgradeRollsCostAndCap(int level, long coins, int seed, int newLevel, long left, string popup)
        {
            // Only the level-50 case upgrades tier 5; the other cases use tier 0.
            int tier = level == 50 ? 5 : 0;
            var game = Start(seed, ("ShurikenLV" + tier, level), ("COIN", coins));
            game.Do("click Prefs.ShurikenLevelUp ShurikenLV" + tier);
            Assert.Equal(popup, Game.Text("popupText"));
            // A lost roll still takes the coins. With too few coins, neither the coins nor the
            // level change.
            Assert.Equal(left, Game.Long("COIN"));
            Assert.Equal(newLevel, Game.Int("ShurikenLV" + tier));
            // At level 99 the button turns off and the chance label becomes the top-level text.
            // Below 99 it shows 100 − level, so level 50 reads 50%.
            Assert.Equal(newLevel < 99, Game.Enabled("ShurikenButton" + tier));
            Assert.Equal(newLevel < 99 ? "강화 [확률 " + (100 - newLevel) + "%]" : "최고 레벨", Game.Text("ShurikenPersent" + tier));
        }

        // ---- shop (ItemManager)

        [Fact]
        public void EachShopItemRaisesItsLevelSavesItsEffectAndRedrawsItsTexts()
        {
            var game = Start();
            // The cheat key first gives enough coins and rubies to buy every item once, in the
            // order listed.
            game.Do("click Prefs.CheatKey");
            foreach (var item in new[] { "ShurikenMaxCount", "ShurikenCreateTime", "CreateMaxCount", "MargnetBuy", "AutoCreateBuy",
                "RubyBoxBuy", "FastGrowBuy", "CriticalDamage", "GoldCriticalDamage", "AttackDouble" })
                game.Do("click ItemManager." + item);

            // Four of the items cost 50 coins each. The ruby items add up to 4 × 50 + 10 + 1000,
            // so 302000 rubies drop to 300790, which the label shows with a separator.
            Assert.Equal(1300000722300L - 50 - 50 - 50 - 50, Game.Long("COIN"));
            Assert.Equal(302000 - 4 * 50 - 10 - 1000, Game.Int("RUBY"));
            Assert.Equal("300,790", Game.Text("rubyText"));
            // One level each moves the star limit from 5 to 6, the craft time from 7 to 6.9 s and
            // the stored limit from 5 to 6. Fast growth reads 10 and critical damage reads 8.
            Assert.Equal((6, 6.9f, 6), (Game.Int("SHURIKENMAXCOUNT"), ObscuredPrefs.GetFloat("CREATETIME", 0), Game.Int("CREATEMAXCOUNT")));
            Assert.Equal((10, 8), (Game.Int("FASTGROWPERSENT"), Game.Int("CRITICALDAMAGE")));
            // Both labels now show the new limit of 6: no stars on the field, and five stored out
            // of six.
            Assert.Equal("0 / 6", Game.Text("shurikenCountText"));
            Assert.Equal("(5 / 6)", Game.Text("ShurikenCreate.shurikenCountText"));
            // Item texts describe the next step, so the limit text shows 6 -> 7 and the magnet
            // text shows its cycle going from 30 to 29 seconds.
            Assert.Equal("<size=45>수리검 증가</size>\n6 -> 7\n맵이 넓어짐", Game.Text("itemText0"));
            Assert.Equal("<size=45>수리검 자석</size>\n30초 -> 29초\n같은 수리검을 더 빨리 모아 합성", Game.Text("itemText3"));
            foreach (int slot in new[] { 0, 1, 2, 3, 4, 5, 6, 8, 14 }) Assert.Equal("LV 1", Game.Text("itemLevelText" + slot));
            // Prices show the cost of the next level: 100 for the limit item and 60 for the
            // magnet.
            Assert.Equal(("100", "60"), (Game.Text("itemPriceText0"), Game.Text("itemPriceText3")));
            Assert.True(Game.On("margnetUi") && Game.On("autoCreateUi") && Game.On("mimicUi") && Game.On("fastGrowUi"));
            Assert.True(ObscuredPrefs.GetBool("AttackDouble", false));
            // AttackDouble is saved as a bool and bought only once, so afterwards its button is
            // off and its price label shows the top-level text.
            Assert.False(Game.Enabled("attackDoubleBtn"));
            Assert.Equal("최고레벨", Game.Text("attackDoublePriceText"));
        }

        [Theory]
        [InlineData("ShurikenMaxCount", "shurikenMaxCountPRICE", "코인이 부족합니다")]
        [InlineData("MargnetBuy", "margnetPRICE", "루비가 부족합니다")]
        [InlineData("AttackDouble", "AttackDouble", "루비가 부족합니다")]
        public void TooLittleMoneyShowsThePopupAndChangesNothing(string item, string key, string popup)
        {
            // Having 49 of each currency is below the first price of every item in these cases, so
            // each purchase has to fail without spending anything.
            var game = Start(1, ("COIN", 49L), ("RUBY", 49));
            game.Do("click ItemManager." + item);
            Assert.Equal(popup, Game.Text("popupText"));
            Assert.Equal((49L, 49), (Game.Long("COIN"), Game.Int("RUBY")));
            // The key is checked both as an int and as a bool, because AttackDouble is saved as a
            // bool while the other items save levels.
            Assert.Equal(0, Game.Int(key));
            Assert.False(ObscuredPrefs.GetBool(key, false));
        }

        [Theory]
        [InlineData("shurikenMaxCountPRICE", 25, 0, "최고레벨")]
        [InlineData("margnetPRICE", 21, 3, "최고레벨")]
        [InlineData("criticalPersentPRICE", 40, 7, "최고레벨")]
        public void AMaxedItemIsDisabled(string key, int level, int slot, string price)
        {
            // Each item has its own top level (25, 21 and 40 here). Saving that level alone has to
            // disable the button at start and show the top-level price.
            Start(1, (key, level));
            Assert.False(Game.Enabled("itemBtn" + slot));
            Assert.Equal(price, Game.Text("itemPriceText" + slot));
            Assert.Equal("LV " + level, Game.Text("itemLevelText" + slot));
            // The button in the next slot stays on, so only the maxed item is turned off.
            Assert.True(Game.Enabled("itemBtn" + (slot + 1)));
        }

        // ---- timed items (ItemManager, Prefs.ShurikenList)

        [Fact]
        public void TheMagnetPullsTwoTwinsTogetherAndMergesThemEachCycle()
        {
            var game = Start(1, ("margnetPRICE", 1), ("Shuriken3", 1), ("Shuriken0", 2));
            // The magnet bought at level 1 runs on the 30 s cycle shown in the shop text. At 29.9
            // s both twins are still apart, and at 30.2 s both are marked as pulled.
            game.Wait(29.9f);
            Assert.Equal(2, Game.Tagged("Shuriken0").Length);
            game.Wait(0.3f);
            Assert.All(Game.Tagged("Shuriken0"), s => Assert.True(s.GetComponent<MainShurikenCtrl>().isMargnet));
            game.Wait(1f);
            // One second later the twins have merged into tier 1. The tier-3 star keeps its
            // top-left slot because it was placed first as the highest tier.
            Assert.Equal(new[] { "Shuriken1", "Shuriken3" }, Tags());
            Assert.Equal(new Vector3(-0.8f, 2.2f, 0), At("Shuriken3"));
            Assert.Equal(1, Game.Int("Shuriken1"));
        }

        [Fact]
        public void AutoCreateCraftsAStarEachCycle()
        {
            // Auto-create uses the same 30 s cycle. It crafts from the stored count, 5 down to 4,
            // and must not raise any popup.
            var game = Start(1, ("autoCreatePRICE", 1));
            game.Wait(29.9f);
            Assert.Empty(Tags());
            game.Wait(0.3f);
            Assert.Equal(new[] { "Shuriken0" }, Tags());
            Assert.Equal("(4 / 5)", Game.Text("ShurikenCreate.shurikenCountText"));
            Assert.Equal("", Game.Text("popupText"));
        }

        [Fact]
        public void TheRubyChestResumesItsSavedTimeShowsReadyAndPaysOneRubyOnAClick()
        {
            var game = Start(1, ("rubyBoxPRICE", 1), ("CurrentMimicTime", 290), ("RUBY", 7));
            // A saved time of 290 out of a 300 s cycle fills the bar to 290/300 at start, so the
            // chest should become ready about 10 s later.
            Assert.Equal(290f / 300f, Fill("mimicBar"), 3);
            game.Wait(9.8f);
            Assert.False(Game.On("hugwang"));
            game.Wait(0.3f);
            Assert.True(Game.On("hugwang"));
            Assert.Equal(1f, Fill("mimicBar"));
            Assert.Equal("mimicOnOffSp1", Game.Get<Image>("mimic").sprite.name);

            // The click pays after the gem has landed, which is why the command waits 0.6 s: one
            // ruby, 7 to 8. The glow goes off and the sprite switches back to its first image.
            game.Do("click ItemManager.MimicClick", "wait 0.6");
            Assert.Equal(8, Game.Int("RUBY"));
            Assert.Equal("8", Game.Text("rubyText"));
            Assert.False(Game.On("hugwang"));
            Assert.Equal("mimicOnOffSp0", Game.Get<Image>("mimic").sprite.name);
            game.Wait(2f);
            // The timer restarts from zero once the chest pays, so two seconds later it reads 2,
            // and a click at that point pays nothing.
            Assert.Equal(2, Game.Int("CurrentMimicTime"));
            game.Do("click ItemManager.MimicClick", "wait 0.6");
            Assert.Equal(8, Game.Int("RUBY")); // not ready: nothing paid
        }

        [Theory]
        [InlineData("margnetPRICE", "MargnetOnOff", "MARGNETONOFF", "margnet", "Shuriken0")]
        [InlineData("autoCreatePRICE", "AutoCreateOnOff", "AUTOCREATEONOFF", "autoCreate", null)]
        public void EachToggleStopsItsCycleAndIsSaved(string level, string toggle, string key, string image, string left)
        {
            var game = Start(1, (level, 1), ("Shuriken0", 2));
            // The toggle is clicked first and then the game waits 31 s, a full cycle, so both
            // tier-0 stars must still be there. The key is saved as false and the switch image
            // shows its second sprite.
            game.Do("click ItemManager." + toggle).Wait(31f);
            Assert.Equal(2, Game.Tagged("Shuriken0").Length);
            Assert.False(ObscuredPrefs.GetBool(key, true));
            Assert.Equal(image + "OnOffSp1", Game.Get<Image>(image).sprite.name);

            // The next start keeps it off.
            Start(1, (level, 1), ("Shuriken0", 2), (key, false)).Wait(31f);
            // The second Start opens a new game with the key saved as false, and the static
            // lookups then read that game.
            Assert.Equal(2, Game.Tagged("Shuriken0").Length);
            Assert.Equal(image + "OnOffSp1", Game.Get<Image>(image).sprite.name);
            // The magnet case also checks that no star was marked as pulled. The auto-create case
            // has no tag to check.
            if (left != null) Assert.All(Game.Tagged(left), s => Assert.False(s.GetComponent<MainShurikenCtrl>().isMargnet));
        }

        // ---- tutorial (TutorialManager)

        [Fact]
        public void TheTutorialFollowsCraftingAndMergingUntilTheBattleButtonTurnsOn()
        {
            // Each step crafts a star and then advances the tutorial text.
            const string craft = "click ShurikenCreate.InstantiateShuriken true|click TutorialManager.TutoTextStart";
            var game = Start();
            Assert.False(Game.Enabled("battleBtn"));
            Do(game, craft);
            Assert.Equal(1, Game.Int("TUTORIAL"));
            // After the second craft and one second of waiting, the step has jumped to 3 and the
            // merge hint shows.
            Do(game, craft).Wait(1f);
            Assert.Equal(3, Game.Int("TUTORIAL"));
            Assert.Equal("표창을 손가락으로 잡고 겹쳐보세요", Game.Text("tutorialText"));

            // Crafted stars land at random spots, so the drag uses their real positions: press on
            // the first star, then move and release on the second.
            var stars = Game.Tagged("Shuriken0").Select(s => s.transform.position).ToArray();
            game.Do($"press {stars[0].x} {stars[0].y}", $"move {stars[1].x} {stars[1].y}", $"release {stars[1].x} {stars[1].y}");
            Assert.Equal(new[] { "Shuriken1" }, Tags());
            Assert.Contains("표창 5개를 만들어보세요", Game.Text("tutorialText"));
            Assert.False(Game.Enabled("battleBtn"));

            // Three more crafts follow, then a 7.2 s wait, which is longer than the 7 s craft
            // time, so there is a stored star for the craft after it. That craft reaches step 4
            // and turns the battle button on.
            Do(game, "click ShurikenCreate.InstantiateShuriken true|click ShurikenCreate.InstantiateShuriken true|click ShurikenCreate.InstantiateShuriken true|wait 7.2");
            Do(game, craft);
            Assert.Equal(4, Game.Int("TUTORIAL"));
            Assert.True(Game.Enabled("battleBtn"));
            Assert.Contains("스테이지를 선택하세요", Game.Text("tutorialText"));
        }

        [Fact]
        public void ARestartAtStepThreeBeforeAMergeShowsTheMergeHintAgain()
        {
            // Restarting at step 3 with two tier-0 stars still unmerged has to bring back the
            // merge hint.
            Start(1, ("TUTORIAL", 3), ("Shuriken0", 2));
            Assert.Equal("표창을 손가락으로 잡고 겹쳐보세요", Game.Text("tutorialText"));
        }

        [Fact]
        public void AtStepFiveAnUpgradeOfTheFirstTierEndsTheTutorial()
        {
            // At step 5 a tier-0 upgrade costs 2 of the 10 coins. It ends the tutorial at step 6,
            // and ISTUTO, read with a default of true, comes back false.
            var game = Start(1, ("TUTORIAL", 5), ("COIN", 10L));
            Assert.Contains("기본표창을 강화하세요", Game.Text("tutorialText"));
            game.Do("click Prefs.ShurikenLevelUp ShurikenLV0");
            Assert.Equal(6, Game.Int("TUTORIAL"));
            Assert.False(ObscuredPrefs.GetBool("ISTUTO", true));
            Assert.True(Game.Enabled("battleBtn"));
            Assert.StartsWith("표창을 제작하고 강화해서", Game.Text("tutorialText"));
        }

        // ---- language (Localized, LocalizedText)

        [Fact]
        public void TheLanguageButtonsRedrawItemTextsAndLabels()
        {
            var game = Start();
            Assert.Equal("상점", Game.Text("shopTitle"));
            // The English text for item 1 shows the craft time with one decimal place, 7.0s->
            // 6.9s. Clicking Korea then restores the title, the buy label and the item text.
            game.Do("click Localized.English");
            Assert.Equal("Shop", Game.Text("shopTitle"));
            Assert.Equal("<size=45>Shuriken Magnet</size>\nPulls matching shurikens together at regular intervals", Game.Text("itemText3"));
            Assert.Equal("Buy", Game.Text("itemBuyText0"));
            Assert.Contains("7.0s-> 6.9s", Game.Text("itemText1"));
            game.Do("click Localized.Korea");
            Assert.Equal("상점", Game.Text("shopTitle"));
            Assert.Equal("구입하기", Game.Text("itemBuyText0"));
            Assert.StartsWith("<size=45>수리검 자석</size>", Game.Text("itemText3"));
        }

        // ---- reset and cheat keys (Prefs)

        [Fact]
        public void TheCheatKeySetsCoinsAndRubiesAndDeleteCheatWipesTheSave()
        {
            var game = Start(1, ("Shuriken0", 2), ("ShurikenLV0", 4));
            // The cheat key overwrites both currencies with fixed amounts.
            game.Do("click Prefs.CheatKey");
            Assert.Equal((1300000722300L, 302000), (Game.Long("COIN"), Game.Int("RUBY")));
            game.Do("click Prefs.DeleteCheat");
            // After DeleteCheat, coins, rubies, stars and levels all read their default of 0.
            // firstRewoard reads its default of true, so a later start would grant the first stars
            // again.
            Assert.Equal((0L, 0, 0, 0), (Game.Long("COIN"), Game.Int("RUBY"), Game.Int("Shuriken0"), Game.Int("ShurikenLV0")));
            Assert.True(ObscuredPrefs.GetBool("firstRewoard", true));
        }
    }
}
