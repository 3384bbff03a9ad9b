/*
 * Singleton that holds the live enemy list and picks selectedEnemy, the one allowed to attack.
 * EnemyCharacter.Start fills the list and After2 empties it. Start delays After by 1 second in
 * tutorial mode and 3.5 seconds otherwise, giving spawned enemies time to register. SetNext runs
 * on each death and completes the level once the list is empty; SetNextFromEnemy reshuffles the
 * selection during retreats.
 */
using UnityEngine;
using System.Collections.Generic;//for list
using UnityEngine.UI;

public class EnemyManager : MonoBehaviour {

	[HideInInspector]
	public List<EnemyCharacter> _enemies;
	public EnemyCharacter selectedEnemy;//current hitting enemy
	public static EnemyManager _instance;
	public GameObject[] _enemisPrefab;
	public static float extraDistance;
	void OnEnable()
	{
		if (_instance == null) {
			_instance= this;
		}
	}
	void OnDisable()
	{
		if (_instance != null) {
			_instance = null;
		}
	}

	void Start () {
		if(StaticVariables.tutoShown == "false")
		{
			Invoke ("After", 1);

		}
		else
		{ 
			Invoke ("After", 3.5f);

		}
	}
	void After()
	{
		// Resets the spacing counter that EnemyCreator increments, so later spawns start again
		// from 6.5.
		extraDistance = 0;
		if (_enemies.Count == 0) {
			return;
		}
		if(StaticVariables.tutoShown == "false")
		{
			// In tutorial mode the first enemy on the right side is chosen, and the return skips
			// the random pick below.
			foreach (EnemyCharacter enem in _enemies)
			{
				if(enem.fromLeft == false)
				{
					_instance.selectedEnemy = enem;
					CharacterControl._instance.selectedEnemyHealth = enem.healthVal;
					GameManager._instance.currentTargetCount = _enemies.Count;
					print("EnemyCount : " + _enemies.Count);
					return; 
				}

			}
		}
		// Picks a random index from 0 to Count-1 and mirrors that enemy's health to the player
		// HUD.
		int rnd = Random.Range (0, _enemies.Count);
		_instance.selectedEnemy =_enemies [rnd];
		CharacterControl._instance.selectedEnemyHealth = _enemies [rnd].healthVal;
		GameManager._instance.currentTargetCount = _enemies.Count;
	}

	void Update () {
	}

	void SetOneEnemytoHit()
	{
		
	}
	/// <summary>
	/// Selects the first enemy on the left side; does nothing if there is none.
	/// </summary>
	public void SetNextTuto()
	{
		foreach (EnemyCharacter enem in _enemies)
		{
			if(enem.fromLeft == true)
			{
				_instance.selectedEnemy = enem;
				CharacterControl._instance.selectedEnemyHealth = enem.healthVal;
				GameManager._instance.currentTargetCount = _enemies.Count;
				return;
			}

		}
	}
	//---------------------for setting the enemy
	public void SetNext()
	{

		// An empty list means every enemy has died, so the level completes.
		if (_enemies.Count > 0) {
			selectedEnemy = _enemies [Random.Range (0, _enemies.Count)];
		} else {
			GameManager._instance.OnlevelComplete ();
			selectedEnemy = null;
		}
		GameManager._instance.currentTargetCount  =_enemies.Count;
	}
	public void SetNextFromEnemy()
	{
		// Only reshuffles when more than 3 enemies remain, and may pick the same enemy again.
		if (_enemies.Count > 3) {
			selectedEnemy = _enemies [Random.Range (0, _enemies.Count)];
		}
	}

	public void CreateEnemy(enemyType _type,bool fromRight)
	{
		//Instantiate
		Vector3 pos = CharacterControl._instance.transform.position;
		int selectedInt = (int)_type;
		// Spawn distance is 5, 6 or 7 units.
		int dis=Random.Range (5, 8);
		GameObject _ob;
		if (fromRight) {
			_ob = Instantiate (_enemisPrefab [selectedInt], pos + new Vector3 (dis, -0.15f, 0), Quaternion.identity);
		} else {
			_ob = Instantiate (_enemisPrefab [selectedInt], pos - new Vector3 (dis, 0.15f, 0), Quaternion.identity);
		}
		_ob.GetComponent<EnemyCharacter> ().player = CharacterControl._instance.transform;
		// Re-runs the selection a second later, after the new enemy's Start has registered it.
		Invoke ("After", 1);
	}
}
