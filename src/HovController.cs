/*
 * Copies the Vertical input axis into a public field each frame.
 */
using UnityEngine;

public class HovController : MonoBehaviour {
	public float vertical;

	void Update () {
		vertical = Input.GetAxis("Vertical");
	}
}
