/*
 * Spins at 220 degrees per second; trigger contact reads CarID when the entering object has
 * CarInfo.
 */
using UnityEngine;

public class MarkerSpeed : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
		transform.Rotate( Vector3.up * ( Time.deltaTime * 220 ) );
	}
	
	void OnTriggerEnter( Collider other ) {
		CarInfo ci = other.gameObject.GetComponent<CarInfo>();
		
		if ( ci != null ) {
			int id = ci.CarID;
		}
	}
	
}
