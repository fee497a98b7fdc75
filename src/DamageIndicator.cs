/*
 * Draws a damage icon tinted by t across a colour list, then its frame untinted on top, then a
 * Repair button, and keeps that button's click in repairClicked on each Draw.
 */
using UnityEngine;

namespace GUIExt {
	public class DamageIndicator {
		public float t;
		public bool repairClicked;
		Rect iconRect;
		Rect buttonRect;
		Texture2D tex;
		Texture2D frame;
		Color[] colors;

		public DamageIndicator (Rect icon, Rect button, Texture2D tex, Texture2D frame, Color[] colors) {
			iconRect = icon;
			buttonRect = button;
			this.tex = tex;
			this.frame = frame;
			this.colors = colors;
		}

		// t 0 gives the first colour and t 1 the last, blended between neighbours.
		Color Tint () {
			// With three colours and t 0.75, pos is 1.5, so i is 1 and the tint lies halfway
			// between the second and third colours.
			float pos = Mathf.Clamp01(t) * (colors.Length - 1);
			int i = (int)pos;
			if (i >= colors.Length - 1) return colors[colors.Length - 1];
			return Color.Lerp(colors[i], colors[i + 1], pos - i);
		}

		public void Draw () {
			Color old = GUI.color;
			GUI.color = Tint();
			GUI.DrawTexture(iconRect, tex);
			GUI.color = old;
			GUI.DrawTexture(iconRect, frame);
			repairClicked = GUI.Button(buttonRect, "Repair");
		}
	}
}
