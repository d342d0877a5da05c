using UnityEngine;

public class animationPlay : MonoBehaviour {
	bool dead = false;

	void enemyAlert () {
		if (!dead) {
			Debug.Log ("Enemy alerted");
			GetComponent<Animation> ().Play ("Alert");
		}
	}

	void alertTerrorist () {
		enemyAlert ();
	}

	void enemyGone () {
		if (!dead) {
			Debug.Log ("Enemy idle");
			GetComponent<Animation> ().Play ("Idle");
		}
	}

	/// <summary>
	/// The hit tag tells a head shot (TerroristHead) from a body shot (Terrorist).
	/// </summary>
	void Die (string tag) {
		if (!dead) {
			dead = true;
			string clip = tag.Equals ("TerroristHead") ? "HeadShot" : "Death";
			Debug.Log ("Enemy killed: " + clip);
			GetComponent<Animation> ().Play (clip);
		}
	}
}
