using UnityEngine;

public class SButtonNew : MonoBehaviour {
	public Texture2D texture;
	public bool ButtonPressed;

	// The boost button sits in the bottom-right corner of the screen.
	Rect ButtonRect () {
		return myRect.Rect(-260, -260, 220, 220);
	}

	void Update () {
		ButtonPressed = false;
		foreach (Touch t in Input.touches) {
			// Touch y counts from the bottom of the screen, GUI y from the top.
			if (ButtonRect().Contains(new Vector2(t.position.x, Screen.height - t.position.y))) {
				ButtonPressed = true;
			}
		}
	}

	void OnGUI () {
		GUI.DrawTexture(ButtonRect(), texture);
	}
}
