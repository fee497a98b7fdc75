/*
 * Finish trigger: the player passing sets Finish_Check.nowfinish, and the trigger then shows newss
 * and removes itself.
 */
using UnityEngine;

public class FinActive : MonoBehaviour {
	public GameObject newss;
	public Finish_Check FinChek;
	public GameObject act;
	void OnTriggerEnter(Collider other) {
		// The player going through the finish tells Finish_Check that the race may end.
		if(other.collider.gameObject.transform.parent.parent.parent.name==("Player")){
			FinChek.nowfinish=true;
			}
		// With act assigned, only a bot entering shows newss and removes the trigger; with act
		// unset, either racer does.
		if(act==null){
				if((other.collider.gameObject.transform.parent.parent.parent.name==("Player"))||(other.collider.gameObject.transform.parent.parent.parent.name==("bot_car"))){
			newss.SetActive(true);
				Destroy(gameObject);
				}
				}
				
		if((other.collider.gameObject.transform.parent.parent.parent.name==("bot_car"))){
			newss.SetActive(true);
				Destroy(gameObject);
				}
	}
}
