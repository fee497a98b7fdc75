using UnityEngine;
using System.Collections;

public class StartGame : MonoBehaviour {
	public static bool str;
	public bool TimeActive;
	public float timer;
	public int minutes;
	public float seconds;
	public int PlayerPos;
	public int FinishPos;
	public bool finish;
	public float nosPos = 100f;
	public bool nosEnd;
	public bool nitroActive;

	// The countdown: three, two and one a second apart, then go, and the race is on.
	IEnumerator Start () {
		str = false;
		SoundScript.three.Play();
		yield return new WaitForSeconds(1f);
		SoundScript.two.Play();
		yield return new WaitForSeconds(1f);
		SoundScript.one.Play();
		yield return new WaitForSeconds(1f);
		SoundScript.go.Play();
		str = true;
		TimeActive = true;
	}

	void Update () {
		if(TimeActive){
			timer += Time.deltaTime;
			minutes = Mathf.FloorToInt(timer / 60f);
			seconds = timer - minutes * 60f;
		}
	}
}
