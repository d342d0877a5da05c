/*
 * Runs the gun's shooting. fire, called with the gun object, casts a ray through the screen centre
 * that ignores layer 12 and hides one of fifteen bullet images per shot. On a collider tagged
 * Terrorist or TerroristHead it spawns blood facing the camera and sends alertTerrorist and Die up
 * the hit object's parents. After the last round it switches off the gun camera, calls zoomIn,
 * clears Constants.fireEnabled and refills. Update reuses the ray settings that fire stores to
 * tint the crosshair.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class shoot : MonoBehaviour {

	Ray ray;
	RaycastHit hit;
	public ParticleSystem dust;
	Vector2 screenCenterPoint;
	public GameObject blood;
	Vector3 forward;
	public GUI myGUItext;
	int layerMask;
	public Image[] bullets;
	public Button fireButton;
	public AudioClip fireSound;
	public int guiTime = 2;
	/// <summary>
	/// Index of the next bullet image to hide; a full magazine is 14, so bullets needs entries 0 to
	/// 14.
	/// </summary>
	int bulletsCount=14;
	public GameObject  crossAir;
	bool enabled = true;
	// Use this for initialization
	void Awake () {

	}
	void Start () {
		crossAir = GameObject.Find ("CrossHair");
	}
	 
	

	IEnumerator shootandbolt()
	{


		
		
		
		GetComponent<Animation> ().Play ("Single_Shot");
		bullets [bulletsCount].enabled = false;
		bulletsCount = bulletsCount - 1;
		Debug.Log("bulletsCount" + bulletsCount);
		yield return new WaitForSeconds(0.7f);
	}
	IEnumerator Reload()
	{
		
		GetComponent<Animation>().Play("Reload");
		yield return new 	WaitForSeconds(3);
		
		
		
		// The loop runs up to and including 14, so it re-enables 15 images.
		bulletsCount = 14;
		for(int i=0;i<=bulletsCount;i++)
		{
			bullets[i].enabled = true;
		}
		
	}

	IEnumerator shooter()
	{
		dust.Play ();
		
		StartCoroutine(shootandbolt());
		
		if (Physics.Raycast(ray, out hit, Camera.main.farClipPlane,layerMask)) {




			
			
			yield return new WaitForSeconds(0.1f);
			if(hit.collider.gameObject.tag.Equals("Terrorist") || hit.collider.gameObject.tag.Equals("TerroristHead"))
			{
				Vector3 forward = Camera.main.transform.TransformDirection(Vector3.forward);

				GameObject clone = Instantiate(blood,hit.point,Quaternion.LookRotation(-forward));
				
				
				clone.SetActive(true);
				hit.transform.SendMessageUpwards("alertTerrorist");
				hit.transform.SendMessageUpwards("Die",hit.collider.gameObject.tag);
				Destroy (hit.collider.gameObject.GetComponentInParent<animationPlay>().gameObject, 3);
				
				Debug.Log("hit.collider.gameObject.GetComponentInParent<animationPlay> ().gameObject.transform.FindChild() "+hit.collider.gameObject.GetComponentInParent<animationPlay>().gameObject.name);

				
			}
		}
	
		
	}
	
	// Update is called once per frame
	void Update () {
		ray = Camera.main.ScreenPointToRay(screenCenterPoint);
		// Until fire has run once, layerMask is 0 and screenCenterPoint is the corner (0,0), so
		// this cast hits no layer and the crosshair keeps its colour.
		if(Physics.Raycast(ray, out hit, Camera.main.farClipPlane,layerMask)) {
				
				
			
			if(hit.collider.gameObject.tag.Equals("Terrorist") || hit.collider.gameObject.tag.Equals("TerroristHead"))
			{
				
				// The crosshair is red over a target and black over anything else; if the ray hits
				// nothing, the colour is left unchanged.
				crossAir.GetComponent<Image>().color = new Color32(231, 4, 4, 255);
				
				
			}
			else
			{
				crossAir.GetComponent<Image>().color = new Color32(0, 0, 0, 255);
				
				
			}
			
		}
		Debug.DrawRay(ray.origin, forward, Color.red);	
	}

	public void fire(GameObject gun)
	{
		if (gun.activeSelf) {


						// The mask covers every layer except 12: 1 << 12 is 4096, and ~ inverts
						// it.
						layerMask = 1 << 12;
						layerMask = ~layerMask;
						forward = (Camera.main.transform.TransformDirection (Vector3.forward) * 100);
						// Integer division: a screen 1081 pixels wide gives x = 540.
						screenCenterPoint = new Vector2 (Screen.width / 2, Screen.height / 2);
						ray = Camera.main.ScreenPointToRay (screenCenterPoint);
						Debug.Log (gameObject.name + "      ========  bulletsCount" + bulletsCount);
						// Firing is allowed down to a count of 0, so the fifteenth shot takes the
						// count to -1. A playing Reload animation also blocks shots.
						if (bulletsCount >= 0 && !GetComponent<Animation> ().IsPlaying ("Reload")) {
			
				GetComponent<AudioSource> ().PlayOneShot (fireSound);
				
			
								dust.Play ();
	
								GetComponent<Animation> ().Play ("Single_Shot");
								bullets [bulletsCount].enabled = false;
								bulletsCount = bulletsCount - 1;
				
								if (Physics.Raycast (ray, out hit, Camera.main.farClipPlane, layerMask)) {





					
					
										if (hit.collider.gameObject.tag.Equals ("Terrorist") || hit.collider.gameObject.tag.Equals ("TerroristHead")) {
												Vector3 forward = Camera.main.transform.TransformDirection (Vector3.forward);
							

												GameObject clone = Instantiate (blood, hit.point, Quaternion.LookRotation (-forward));
					
					
												clone.SetActive (true);
						
												hit.transform.SendMessageUpwards ("alertTerrorist");
												hit.transform.SendMessageUpwards ("Die", hit.collider.gameObject.tag);
												// This branch destroys only the child named Plane
												// under the animationPlay object, three seconds
												// later.
												Destroy (hit.collider.gameObject.GetComponentInParent<animationPlay> ().gameObject.transform.FindChild ("Plane").gameObject, 3);
						
												Debug.Log ("hit.collider.gameObject.GetComponentInParent<animationPlay> ().gameObject.transform.FindChild() " + hit.collider.gameObject.GetComponentInParent<animationPlay> ().gameObject.name);

						
										}
								}
				
				
								screenCenterPoint = new Vector2 (Screen.width / 2, Screen.height / 2);
								ray = Camera.main.ScreenPointToRay (screenCenterPoint);
						}
				
				
						// This is reached right after the last shot. The count refills at once,
						// while the Reload check above holds off shots until the animation ends.
						if (bulletsCount < 0) {
			
			
								GameObject.Find ("camera1-Gun").GetComponent<Camera> ().enabled = false;
								GameObject.Find ("Main Camera").GetComponent<zoom> ().zoomIn ();
								Constants.fireEnabled = false;
								GetComponent<Animation> ().Play ("Reload");
			
			
								bulletsCount = 14;
								for (int i = 0; i <= bulletsCount; i++) {
										bullets [i].enabled = true;
								}
				
						}
				}
	}
	
	IEnumerator reload()
	{
		// Re-enables fireButton after the same 3-second wait that Reload uses.
		yield return new WaitForSeconds(3);
		fireButton.enabled = true;
	}


}
