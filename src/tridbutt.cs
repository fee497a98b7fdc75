/*
 * Prints 111 to the console whenever this object's collider is clicked.
 */
using UnityEngine;

public class tridbutt : MonoBehaviour {

	
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	void OnMouseDown() {
		print("111");
	}
}
