// Stand-in for Unity's UI package (UnityEngine.UI): components that keep what the scripts set; the
// host's `show` command reads them. No renderer and no event system.
using UnityEngine;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
    public class BaseRaycaster : UIBehaviour { }
}

namespace UnityEngine.UI
{
    public class Graphic : UnityEngine.EventSystems.UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Image : MaskableGraphic
    {
        float fill = 1f;
        public Sprite sprite;
        /// <summary>Set to true for an image that shows a fill amount (a gauge).</summary>
        public bool filled;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Selectable : UnityEngine.EventSystems.UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable { }

    public class ScrollRect : UnityEngine.EventSystems.UIBehaviour
    {
        public RectTransform content;
    }

    public class GraphicRaycaster : UnityEngine.EventSystems.BaseRaycaster { }
}
