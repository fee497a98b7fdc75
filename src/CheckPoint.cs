/*
 * Tracks race progress at one checkpoint. The player advances Finish_Check.Check_Pos here, and the
 * checkpoint counts every racer that enters to give the player a place in StartGame.PlayerPos.
 * Racers are recognised by the name of their collider's great-grandparent.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour {
	public Finish_Check finCheck;
	public int PlayerPos;
	public StartGame strGame;
	public bool resetTime;
	bool setNow;
	bool upPoint;
	public int num;
	// Use this for initialization
	void Start () {
		upPoint=false;
		finCheck=GameObject.Find("checks").GetComponent<Finish_Check>();
		strGame=GameObject.Find("StartGame").GetComponent<StartGame>();
		}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider other){

	
		// Only the checkpoint whose num is one past Check_Pos reacts to the player, so checkpoints
		// are taken in num order.
		if(finCheck.Check_Pos==num-1){
		if(finCheck.Check_Pos+1==finCheck.Check_Out&&other.collider.gameObject.transform.parent.parent.parent.name==("Player")){
		finCheck.Check_Pos++;
			strGame.PlayerPos=PlayerPos;
			}
		if(!upPoint) {
			if(!setNow){
			if(other.collider.gameObject.transform.parent.parent.parent.name==("Player")){
			// Set, not added to: at the last checkpoint the block above has already moved it on.
			finCheck.Check_Pos=num;
			strGame.PlayerPos=PlayerPos;
				setNow=true;
					upPoint=true;
						Destroy(gameObject);
						}
					}
				}
			
		if(PlayerPos>=PlayerPrefs.GetInt("ManyEmeny")){
		setNow=false;
			PlayerPos=0;
				}
			}
		// Counting runs after the player branch, so the player is given the count of racers that
		// entered before it. With ManyEmeny 3 the count goes from 2 to 3 and then stays at 3.
		if((other.collider.gameObject.transform.parent.parent.parent.name==("bot_car"))||(other.collider.gameObject.transform.parent.parent.parent.name==("Player"))){
		if(PlayerPos>PlayerPrefs.GetInt("ManyEmeny")-1){
			PlayerPos=PlayerPrefs.GetInt("ManyEmeny");
				}
				
		else {PlayerPos+=1;}
		}

	
			}
			void Reseter(){
	upPoint=false;
				}
}
