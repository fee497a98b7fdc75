/*
 * After timeToDestruct seconds, stops the particle emitter and sets its animator to autodestruct,
 * or destroys the object when no emitter exists.
 */
using UnityEngine;

public class objDestructor : MonoBehaviour {

	public float timeToDestruct = 0.1f;	
	float curTime;
	
	void Update () {
		curTime += Time.deltaTime;
		if(curTime > timeToDestruct)
		{
			if (particleEmitter)
			{
				particleEmitter.emit = false;
				
				GetComponent<ParticleAnimator>().autodestruct = true;
			}
			else
			{
				Destroy(gameObject);
			}
		}		
	}	
}
