/*
 * Keeps one of two weapon objects active: the rifle at start, then whichever Rifle or Sniper last
 * chose.
 */
using UnityEngine;

public class whichGun : MonoBehaviour {

	// Use this for initialization
	public GameObject sniper;
	public GameObject rifle;
	void Start () {
		rifle.SetActive (true);
		sniper.SetActive (false);
	}
	
	public void Rifle () {
		rifle.SetActive (true);
		sniper.SetActive (false);

	}

	public void Sniper()
	{
		sniper.SetActive (true);
		rifle.SetActive (false);
	}
}
