/*
 * Builds the main screen in code: a camera and canvas, one tagged object holding the four star
 * scripts, and one object per other manager. Each script's fields are then filled by
 * Example.Build.Wire, with array lengths taken from a table keyed by field name. After wiring, the
 * built objects are adjusted so that the console player's show command can read them: titles on
 * bare objects, filled gauges, popups that hold their contents, and locked stage buttons.
 * StarPrefabs is also called by the mini game scene, and BossScene reads Tiers and StarRadius.
 */
using System.Collections.Generic;
using System.Linq;
using CompleteProject;
using SmartLocalization.Editor;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The main screen: the four star scripts on the object tagged MainManager, every other manager
    /// on an always-active object of its own, the 24 star prefabs and the effect prefabs.
    /// </summary>
    public static class MainScene
    {
        /// <summary>
        /// Tiers sets the length of every per-tier array in the size table and the number of star
        /// prefabs here, in the mini game and in the boss scenes. Monsters sets the length of the
        /// monster encyclopedia arrays.
        /// </summary>
        public const int Tiers = 24, Monsters = 32;
        /// <summary>A star's collider radius: neighbours in a row sit 0.3 apart and don't touch.</summary>
        public const float StarRadius = 0.09f;

        public static void Build()
        {
            Example.Build.Camera();
            Example.Build.Canvas();

            // Prefs, ItemManager, ShurikenCreate and MainShurikenMove share this one object, which
            // is the only one tagged MainManager.
            var main = Example.Build.Obj("MainManager", null, "MainManager");
            var pf = main.AddComponent<Prefs>();
            var im = main.AddComponent<ItemManager>();
            var create = main.AddComponent<ShurikenCreate>();
            var move = main.AddComponent<MainShurikenMove>();

            var tutorial = Example.Build.Add<TutorialManager>("TutorialManager");
            var sound = Example.Build.Add<SoundManager>("SoundManager");
            var quest = Example.Build.Add<QuestManager>("QuestManager");
            var gift = Example.Build.Add<GiftManager>("GiftManager");
            var artifact = Example.Build.Add<ArtifactManager>("ArtifactManager");
            var button = Example.Build.Add<MainButton>("MainButton");
            var localized = Example.Build.Add<Localized>("Localized");
            var google = Example.Build.Add<GoogleManager>("GoogleManager");
            var ads = Example.Build.Add<UnityAdsHelper>("UnityAdsHelper");
            var purchaser = Example.Build.Add<Purchaser>("Purchaser");
            Example.Build.Add<SpeedHack>("SpeedHack");
            var admob = Example.Build.Add<AdMob>("Admob");

            // Prefs and ShurikenCreate use the same array, but ShurikenCreate is given only tier
            // 0.
            pf.shurikenPrefab = StarPrefabs();
            create.shuriken0 = pf.shurikenPrefab[0];
            // One smoke object and one fireSmoke object are shared by Prefs and MainShurikenMove,
            // and one ruby prefab serves three managers.
            pf.smoke = move.smoke = Example.Build.Prefab("smoke");
            pf.fireSmoke = move.fireSmoke = Example.Build.Prefab("fireSmoke");
            pf.margnet = Example.Build.Prefab("margnet");
            pf.successParticle = Example.Build.Prefab("successParticle");
            pf.failParticle = Example.Build.Prefab("failParticle");
            im.ruby = quest.ruby = gift.ruby = Example.Build.Prefab("ruby");

            // The tutorial's sprite renderer, animator and finger field all refer to this single
            // object.
            var finger = Example.Build.Obj("finger", null, null, false);
            tutorial.sr = finger.AddComponent<SpriteRenderer>();
            tutorial.fingerAni = finger.AddComponent<Animator>();
            tutorial.finger = finger;

            // Array length per field name for Wire. The per-tier arrays get 24, the monster arrays
            // 32, the item arrays 15 and "same" 0.
            var sizes = new Dictionary<string, int>
            {
                ["ShurikenLevelText"] = Tiers, ["ShurikenCoin"] = Tiers, ["ShurikenPersent"] = Tiers, ["levelText"] = Tiers,
                ["ShurikenButton"] = Tiers, ["dogamBackImage"] = Tiers, ["dogamImage"] = Tiers, ["dogamText"] = Tiers,
                ["shurikenLevelUpUi"] = Tiers, ["same"] = 0, ["dogams"] = Tiers, ["dogamNameText"] = 2,
                ["dogamMonsterBackImage"] = Monsters, ["dogamMonsterImage"] = Monsters, ["dogamMonsterText"] = Monsters,
                ["itemBtn"] = 15, ["itemText"] = 15, ["itemPriceText"] = 15, ["itemBuyText"] = 15, ["itemLevelText"] = 15,
                ["margnetOnOffSp"] = 2, ["autoCreateOnOffSp"] = 2, ["fastGrowOnOffSp"] = 2, ["mimicOnOffSp"] = 2,
                ["bgmSr"] = 2, ["sfxSr"] = 2, ["fingerPos"] = 3, ["rubyPos"] = 12,
                ["stageBtn"] = 32, ["stageLock"] = 32,
                ["giftBtn"] = 9, ["giftBtnOff"] = 9,
                ["artifactUi"] = 9, ["artifactImage"] = 9, ["artifactText"] = 9, ["artifactLevelText"] = 9, ["artifactSprite"] = 9, ["artifactUiText"] = 2,
                ["BtnArr"] = 2, ["BtnArr2"] = 2, ["BtnText"] = 2, ["rubyText"] = 2, ["inappText"] = 9,
            };
            // Prefs.dogams holds the monster pages: one more page than monsters.
            var monsterSizes = new Dictionary<string, int>(sizes) { ["dogams"] = Monsters + 1 };
            // Only Prefs gets 33 dogams. The other scripts that have a dogams field are given the
            // plain table with 24.
            Example.Build.Wire(pf, monsterSizes, "oneDogam", "popupBar", "popupBarUi", "dogams", "shurikenLevelUpUi", "dogamImage", "dogamMonsterImage");
            Example.Build.Wire(im, sizes, "hugwang", "margnetUi", "autoCreateUi", "fastGrowUi", "mimicUi");
            Example.Build.Wire(create, sizes);
            Example.Build.Wire(move, new Dictionary<string, int>(sizes), "oneDogam", "dogams");
            Example.Build.Wire(tutorial, sizes, "tutorialPopup");
            Example.Build.Wire(sound, sizes);
            Example.Build.Wire(quest, sizes, "notice", "shurikenBasicBtnOff", "shurikenIntermediateBtnOff", "shurikenAdvancedBtnOff",
                "monsterBasicBtnOff", "monsterIntermediateBtnOff", "monsterAdvancedBtnOff", "throwBasicBtnOff", "throwIntermediateBtnOff",
                "throwAdvancedBtnOff", "timeBasicBtnOff", "timeIntermediateBtnOff", "timeAdvancedBtnOff");
            // The override is made on a copy, so GiftManager gets 9 rubyPos entries while every
            // other script keeps 12.
            Example.Build.Wire(gift, new Dictionary<string, int>(sizes) { ["rubyPos"] = 9 }, "notice", "giftBtnOff");
            Example.Build.Wire(artifact, sizes, "artifactUi", "artifactUiDogam");
            Example.Build.Wire(button, sizes, "shurikenLevelUpUi", "itemUi", "warUi", "inAppUi", "shurikenDogamUi", "monsterDogamUi",
                "miniGameUi", "selectStageUi", "questUi", "artifactUi", "reviewUi", "giftUi", "settingAndroid", "settingiOS", "settingUi",
                "exitUi", "creditUi", "moreGameUi", "cloudUi", "rubyResultUi", "blackUi");
            Example.Build.Wire(localized, sizes);
            Example.Build.Wire(google, sizes, "cloudNoticePopup");
            Example.Build.Wire(ads, sizes, "BtnArr2");
            Example.Build.Wire(purchaser, sizes, "iosRestoreBtn");
            Example.Build.Wire(admob, sizes);

            // Panels, notices, relic slots and encyclopedia pages are bare objects: a title text on
            // each lets the player's `show` list the ones that are open.
            var bare = typeof(MainButton).GetFields().Where(f => f.FieldType == typeof(GameObject)).Select(f => (GameObject)f.GetValue(button))
                .Concat(new[] { quest.notice, gift.notice, pf.oneDogam, move.oneDogam, artifact.artifactUiDogam }).Concat(artifact.artifactUi).Concat(pf.dogams).Concat(move.dogams);
            // Player.Screen prints only active objects that have a Text, a Button, a filled Image,
            // audio or a tag. With a title that equals its name, an open panel such as warUi
            // prints as warUi: "warUi", and a closed one prints nothing.
            foreach (var go in bare) go.AddComponent<Text>().text = go.name;
            // The quest gauges are filled images.
            foreach (var f in typeof(QuestManager).GetFields().Where(f => f.FieldType == typeof(Image))) ((Image)f.GetValue(quest)).filled = true;
            // So are the production and item cycle gauges.
            foreach (var i in new[] { create.shurikenCooltime, im.margnetBar, im.autoCreateBar, im.mimicBar }) i.filled = true;
            // The popup bar is tinted through its image.
            pf.popupBar.AddComponent<Image>();
            // The monster and the star encyclopedia pages and their name lines sit in their own one-page popups.
            foreach (var go in pf.dogams.Concat(pf.dogamNameText.Select(t => t.gameObject))) go.transform.SetParent(pf.oneDogam.transform);
            // Screen checks activeInHierarchy, so the pages of each script print only while that
            // script's oneDogam popup is active.
            foreach (var go in move.dogams.Concat(move.dogamNameText.Select(t => t.gameObject))) go.transform.SetParent(move.oneDogam.transform);
            // The cloud notice's button and text sit in its popup.
            google.cloudNotice.transform.SetParent(google.cloudNoticePopup.transform);
            // Like the pages above, the cloud notice's button and text show up only while
            // cloudNoticePopup is active.
            google.cloudNoticeText.transform.SetParent(google.cloudNoticePopup.transform);
            // Stage buttons start locked; saved StageN flags unlock them.
            foreach (var b in button.stageBtn) b.interactable = false;

            // This is a single text with the localization key "Shop", created after all managers
            // are wired.
            var title = Example.Build.Text("shopTitle");
            title.gameObject.AddComponent<LocalizedText>().localizedKey = "Shop";
        }

        /// <summary>Tiers 0..23: tagged Shuriken0..Shuriken23, with MainShurikenCtrl and a circle collider.</summary>
        public static GameObject[] StarPrefabs()
        {
            // Each call builds a new set of 24 prefabs. The names and tags are both Shuriken0 to
            // Shuriken23, for example n = "Shuriken5" gives a prefab named and tagged Shuriken5.
            return Example.Build.Many("Shuriken", Tiers, n =>
            {
                var star = Example.Build.Prefab(n, n, StarRadius);
                // The MainShurikenCtrl component is added here, so every main-scene or mini-game
                // star carries it. The boss scene instead builds its own stars with
                // BossShurikenMove.
                star.AddComponent<MainShurikenCtrl>();
                return star;
            });
        }
    }
}
