/*
 * Spinning pickup: any trigger contact plays SoundScript.PickUp and destroys the object.
 */
using UnityEngine;

public class Marker : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
		transform.Rotate( Vector3.up * ( Time.deltaTime * 220 ) );
	}
	
	void OnTriggerEnter( Collider other ) {
		SoundScript.PickUp.Play();
		Destroy( this.gameObject );
	}
	
}
