// Stand-in for UnityEngine.UI: Graphic, Image, Text, Selectable, Button, Outline, ScrollRect, InputField and
// ICanvasRaycastFilter, keeping the state the game sets and reads (no renderer draws them).
namespace UnityEngine.UI
{
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        public bool preserveAspect;

        public void SetNativeSize()
        {
            if (sprite != null) ((RectTransform)transform).sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public int fontSize = 14;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
    }

    public class Outline : MonoBehaviour
    {
    }

    public class ScrollRect : MonoBehaviour
    {
        public float verticalNormalizedPosition = 1f;
    }

    public class InputField : Selectable
    {
        public Text textComponent;
        public string text = string.Empty;
    }
}
