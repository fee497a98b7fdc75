/*
 * Holds a whole-number identifier on the object it sits on, nothing else.
 */
using UnityEngine;

public class CarInfo : MonoBehaviour {
	public int CarID;
}
