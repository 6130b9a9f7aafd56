using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Registers every scene and asset (the engine's scene files are not written: the scenes are
    /// built here in code). Art is blank.
    /// </summary>
    public static class Scenes
    {
        /// <summary>The scene that holds LoadingManager; no script names it.</summary>
        public const string LoaderScene = "SceneLoader";

        public static void RegisterAll()
        {
            Engine.RegisterScene("TitleScene", Title);
            Engine.RegisterScene("LoadingScene", Loading);
            Engine.RegisterScene(LoaderScene, Loader);
            Engine.RegisterScene("BattleScene", () => Build.Camera());
            Engine.RegisterScene("MainScene", MainScene.Build);
            Engine.RegisterScene("MiniGameScene", MiniGameScene.Build);
            Engine.RegisterScene("BossScene", () => BossScene.Build(false));
            Engine.RegisterScene("BossScene2", () => BossScene.Build(true));

            var transition = GameObject.Asset("SMNinjaTransition");
            transition.AddComponent<SMTransition>();
            Resources.Register("Transitions/SMNinjaTransition", transition);
        }

        static void Title()
        {
            Build.Camera();
            Build.Add<TitleScene>("TitleScene").FadeTexture = new Texture2D { name = "FadeTexture" };
        }

        static void Loading()
        {
            Build.Camera();
            Build.Canvas();
            var manager = Build.Add<CLoadingManager>("CLoadingManager");
            manager.shuriken = Build.Obj("shuriken").transform;
            manager.shurikenPopup = Build.Image("shurikenPopup");
            manager.shurikenPopup.color = new Color(1, 1, 1, 0);
            manager.explosion = Build.Obj("explosion", null, null, false);
            manager.loadingText = Build.Many("loadingText", 4, n => Build.Text(n));
            // Texts 0-2 fade in; the warning line (3) is shown from the start.
            foreach (var t in manager.loadingText.Take(3)) t.color = new Color(1, 1, 1, 0);
        }

        static void Loader()
        {
            Build.Camera();
            Build.Add<LoadingManager>("LoadingManager");
        }
    }
}
