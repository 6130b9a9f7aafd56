using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The 30-second merge mini game: MiniGameManager with the 24 star prefabs, its popups (start
    /// shown, result and back hidden), the create button (off until the game starts) and texts;
    /// MiniGameSoundManager; a canvas with a GraphicRaycaster; the camera.
    /// </summary>
    public static class MiniGameScene
    {
        public static void Build()
        {
            Example.Build.Camera();
            Example.Build.Canvas();

            var sound = Example.Build.Add<MiniGameSoundManager>("MiniGameSoundManager");
            Example.Build.Wire(sound);

            var manager = Example.Build.Add<MiniGameManager>("MiniGameManager");
            manager.obj = MainScene.StarPrefabs();
            manager.particleObj = Example.Build.Prefab("particleObj");
            // New stars appear at the bottom centre and fly out over the field.
            manager.createPos = Example.Build.Obj("createPos").transform;
            manager.createPos.position = new Vector3(0f, -4f, 0f);
            Example.Build.Wire(manager, new Dictionary<string, int>(), "backUi", "resultPopup");
            manager.createButton.interactable = false;
            manager.resultText.transform.SetParent(manager.resultPopup.transform);
            manager.resultRubyText.transform.SetParent(manager.resultPopup.transform);
            Example.Build.Text("startPopupText", manager.startPopup.transform, "미니 게임: 30초 동안 같은 표창을 합치세요");
            Example.Build.Text("backUiText", manager.backUi.transform, "메인 화면으로 돌아갈까요?");
        }
    }
}
