/*
 * Spawns one enemy prefab next to the player in Start, chosen by _type, and copies its inspector
 * settings onto the new EnemyCharacter. Each creator adds 0.5 to the shared
 * EnemyManager.extraDistance first. Enemies created in a row therefore hold back at 6.5, 7, 7.5
 * and so on, until EnemyManager.After resets the value to zero.
 */
using UnityEngine;

public class EnemyCreator : MonoBehaviour {

	public enemyType _type;
	public bool fromRight;
	public float hitPower;
	public float canGoBackFor;
	public float y;
	public float z;
	public float distance;
	public float waitTime;
	public int selectedTexture;
	public int selectedWeapon;
	private GameObject _ob;

	void Start () {
		Vector3 playerPos = GameObject.FindGameObjectWithTag ("Player").transform.position;
		if (StaticVariables.tutoShown != "false") {
			if (fromRight) {
				// Spawns 6 units to the right (3 in tutorial mode) or 6 to the left. y is
				// subtracted on both sides, while z is added on the right and subtracted on the
				// left.
				_ob = Instantiate (EnemyManager._instance._enemisPrefab [(int)_type], playerPos + new Vector3 (6, -y, z), Quaternion.identity);
			} else {
				_ob = Instantiate (EnemyManager._instance._enemisPrefab [(int)_type], playerPos - new Vector3 (6, y, z), Quaternion.identity);
			}
		} else {
			if (fromRight) {
				_ob = Instantiate (EnemyManager._instance._enemisPrefab [(int)_type], playerPos + new Vector3 (3, -y, z), Quaternion.identity);
			} else {
				_ob = Instantiate (EnemyManager._instance._enemisPrefab [(int)_type], playerPos - new Vector3 (6, y, z), Quaternion.identity);
			}
		}
		EnemyCharacter enemy = _ob.GetComponent<EnemyCharacter> ();
		EnemyManager.extraDistance += 0.5f;
		enemy.strength = hitPower;
		enemy.canMoveBackFor = canGoBackFor;
		enemy._type = _type;
		enemy.selectedTextureType = selectedTexture;
		enemy.player = CharacterControl._instance.transform;
		enemy.distance = 6 + EnemyManager.extraDistance;
		enemy.waitTime = waitTime;
		enemy.selectedWeapon = selectedWeapon;
	}
}
