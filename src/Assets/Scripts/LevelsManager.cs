/*
 * Sets up one level in the gameplay scene. Awake enables the player at the saved CurrentPlayer
 * index and calls After. After activates a level root chosen by selectedLevel modulo 5, collects
 * an EnemyCreator from each of its children into ec, and hides enemies by type for players 1 to 7.
 * OnEnable finds the camera anchors and the tutorial object by name. Start registers this
 * component with GameManager, snaps the camera and character to the start point, and shows the
 * tutorial if it has not been shown yet.
 */
using UnityEngine;
using System.Collections.Generic;
public class LevelsManager : MonoBehaviour
{

	/// <summary>
	/// Creates level when neccseary then level starts
	/// </summary>

	public GameObject[] levls;
	public GameObject[] startPos;
	public GameObject[] camPos;
	public GameObject tutoreialObj;
	public int[] nextEnemyCount;
	public int selectedCam;
	public GameObject[] currentplayer;

	/// <summary>
	/// Filled only by After, which appends; calling After again would duplicate the entries.
	/// </summary>
	public List<EnemyCreator> ec = new List<EnemyCreator>();


	int levelIndex = 0;

	void Awake()
	{
		// The index is the saved CurrentPlayer value, or 0 when none is saved, so the array needs
		// an entry for each stored value.
		currentplayer[PlayerPrefs.GetInt("CurrentPlayer")].SetActive(true);
		After();
	}

	void OnEnable()
	{
		// Overwrites the first three camPos slots by scene object name; a missing object leaves
		// null in its slot.
		camPos[0] = GameObject.Find("Cam1Pos");
		camPos[1] = GameObject.Find("Cam1Pos (1)");
		camPos[2] = GameObject.Find("Cam1Pos (2)");
		tutoreialObj = GameObject.Find("TutoRilal");

		Time.timeScale = 1f;
	}

	void Start()
	{
		GameManager._instance._levelManager = this;
		// Parenting the camera and then zeroing its local position and rotation copies the
		// anchor's pose. Clearing the parent afterwards keeps that world pose.
		CameraEffect._instance.transform.parent = camPos[selectedCam].transform;
		CameraEffect._instance.transform.localPosition = Vector3.zero;
		CameraEffect._instance.transform.localRotation = Quaternion.Euler(Vector3.zero);
		// Maps the level to a start point by remainder, so selectedLevel 7 uses startPos[2].
		CharacterControl._instance.transform.position =  startPos[StaticVariables.selectedLevel%5].transform.position;
		CharacterControl._instance.target = startPos[StaticVariables.selectedLevel%5].transform.position;
		CameraEffect._instance.transform.parent = null;

		// tutoShown is a string compared against "false". This block re-activates the root that
		// After already enabled.
		if(StaticVariables.tutoShown == "false")
		{
            levelIndex = StaticVariables.selectedLevel % 5;
            levls[levelIndex].SetActive(true);
		}
		if(StaticVariables.tutoShown == "false")
		{
			tutoreialObj.gameObject.SetActive(true);
		}
	}

	void After()
    {
		// Uses the same modulo-5 mapping that Start applies to startPos.
		levelIndex = StaticVariables.selectedLevel % 5;
        levls[levelIndex].SetActive(true);



        for(int i=0;i<levls[levelIndex].transform.childCount;i++)
        {
            // Each direct child is expected to carry an EnemyCreator; a child without one adds a
            // null entry.
            ec.Add(levls[levelIndex].transform.GetChild(i).GetComponent<EnemyCreator>());
        }

        // Only one of the seven player checks can match, and any other CurrentPlayer value leaves
        // all enemies active.
        if (PlayerPrefs.GetInt("CurrentPlayer") == 1)
        {
            for (int k = 0; k < ec.Count; k++)
            {
                // Player n hides creators of type _enemyn. Each creator of another type hides the
                // last creator instead. For example, with four creators where only the first is
                // _enemy1, creators 0 and 3 end up hidden.
                if (ec[k]._type == enemyType._enemy1)
                {
                    ec[k].gameObject.SetActive(false);
                }
                else
                {
                    ec[ec.Count - 1].gameObject.SetActive(false);
                }
            }
        }
        if (PlayerPrefs.GetInt("CurrentPlayer") == 2)
        {
            for (int k = 0; k < ec.Count; k++)
            {
                if (ec[k]._type == enemyType._enemy2)
                {
                    ec[k].gameObject.SetActive(false);
                }
                else
                {
                    ec[ec.Count - 1].gameObject.SetActive(false);
                }
            }
        }
        if (PlayerPrefs.GetInt("CurrentPlayer") == 3)
        {
            for (int k = 0; k < ec.Count; k++)
            {
                if (ec[k]._type == enemyType._enemy3)
                {
                    ec[k].gameObject.SetActive(false);
                }
                else
                {
                    ec[ec.Count - 1].gameObject.SetActive(false);
                }
            }
        }
        if (PlayerPrefs.GetInt("CurrentPlayer") == 4)
        {
            for (int k = 0; k < ec.Count; k++)
            {
                if (ec[k]._type == enemyType._enemy4)
                {
                    ec[k].gameObject.SetActive(false);
                }
                else
                {
                    ec[ec.Count - 1].gameObject.SetActive(false);
                }
            }
        }
        if (PlayerPrefs.GetInt("CurrentPlayer") == 5)
        {
            for (int k = 0; k < ec.Count; k++)
            {
                if (ec[k]._type == enemyType._enemy5)
                {
                    ec[k].gameObject.SetActive(false);
                }
                else
                {
                    ec[ec.Count - 1].gameObject.SetActive(false);
                }
            }
        }
        if (PlayerPrefs.GetInt("CurrentPlayer") == 6)
        {
            for (int k = 0; k < ec.Count; k++)
            {
                if (ec[k]._type == enemyType._enemy6)
                {
                    ec[k].gameObject.SetActive(false);
                }
                else
                {
                    ec[ec.Count - 1].gameObject.SetActive(false);
                }
            }
        }
        if (PlayerPrefs.GetInt("CurrentPlayer") == 7)
        {
            for (int k = 0; k < ec.Count; k++)
            {
                if (ec[k]._type == enemyType._enemy7)
                {
                    ec[k].gameObject.SetActive(false);
                }
                else
                {
                    ec[ec.Count - 1].gameObject.SetActive(false);
                }
            }
        }
    }
}
