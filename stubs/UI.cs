// Stand-in for the game engine's UI (UnityEngine.UI): graphics with a colour, images with a
// sprite, texts, buttons and the canvas scaler. Nothing is drawn; the host prints them.
namespace UnityEngine.UI {

public class Graphic : MonoBehaviour {
	public Color color = Color.white;
	public RectTransform rectTransform { get { return (RectTransform)transform; } }
}

public class Image : Graphic {
	public Sprite sprite;
	public void SetNativeSize() {
		if (sprite != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
	}
}

public class Text : Graphic {
	public string text = "";
}

public class Button : MonoBehaviour { }

public class CanvasScaler : MonoBehaviour {
	public Vector2 referenceResolution;
}
}
