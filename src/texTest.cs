/*
 * Test scene for two GUIExt.DamageIndicator widgets: the Horizontal and Vertical axes change two
 * damage values clamped to 0..maxDamage, and OnGUI passes each as a 0..1 fraction to its indicator
 * before printing the rounded values.
 */
using UnityEngine;

public class texTest : MonoBehaviour {

	public float maxDamage = 100.0f;
	public Color[] damageColors;
	public Texture2D tex1;
	public Texture2D tex1Frame;
	public Texture2D tex2;
	public Texture2D tex2Frame;
	
	float damage1,damage2;
	GUIExt.DamageIndicator damageTex1;
	GUIExt.DamageIndicator damageTex2;
	
	void Awake () {
		damageTex1 = new GUIExt.DamageIndicator(new Rect(300,300,100,100),new Rect(300,410,70,25),tex1,tex1Frame,damageColors);
		damageTex2 = new GUIExt.DamageIndicator(new Rect(310,330,100,100),new Rect(410,410,70,25),tex2,tex2Frame,damageColors);		
	}
	
	void Update () {
		// Each axis changes its damage by up to 10 per second, so a full sweep from 0 to the
		// default maxDamage of 100 takes ten seconds.
		damage1 += Input.GetAxis("Horizontal") * (10.0f * Time.deltaTime);
		damage2 += Input.GetAxis("Vertical") * (10.0f * Time.deltaTime);	
		
		damage1 = Mathf.Clamp(damage1, 0.0f, maxDamage);
		damage2 = Mathf.Clamp(damage2, 0.0f, maxDamage);
		
	}
	
	void OnGUI() {
		GUI.Label(new Rect(300,200,300,25),"use arrows to change damage");
		damageTex1.Draw();
		damageTex1.t = damage1/maxDamage;
		if(damageTex1.repairClicked)
		{
		}
		
		damageTex2.Draw();
		damageTex2.t = damage2/maxDamage;
		if(damageTex2.repairClicked)
		{
		}
		
		GUI.Label(new Rect(300,500,100,25),"damage1 : "+Mathf.Round(damage1).ToString());
		GUI.Label(new Rect(300,525,100,25),"damage2 : "+Mathf.Round(damage2).ToString());
	}
}
