/*
 * Toggles a scope view; zoomIn uses camera1's enabled state to tell whether the view is currently
 * normal or zoomed.
 */
using UnityEngine;
using UnityEngine.UI;

public class zoom : MonoBehaviour {
	public Camera camera1;
	public GameObject zoomedImage;
	// Use this for initialization
	void Start () {
		zoomedImage.SetActive (false);
		camera1.enabled = true;
		Camera.main.fieldOfView = 50f;


	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void zoomIn()
	{
		if (!camera1.enabled) {
						zoomedImage.SetActive (false);
						camera1.enabled = true;
						Camera.main.fieldOfView = 50f;
						Constants.zoom = false;
						Constants.senstivity = 0.5f;
				} else {

						// Zooming narrows the field of view from 50 to 4 degrees and lowers
						// Constants.senstivity, which smoothRotations uses as its turn speed, from
						// 0.5 to 0.3.
						zoomedImage.SetActive (true);
						Constants.senstivity = 0.3f;
						Debug.Log ("IN ZOOOM");
						camera1.enabled = false;
						Camera.main.fieldOfView = 4f;
						Debug.Log (Camera.main.fieldOfView);
						Constants.zoom = true;
				}
	
						
	}
}
