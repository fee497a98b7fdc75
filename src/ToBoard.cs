using UnityEngine;

public class ToBoard : MonoBehaviour {
	
	
	Ray ray;
	RaycastHit rayInf1 = new RaycastHit ();
	
	
	
	void Start () {
		animation["toDesk"].speed = -1.0f;	
	}
	
	void LateUpdate () {
		ray = Camera.main.ScreenPointToRay (Input.mousePosition);
        if (Physics.Raycast(ray, out rayInf1, 100)) {
			if(rayInf1.collider.name == "Object16" && Input.GetMouseButtonDown(0)) {
				// The sign of the speed stores the direction, so each click on Object16 reverses
				// the clip; the first click plays it forward, and a backward play starts from the end.
				if (animation["toDesk"].speed == -1.0f)
				{
					animation["toDesk"].speed = 1.0f;
					animation.Play("toDesk");
				}
				else
				{
					animation["toDesk"].speed = -1.0f;
					animation["toDesk"].time = animation["toDesk"].length;
					animation.Play("toDesk");
				}				
			}
		}		
	}		
}
