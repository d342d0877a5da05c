/*
 * Sets up the chosen level at scene start: only that level's object in Levels stays active, and
 * its kill target and time limit go into the shared Constants.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class levelController : MonoBehaviour {
	public GameObject[] Levels;
	GameObject Starting;
	// Use this for initialization
	void Start () {
		Debug.Log("Level:"+Constants.LevelSelected);
		CreateLevel(Constants.LevelSelected);
		Constants.SelfDead = false;

	}
	
	public void  CreateLevel(int levelNumber)
	{

		// Level numbers start at 1, so level 3 uses Levels[2]; 0 or a number past Levels.Length
		// throws.
		GameObject selectedLevel = Levels[levelNumber - 1];
		for(int i = 0;i < Levels.Length; i++)
			{
			Levels[i].SetActive(false);
			}
		
				// This comes after the loop because the loop switches every entry off, the
				// selected one included.
				selectedLevel.SetActive(true);
			SetTarget (levelNumber);
		setTime (levelNumber);



	}
	public void SetTarget(int targetKills)
	{
		// Levels 1 to 10 map to a kill count, e.g. 3 gives 8; any other number is stored
		// unchanged.
		switch(targetKills)
		{
		case 1:
			targetKills = 5;
			break;
		case 2:
			targetKills =6;
			break;
		case 3:
			targetKills = 8;
			break;
		case 4:
			targetKills = 9;
			break;
		case 5:
			targetKills = 10;
			break;
		case 6:
			targetKills = 12;
			break;
		case 7:
			targetKills = 14;
			break;
		case 8:
			targetKills = 15;
			break;
		case 9 :
			targetKills = 12;
			break;
		case 10:
			targetKills = 18;
			break;
		}
		Constants.targetKills = targetKills;
		Debug.Log ("Target Kills" + Constants.targetKills);
	}



	public void setTime(int timeRemaining)
	{
		// Level 3 gives 71 and levels 8 to 10 give 200; unlisted numbers pass through as they are.
		switch(timeRemaining)
		{
		case 1:
			timeRemaining = 61;
			break;
		case 2:
			timeRemaining =66;
			break;
		case 3:
			timeRemaining = 71;
			break;
		case 4:
			timeRemaining = 80;
			break;
		case 5:
			timeRemaining = 60;
			break;
		case 6:
			timeRemaining = 86;
			break;
		case 7:
			timeRemaining = 91;
			break;
		case 8:
			timeRemaining = 200;
			break;
		case 9 :
			timeRemaining = 200;
			break;
		case 10:
			timeRemaining = 200;
			break;
		}
		Constants.timeRemaining = timeRemaining;
		Debug.Log ("Time Remainin" + Constants.timeRemaining);
	}



	void Update () {
	
	}
}
