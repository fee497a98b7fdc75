using UnityEngine;

public class FinEnemy : MonoBehaviour {
	bool active;
	// Use this for initialization
	void Start () {
		// Bots are ignored for the first 20 seconds, so they are not removed at the start line.
		Invoke("BoolActive",20f);
	}
	void BoolActive(){
	active=true;
	}
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider other) {
				if(active){
	if((other.collider.gameObject.transform.parent.parent.parent.name==("bot_car"))){
			// Removes the whole bot four seconds after it crosses.
			Destroy(other.collider.gameObject.transform.parent.parent.parent.gameObject,4);
				}
				}
	}
}
