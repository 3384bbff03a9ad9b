/*
 * Drives the player fighter: each frame it slides toward target, and each swipe while playing
 * turns it to face left or right, picks a kick, fires the Animator and switches on the leg or hand
 * collider for 0.2 seconds. Damage comes from GameManager's strength and incoming hits are cut by
 * its shield; health at or below 0 marks it dead and reports the level failed. A swipe that
 * matches the direction the tutorial is showing clears that step.
 */
using UnityEngine;

public class CharacterControl : MonoBehaviour {

	public static CharacterControl _instance;
	public Animator _self;
	public playercharacterState _state;

	/// ////////////// Logical ///////
	public Vector3 target;//start point of the level
	private float speed = 5;
	public float selectedEnemyHealth;
	public bool upAlso;// next kick is an up-diagonal swipe

	/// ///////////// Attack Logical /////////
	public kicks selectedKick;
	public float damage;
	public BoxCollider handCollider;
	public BoxCollider legCollider;
	private float health = 100;

	void OnEnable ()
	{
		if (_instance == null) {
			_instance = this;
		}
	}
	void OnDisable ()
	{
		if (_instance != null) {
			_instance = null;
		}
	}

	void Awake () {
		_self = GetComponentInChildren<Animator> ();
	}

	// Update is called once per frame
	void Update () {
		transform.position = Vector3.MoveTowards (transform.position, target, speed * Time.deltaTime);
	}

	public void TakeInputSwipe(swipes s)
	{
		if (_state != playercharacterState.playing) {
			return;
		}
		// upAlso counts for this swipe only: it is read, then cleared before anything else.
		bool up = upAlso;
		upAlso = false;
		if (s == swipes.left || s == swipes.tapLeft) {
			transform.rotation = Quaternion.Euler (new Vector3 (0, -90, 0));
		} else if (s == swipes.right || s == swipes.tapRight) {
			transform.rotation = Quaternion.Euler (new Vector3 (0, 90, 0));
		}

		bool leg = true;
		if (s == swipes.tapLeft || s == swipes.tapRight) {
			selectedKick = kicks.HandMiddle;
			leg = false;
		} else if (s == swipes.up) {
			selectedKick = kicks.Up1;
		} else if (s == swipes.down) {
			selectedKick = kicks.LegDown;
		} else if (up) {
			selectedKick = kicks.SpecialLegUp;
			HandCollider.specialHit = true;
		} else {
			selectedKick = kicks.LegMiddle1;
		}
		// Strength 2 gives 20 + 5 * 2 = 30.
		damage = 20 + 5 * GameManager._instance.currentStrength;
		_self.SetInteger ("SelectedKickNumber", (int)selectedKick);
		_self.SetTrigger ("Kick");
		SetColliders (leg ? legCollider : handCollider);

		TutorialManager tuto = GameManager._instance._tutoManager;
		bool stepShowing = tuto != null && !TutorialManager.tutoDone && tuto.textTuto.text != string.Empty;
		// swipes.down maps to null, so it never clears a tutorial step.
		if (StaticVariables.tutoShown == "false" && stepShowing && TutoDirection (s, up) == tuto._direction) {
			tuto.ClearTextAndImage ();
		}
	}

	direcctionForTuto? TutoDirection(swipes s, bool up)
	{
		switch (s) {
		case swipes.tapRight: return direcctionForTuto.tap;
		case swipes.tapLeft: return direcctionForTuto.tapLeft;
		case swipes.right: return up ? direcctionForTuto.rightUp : direcctionForTuto.right;
		case swipes.left: return up ? direcctionForTuto.leftUp : direcctionForTuto.left;
		case swipes.up: return direcctionForTuto.up;
		default: return null;
		}
	}

	// the punch frame of the animation
	public void OnPunch()
	{
		SetColliders (handCollider);
	}

	void SetColliders(BoxCollider limb)
	{
		limb.enabled = true;
		// The reset turns both limbs off, whichever one was switched on.
		Invoke ("CollidersOff", 0.2f);
	}
	void CollidersOff()
	{
		handCollider.enabled = false;
		legCollider.enabled = false;
	}

	public void GotHit(int strength)
	{
		if (_state != playercharacterState.playing) {
			return;
		}
		health -= strength - GameManager._instance.currentShield;
		// Health starts at 100, so the bar's fill runs down from 1; a hit of 20 against shield 5
		// takes 15, leaving 0.85.
		GameManager._instance._uiManager.playerHealth.fillAmount = health / 100;
		if (health <= 0) {
			_state = playercharacterState.dead;
			_self.SetTrigger ("Dead");
			GameManager._instance.OnLevelFail ();
		}
	}

	public void GotHitMultiPlayer(bool fromServer)
	{
		UIManagerMultiPlayer._instance.SetHealth (fromServer);
	}
}
