/*
 * Draws the nitro gauge at the bottom-left with immediate-mode GUI, the bar's height following the
 * static charge count nitronumb, in one of two layouts picked by isNewbie.
 */
using UnityEngine;

public class Nitro : MonoBehaviour {
	
	public Texture2D nos0;
	public Texture2D nos1;
	public Texture2D nos2;
	public Texture2D nos3;
	public Texture2D nos4;
	public Texture2D nos5;
	
	public Texture2D nos_empty;
	public Texture2D nos_full;
	public Texture2D nos_bg;
	
	public Texture2D nos_empty_newbie;
	public Texture2D nos_bg_newbie;
	
	
	public static bool isNewbie = true;
	
	public static int nitronumb = 3;
	
	public float[] testrect;
	
	void Start () {
		// The static values outlive the scene, so Start resets them and each load begins with
		// three charges in newbie mode.
		isNewbie = true;
		nitronumb = 3;
	}
	
	void OnGUI () {
		GUI.depth=6;	
		
		
		if(!isNewbie) {	
			GUI.BeginGroup(new Rect(-5, Screen.height - 194, 83, 207));
				GUI.DrawTexture(new Rect(36, 67, 28, 98), nos_bg);//рисуем бэк полоски
				
				if(nitronumb < 10) {
					// A negative height grows the bar upward from y 164: three charges give 29.4
					// pixels, and ten or more cap it at 100.
					GUI.DrawTexture(new Rect(28, 164, 30, -9.8f*nitronumb), nos_full);				
				}
				else {
					GUI.DrawTexture(new Rect(28, 164, 30, -100), nos_full);				
				}
				
				GUI.DrawTexture(new Rect(0, 0, 83, 207), nos_empty);//рисуем ободок
			GUI.EndGroup ();
		}
		else {
			GUI.BeginGroup(new Rect(-5, Screen.height - 194, 83, 207));
				GUI.DrawTexture(new Rect(36, 67, 28, 98), nos_bg_newbie);//рисуем бэк полоски
				
				if(nitronumb < 5) {
					// In the newbie layout each charge adds 20 pixels, so five charges already
					// fill the 100-pixel bar.
					GUI.DrawTexture(new Rect(29,162,34, -20*nitronumb), nos_full);
				}
				else {
					GUI.DrawTexture(new Rect(29,162,34, -100), nos_full);	
				}
				
				
				GUI.DrawTexture(new Rect(0, 0, 83, 207), nos_empty_newbie);//рисуем ободок
			GUI.EndGroup ();
		}
	}
	
	
	void Update () {
		
	}
}
