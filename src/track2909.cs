using UnityEngine;

public class track2909 : MonoBehaviour {
	
	public Material back_skybox;//Фоновый скайбокс
	
	void Start () {
		// Replaces the skybox for the whole scene as soon as this object starts.
		RenderSettings.skybox = back_skybox;//Установить новый скайбокс
	}
	
	void Update () {
		
	}
}
