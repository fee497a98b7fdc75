/*
 * The R key toggles an overlay that shows a render texture mirrored horizontally by a negative
 * width, with a frame texture drawn over it.
 */
using UnityEngine;

public class ZadCamera : MonoBehaviour {

	public Texture2D texture;
	
	public RenderTexture renderTexture;
	
	public bool isZerkalo = true;
	
	void Start () {
		
	}
	
	void LateUpdate () {		
		if(Input.GetKeyDown(KeyCode.R))
			isZerkalo = !isZerkalo;
	}
	
	void OnGUI () {		
		if(isZerkalo) {
			GUI.DrawTexture(new Rect((Screen.width-240)/2 + 300, 15, -300, 95), renderTexture, ScaleMode.StretchToFill, false);
			GUI.DrawTexture(new Rect((Screen.width-300)/2, -20, 365, 145), texture);
		}
	}	
}
