/*
 * Drives one enemy fighter. Start turns it toward the player, registers it with EnemyManager and
 * picks animator variants. Each frame it walks toward `target`: the enemy the manager has selected
 * closes in and attacks, and the rest hold back at `distance`. GotHit lowers health and plays a
 * reaction or death animation. On death, After2 hands the selection on and AfterDead fades and
 * destroys the body. `target` is shared state: Update, GotHit and StartAttack rewrite it, and
 * MovePlayer moves along it every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class EnemyCharacter : MonoBehaviour {

	//Stats enemy Script
	public Transform player;
	/// <summary>
	/// Animator found on a child in Start; every animation parameter below goes through it.
	/// </summary>
	private Animator _self;
	public float healthVal;

	/// ////////////// Logical ///////
	public float speed;
	public bool fromLeft;
	/// <summary>
	/// Distance from the current position to `target`, recomputed in MovePlayer; above 0.5 the
	/// enemy counts as still running.
	/// </summary>
	private float reachedDistance;
	public Vector3 target;//tgt pos
	/// <summary>
	/// Spawn y and z captured in Start; `target` is re-pinned to them after each rewrite, so
	/// movement stays along x.
	/// </summary>
	private float y;
	private float z;

	/// ///////////// Attack Logical /////////
	public float minDistancePlayer; //dist bet player and enemy
	public float waitTime; // time after attack for next attakc
	/// <summary>
	/// Timestamp set on each state change; StartAttack compares it with waitTime to end the hitting
	/// state.
	/// </summary>
	private float currentTime;
	/// <summary>
	/// Number of retreats taken in StartAttack. Once it reaches canMoveBackFor, the enemy stops
	/// retreating and always takes the attack branch.
	/// </summary>
	private float currentMoveBack;
	public float canMoveBackFor; // times he can move back for attack
	public BoxCollider handcollider1;
	public BoxCollider handCollider2;
	/// <summary>
	/// Makes GotHit ignore further hits while set; only After1 clears it.
	/// </summary>
	private bool gotHit;// hit or not
	private HitReaction _hitReact;

	public float strength;//hit streangth;
	private bool dead;
	/// <summary>
	/// Time of the last retreat; the selected enemy stays idle at least 3 seconds after it before
	/// switching to readytoHitPlayer.
	/// </summary>
	private float waitTimeForEscape;
	///  //////// states of Enemy /////////
	private enemycharacterState _state;
	/// <summary>
	/// Set by a retreat so that the next StartAttack attacks even when health is 50 or lower.
	/// </summary>
	private bool canHitNow;
	public bool weaponIsThere;
	public MeshFilter weapon;
	public enemyType _type;
	public int selectedTextureType;
	public GameObject mainMesh;
	public GameObject extraMesh;
	public float distance;

	public int selectedWeapon;
	private Material mat;


	void OnEnable ()
	{
		// Reset on every enable, so a re-enabled enemy gets its full retreat allowance again.
		currentMoveBack = 0;
	}

	// Use this for initialization
	void Start () {
		// Start runs after EnemyCreator has set `distance`, so in this mode 4 replaces the
		// creator's value.
		if(StaticVariables.tutoShown == "false")
		{
			distance = 4;
		}
		weapon.gameObject.SetActive (weaponIsThere);
		if (weaponIsThere) {
			// Integer Random.Range excludes the upper bound, so the weapon is 0 to 4 and replaces
			// the creator's value.
			selectedWeapon = Random.Range (0, 5);
		}
		healthVal = 100;
		_self = GetComponentInChildren<Animator> ();
		mat = mainMesh.GetComponent<Renderer> ().material;

		// Faces the player: an enemy left of the player turns to 90 degrees and is marked
		// fromLeft.
		if (transform.position.x < player.transform.position.x) {
			transform.eulerAngles = new Vector3 (0, 90, 0);
			fromLeft = true;
		} else {
			transform.eulerAngles = new Vector3 (0, 270, 0);
			fromLeft = false;
		}
		// The first target stops minDistancePlayer short of the player on the enemy's own side;
		// with the player at x=0, minDistancePlayer 1.5 and the enemy on the left, target x is
		// -1.5.
		if (fromLeft) {
			target = player.position - new Vector3 (minDistancePlayer, 0, 0);
		} else {
			target = player.position + new Vector3 (minDistancePlayer, 0, 0);
		}

		y = transform.position.y;
		z = transform.position.z;
		target.y = y;
		target.z = z;
		// EnemyManager.After picks selectedEnemy from this list, so an enemy that registers after
		// that Invoke fires is not considered until the next selection.
		EnemyManager._instance._enemies.Add (this);

		if (!weaponIsThere) {
			// Unarmed enemies get kick variants 0 to 3 and armed ones 4 to 6, because the upper
			// bound is exclusive.
			_self.SetInteger ("SelectedkickNumber", Random.Range (0, 4));
		} else {
			_self.SetInteger ("SelectedkickNumber", Random.Range (4, 7));
		}
	}
	
	// Update is called once per frame
	void Update () {
		MovePlayer ();
		// Enemies that are not selected follow the player's x at `distance`, waiting their turn.
		if (EnemyManager._instance.selectedEnemy != this) {
			if (!gotHit && !dead) {
				if (fromLeft) {
					target.x = player.transform.position.x - distance;
				} else {
					target.x = player.transform.position.x + distance;
				}
				target.y = y;
				target.z = z;
			}

		} else {
			if (!gotHit && !dead) {
				// The selected enemy attacks within 2 units; farther away, and only in
				// readytoHitPlayer, it walks in to minDistancePlayer.
				float dist = Vector3.Distance (player.transform.position, transform.position);
				if (dist < 2) {
					if (healthVal > 0) {
						StartAttack ();
					}
				} else if (_state == enemycharacterState.readytoHitPlayer) {
					if (fromLeft) {
						target.x = player.transform.position.x - minDistancePlayer;
					} else {
						target.x = player.transform.position.x + minDistancePlayer;
					}
					target.y = y;
					target.z = z;
				}
				// After idling 3 seconds past the last retreat, the enemy switches to
				// readytoHitPlayer, which on later frames pulls it back in.
				if (_state == enemycharacterState.idle) {
					if (waitTimeForEscape + 3 < Time.time) {
						_state = enemycharacterState.readytoHitPlayer;
						currentTime = Time.time;
					}
				}
			}
		}
	}

	void SetColliders(bool status)
	{
		handcollider1.enabled = status;
		handCollider2.enabled = status;
	}
	/// <summary>
	/// Applies damage unless gotHit is set. While health stays above zero, it picks a reaction
	/// animation from the kick: LegMiddle3 plays stomach, ToCenterPoint plays center, and anything
	/// else plays head. At zero or below it plays the death sequence.
	/// </summary>
	public void GotHit(kicks _kick,float damage)
	{
		if (gotHit)
		{
			return;
		}

		currentTime = Time.time;
		healthVal -= damage;

		if (healthVal > 0) {
			if (_kick == kicks.LegMiddle3) {
				_hitReact = HitReaction.OnStomockHeavy1;
			} else if (_kick == kicks.ToCenterPoint) {
				_hitReact = HitReaction.OncenterPoint;
			} else {
				_hitReact = HitReaction.OnHeadHeavy3;
			}
			// Hand colliders go off so an interrupted swing cannot land.
			SetColliders (false);
			_self.SetInteger ("SelectedReactNumber", (int)_hitReact);
			_self.SetTrigger ("React");

			// Mirrors this enemy's health to CharacterControl.selectedEnemyHealth.
			CharacterControl._instance.selectedEnemyHealth = healthVal;

			if (fromLeft) {
				target.x = player.transform.position.x - minDistancePlayer;
			} else {
				target.x = player.transform.position.x + minDistancePlayer;
			}
		}
		else {
			SetColliders (false);
			// Half a second later After2 drops this enemy from the list and selects the next one,
			// while the death animation plays.
			Invoke ("After2", .5f);
			AudioManager._instance._camAudio.PlayOneShot (AudioManager._instance.enemyDie);

			if (_kick == kicks.BackFlipHit || _kick == kicks.FinishMoveHands) {
				_self.SetInteger ("SelectedDeadNumber", 1);
			} else if (_kick == kicks.ToCenterPoint) {
				_self.SetInteger ("SelectedDeadNumber", 2);
			} else {
				_self.SetInteger ("SelectedDeadNumber", 0);
			}
			_self.SetTrigger ("Dead");
			_self.SetBool ("Run", false);
			dead = true;


			CharacterControl._instance.selectedEnemyHealth = 0;
			// The CharacterController doubles as the body's collider, so turning it off stops the
			// body from blocking.
			GetComponent<CharacterController> ().enabled = false;
			// The fade starts 4 seconds after death for a ToCenterPoint finish and 2 seconds after
			// for any other.
			if (_kick == kicks.ToCenterPoint) {
				Invoke ("AfterDead", 4);
			} else {
				Invoke ("AfterDead", 2);
			}
			if (fromLeft) {
				target.x = player.transform.position.x - (minDistancePlayer + 0.8f);
			} else {
				target.x = player.transform.position.x + (minDistancePlayer + 0.8f);
			}

		}
		target.y = y;
		target.z = z;
	}
	public void AfterDead()
	{
		// Alpha changes only show with a transparent shader, so the shader is swapped before
		// changeAlpha runs.
		mat.shader = Shader.Find ("Transparent/Diffuse");
		StartCoroutine ("changeAlpha");
	}
	/// <summary>
	/// Each step lowers alpha by deltaTime*2 and then waits 0.2 seconds, so fade length depends on
	/// frame rate. At 60 fps each step removes about 0.033, which takes about 30 steps, or roughly
	/// 6 seconds.
	/// </summary>
	IEnumerator changeAlpha()
	{
		float val = 1;
		while (val > 0) {
			mat.color = new Color (0.5f, 0.5f, 0.5f, val);
			val -= Time.deltaTime * 2;
			yield return new WaitForSeconds (0.2f);
		}
		// Destroy takes effect at the end of the frame, so the counter increment and save below
		// still run.
		Destroy (gameObject);
		StaticVariables.currentFatEnemyDead++;
		PlayerPrefs.SetInt (playerprefsStrings.FatEnemyDeadCount.ToString(), StaticVariables.currentFatEnemyDead);
	}
	public void After2()
	{
		EnemyManager._instance._enemies.Remove (this);
		EnemyManager._instance.SetNext ();
	}
	void After1()
	{
		// Clears gotHit, so GotHit accepts hits again.
		gotHit = false;
	}
	/// <summary>
	/// Places the enemy Dis units from the player on its own side and sets dead, which stops
	/// MovePlayer and Update's target changes.
	/// </summary>
	public void MoveBack(float Dis)
	{
		if (fromLeft) {
			transform.position = player.transform.position - new Vector3 (Dis, 0, 0);
		} else {
			transform.position = player.transform.position + new Vector3 (Dis, 0, 0);
		}
		dead = true;
	}

	/// <summary>
	/// Plays Run when the target lies toward the player's side, BackRun when it lies behind, and
	/// clears both and goes idle within 0.5 units. It then steps toward the target at `speed`.
	/// </summary>
	void MovePlayer()
	{
		if (dead) {
			return;
		}

		// Copying the current y into target makes the distance check ignore height.
		target.y = transform.position.y;
		reachedDistance = Vector3.Distance (transform.position, target);
		if (reachedDistance > 0.5) {
			if (fromLeft) {
				if (target.x > transform.position.x) {
					if (!(_self.GetBool ("Run"))) {
						_state = enemycharacterState.run;
						_self.SetBool ("Run", true);
					}
				}else {
					if (!(_self.GetBool ("BackRun"))) {
						_state = enemycharacterState.run;
						_self.SetBool ("BackRun", true);
					}
				}
			}
			else 
			{
				if (target.x < transform.position.x) {
					if (!(_self.GetBool ("Run"))) {
						_state = enemycharacterState.run;
						_self.SetBool ("Run", true);
					}
				}else {
					if (!(_self.GetBool ("BackRun"))) {
						_state = enemycharacterState.run;
						_self.SetBool ("BackRun", true);
					}
				}
			}
		} else {
			// These two checks are independent, so both flags are cleared if both were set.
			if (_self.GetBool ("Run")) {
				_state = enemycharacterState.idle;
				currentTime = Time.time;
				_self.SetBool ("Run", false);
			} if (_self.GetBool ("BackRun")) {
				_state = enemycharacterState.idle;
				currentTime = Time.time;
				_self.SetBool ("BackRun", false);
			}
		}
		float step = speed * Time.deltaTime;
		transform.position = Vector3.MoveTowards (transform.position, target, step);
	}


	/// <summary>
	/// Called each frame while the selected enemy is within 2 units. It attacks when health is
	/// above 50, the retreat allowance is used up, or canHitNow is set. Otherwise it retreats to
	/// `distance`.
	/// </summary>
	void StartAttack()
	{
		// No new attacks once the level has failed.
		if (GameManager._instance._state == gameState.levelFailed) {
			return;
		}
		if (healthVal > 50 || currentMoveBack >= canMoveBackFor || canHitNow) {
			// A swing only starts from idle or readytoHitPlayer, never mid-swing or mid-run.
			if (_state != enemycharacterState.hitting && _state != enemycharacterState.run && healthVal>0 ) {
				// The Hit trigger is skipped if the player is dead or in tutorial mode, but the
				// hand colliders are still enabled.
				if (CharacterControl._instance._state != playercharacterState.dead && StaticVariables.tutoShown != "false") {
					_self.SetTrigger ("Hit");
				} 
				SetColliders (true);

				if (fromLeft) {
					target = player.position - new Vector3 (minDistancePlayer, 0, 0);
				} else {
					target = player.position + new Vector3 (minDistancePlayer, 0, 0);
				}
				_state = enemycharacterState.hitting;
				currentTime = Time.time;
			}
			// Ends the swing after waitTime; with waitTime 1.5 and a swing at t=10, the first call
			// after 11.5 returns to idle and clears canHitNow.
			if (currentTime + waitTime < Time.time) {
				if (_state == enemycharacterState.hitting) {
					canHitNow = false;
					currentTime = Time.time;
					_state = enemycharacterState.idle;
				}
			}
		}
		else
		{
			if (currentMoveBack < canMoveBackFor) {
				waitTimeForEscape = Time.time;
				currentTime = Time.time;
				if (fromLeft) {
					// Comparing target.x stops a retreat already under way from being counted
					// again.
					if (target.x != player.transform.position.x - distance) {
						currentMoveBack += 1;
						canHitNow = true;
						// May pass the selection to another enemy; EnemyManager only does so when
						// more than 3 enemies remain.
						EnemyManager._instance.SetNextFromEnemy ();

						currentTime = Time.time;
						target.x = player.transform.position.x - distance;
					}
				} else {
					if (target.x != player.transform.position.x + distance) {
						currentMoveBack += 1;
						canHitNow = true;
						EnemyManager._instance.SetNextFromEnemy ();
						currentTime = Time.time;
						target.x = player.transform.position.x + distance;
					}
				}
			}
		}
	}

	public void GiveHit()
	{
		if (weaponIsThere) {
			AudioManager._instance._camAudio.PlayOneShot (AudioManager._instance.enemyWithWeapon);
		} else {
			AudioManager._instance._camAudio.PlayOneShot (AudioManager._instance.enemyHit1);
		}
		// Damages the player by `strength` truncated to an int; the sound depends on whether the
		// enemy is armed.
		CharacterControl._instance.GotHit ((int)strength);
	}
}
