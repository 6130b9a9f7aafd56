using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The boss scenes: BossManager and BattlePrefs on the object tagged BattleManager, three
    /// SpawnPools (the 24 throwing stars and the smoke; the damage text; the coin), the coin
    /// counter tagged CoinUi, the camera carrying BattleSoundManager, the monsters on layer Monster
    /// (BossScene: 32 slimes in four rows; BossScene2: the dinosaur), walls on layer Wall just
    /// outside the screen, backgrounds, the black fade image and the popups (hidden).
    /// </summary>
    public static class BossScene
    {
        /// <summary>The visible half width and half height in world units (size 5, 1080x1920).</summary>
        public const float HalfWidth = 5f * 1080 / 1920, HalfHeight = 5f;
        public const int Slimes = 32;
        public const float SlimeRadius = 0.2f, DinoRadius = 1.2f;

        public static void Build(bool dinosaur)
        {
            var camera = Example.Build.Camera();
            Example.Build.Wire(camera.gameObject.AddComponent<BattleSoundManager>());
            Example.Build.Canvas();
            Example.Build.Obj("CoinUi", null, "CoinUi").transform.position = new Vector3(-2.2f, 4.6f, 0f);

            var battle = Example.Build.Obj("BattleManager", null, "BattleManager");
            var bp = battle.AddComponent<BattlePrefs>();
            var bm = battle.AddComponent<BossManager>();
            bm.bp = bp;

            var stars = new List<Transform>();
            for (int k = 0; k < MainScene.Tiers; k++)
            {
                var star = Example.Build.Prefab("Shuriken_" + k, "Shuriken" + k, MainScene.StarRadius);
                star.AddComponent<BossShurikenMove>();
                stars.Add(star.transform);
            }
            bm.shuriken = stars.ConvertAll(t => t.gameObject).ToArray();
            bm.smoke = Example.Build.Prefab("smoke");
            bm.sp = Pool("sp", stars, bm.smoke.transform);
            var damageText = Example.Build.Prefab("DamageText");
            damageText.AddComponent<Text>();
            bm.uiSp = Pool("uiSp", damageText.transform);
            bm.coinSp = Pool("coinSp", Example.Build.Prefab("coin").transform);

            Example.Build.Wire(bm, new Dictionary<string, int> { ["autoAttackOnOffSp"] = 2, ["bgUp"] = 2, ["bgDown"] = 2 },
                "backUi", "victoryUi", "failUi");
            bp.rubyText = bm.rubyText;
            Example.Build.Wire(bp);
            bm.blackBackground.color = new Color(0, 0, 0, 0);
            Example.Build.Text("backUiText", bm.backUi.transform, "메인 화면으로 돌아갈까요?");
            Example.Build.Text("victoryUiText", bm.victoryUi.transform, "승리!");
            Example.Build.Text("failUiText", bm.failUi.transform, "실패...");

            if (dinosaur) bm.monsterList.Add(Monster("dinosaur", new Vector2(0f, 2.5f), DinoRadius));
            else
                for (int i = 0; i < Slimes; i++)
                    bm.monsterList.Add(Monster("slime" + i, new Vector2(-2.1f + 0.6f * (i % 8), 1.2f + 0.7f * (i / 8)), SlimeRadius));

            int wall = LayerMask.NameToLayer("Wall");
            Wall("wallTop", new Vector2(0f, HalfHeight + 0.5f), new Vector2(2 * HalfWidth + 2f, 1f), wall);
            Wall("wallBottom", new Vector2(0f, -HalfHeight - 0.5f), new Vector2(2 * HalfWidth + 2f, 1f), wall);
            Wall("wallLeft", new Vector2(-HalfWidth - 0.5f, 0f), new Vector2(1f, 2 * HalfHeight), wall);
            Wall("wallRight", new Vector2(HalfWidth + 0.5f, 0f), new Vector2(1f, 2 * HalfHeight), wall);
        }

        static SpawnPool Pool(string name, params Transform[] prefabs) => Pool(name, new List<Transform>(prefabs));

        static SpawnPool Pool(string name, List<Transform> prefabs, params Transform[] more)
        {
            var pool = Example.Build.Add<SpawnPool>(name);
            pool.prefabs.AddRange(prefabs);
            pool.prefabs.AddRange(more);
            return pool;
        }

        /// <summary>A monster's body: a circle collider on layer Monster (its own script is not part of the game's code).</summary>
        static Transform Monster(string name, Vector2 position, float radius)
        {
            var monster = Example.Build.Obj(name, null, "Monster");
            monster.layer = LayerMask.NameToLayer("Monster");
            monster.transform.position = position;
            monster.AddComponent<CircleCollider2D>().radius = radius;
            return monster.transform;
        }

        static void Wall(string name, Vector2 position, Vector2 size, int layer)
        {
            var wall = Example.Build.Obj(name);
            wall.layer = layer;
            wall.transform.position = position;
            wall.AddComponent<BoxCollider2D>().size = size;
        }
    }
}
