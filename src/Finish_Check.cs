/*
 * Ends the race once, from Update, when nowfinish is set and, if newFin is on, Check_Pos has
 * reached Check_Out. On finishing it stops the player's HovController and StartGame's timer, and
 * saves the best time for the loaded scene. It also copies the player's place to FinishPos, sets
 * StartGame.finish and requests the "main_menu" content. Five seconds later DelRigidbody removes
 * the wheel object and the player's rigidbody. The private finish flag limits all of this to the
 * first qualifying frame.
 */
using UnityEngine;

public class Finish_Check : MonoBehaviour {

	public StartGame strGame;
	public GameObject Player;
	public GameObject Wheell;
	public int Check_Out;
	public int Check_Pos;
	bool finish;
	public GameObject Finish;
	public bool fin;
	public bool newFin;
	public bool nowfinish;
	string zeroPoint;
	void Start () {
	strGame=GameObject.Find("StartGame").GetComponent<StartGame>();
	// Replaces any Player set in the inspector with the scene object named Player.
	Player=GameObject.Find("Player");
		}
	
	// Update is called once per frame
	void Update () {
	// Finish is shown while Check_Pos is 2 and fin is set; nothing here hides it again.
	if(Check_Pos==2){
			if(fin){
			Finish.SetActive(true);
				}
				}
				
				
		if(newFin==false){
					if((nowfinish)&&(!finish)){
							Player.GetComponent<HovController>().enabled=false;
							strGame.TimeActive=false;

						// Only these three scene names save a best time; in any other scene the
						// race still ends, with nothing stored.
						switch(Application.loadedLevelName)
						{
							case "EightRace":
							// An unset key reads as infinity, so any time beats it and the first
							// finish on a track is saved.
							if (PlayerPrefs.GetFloat("EightRaceFloat", Mathf.Infinity) > strGame.timer)
							{
								// The float key holds the raw timer used for comparison; the
								// string key below holds the display form built from minutes and
								// seconds.
								PlayerPrefs.SetFloat("EightRaceFloat", strGame.timer);


								// Pads seconds to two digits, so 2 minutes and 7.4 seconds is
								// stored as 2:07. The seconds are floored, so 59.6 seconds shows
								// as 59, never 60.
								if (Mathf.FloorToInt(strGame.seconds)<10)
								{
									zeroPoint = "0";
								}
								else { zeroPoint=string.Empty; }
								PlayerPrefs.SetString("EightRaceFloatStr", strGame.minutes + ":" + zeroPoint+ Mathf.FloorToInt(strGame.seconds));

							}
							break;

							case "SecondRace":
							if (PlayerPrefs.GetFloat ("SecondRaceFloat", Mathf.Infinity)>strGame.timer){
								PlayerPrefs.SetFloat("SecondRaceFloat", strGame.timer);
									if (Mathf.FloorToInt(strGame.seconds)<10){
							zeroPoint = "0";
							}
							else { zeroPoint=string.Empty; }
							PlayerPrefs.SetString("SecondRaceFloatStr", strGame.minutes + ":" + zeroPoint+ Mathf.FloorToInt(strGame.seconds)); 
								}
							break;

							case "ThirdRace":
							if (PlayerPrefs.GetFloat ("ThirdRaceFloat", Mathf.Infinity)>strGame.timer){
								PlayerPrefs.SetFloat("ThirdRaceFloat", strGame.timer);
									if (Mathf.FloorToInt(strGame.seconds)<10){
							zeroPoint = "0";
							}
							else { zeroPoint=string.Empty; }
							PlayerPrefs.SetString("ThirdRaceFloatStr", strGame.minutes + ":" + zeroPoint+ Mathf.FloorToInt(strGame.seconds)); 
								}
							break;
						}
							// FinishPos is a copy of PlayerPos at this moment, so later checkpoint
							// counting no longer changes it.
							strGame.FinishPos=strGame.PlayerPos;
							strGame.finish=true;

							Invoke("DelRigidbody",5.0f);
							
							finish=true;
							PlayHavenManager.instance.ContentRequest("main_menu");
				}
				
				}
			else {
				// Same steps as the branch above, but Check_Pos must also equal Check_Out.
				// Crossing the finish early leaves nowfinish set, so the race ends on the frame
				// the last checkpoint is counted.
				if((newFin)&&(nowfinish)&&(Check_Pos==Check_Out)&&(!finish)){
							Player.GetComponent<HovController>().enabled=false;
							strGame.TimeActive=false;

						switch(Application.loadedLevelName)
						{
							case "EightRace":
							if (PlayerPrefs.GetFloat("EightRaceFloat", Mathf.Infinity) > strGame.timer)
							{
								PlayerPrefs.SetFloat("EightRaceFloat", strGame.timer);


								if (Mathf.FloorToInt(strGame.seconds)<10)
								{
									zeroPoint = "0";
								}
								else { zeroPoint=string.Empty; }
								PlayerPrefs.SetString("EightRaceFloatStr", strGame.minutes + ":" + zeroPoint+ Mathf.FloorToInt(strGame.seconds));

							}
							break;

							case "SecondRace":
							if (PlayerPrefs.GetFloat ("SecondRaceFloat", Mathf.Infinity)>strGame.timer){
								PlayerPrefs.SetFloat("SecondRaceFloat", strGame.timer);
									if (Mathf.FloorToInt(strGame.seconds)<10){
							zeroPoint = "0";
							}
							else { zeroPoint=string.Empty; }
							PlayerPrefs.SetString("SecondRaceFloatStr", strGame.minutes + ":" + zeroPoint+ Mathf.FloorToInt(strGame.seconds)); 
								}
							break;

							case "ThirdRace":
							if (PlayerPrefs.GetFloat ("ThirdRaceFloat", Mathf.Infinity)>strGame.timer){
								PlayerPrefs.SetFloat("ThirdRaceFloat", strGame.timer);
									if (Mathf.FloorToInt(strGame.seconds)<10){
							zeroPoint = "0";
							}
							else { zeroPoint=string.Empty; }
							PlayerPrefs.SetString("ThirdRaceFloatStr", strGame.minutes + ":" + zeroPoint+ Mathf.FloorToInt(strGame.seconds)); 
								}
							break;
						}
							strGame.FinishPos=strGame.PlayerPos;
							strGame.finish=true;

							Invoke("DelRigidbody",5.0f);
							
							finish=true;
							PlayHavenManager.instance.ContentRequest("main_menu");
						}
				}
				}
				/// <summary>
				/// Runs 5 s after the finish; Wheell must be assigned in the inspector, unlike
				/// Player.
				/// </summary>
				void DelRigidbody(){
				Destroy(Wheell.gameObject);
				Destroy(Player.rigidbody);
				}

}
