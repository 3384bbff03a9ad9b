using UnityEngine;

/// <summary>
/// Animation event receivers that act on the player. The "Block" tag stops checks for "Player" from
/// matching.
/// </summary>
public class ForAnimationEvent : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnColliderOff()
	{
		CharacterControl._instance.gameObject.tag = "Block";
	}

	public void OnColliderOn()
	{
		CharacterControl._instance.gameObject.tag = "Player";
		CharacterControl._instance.gameObject.GetComponent<Collider> ().enabled = true;
	}

	public void OnPunch()
	{
		CharacterControl._instance.OnPunch ();
	}
	public void SwipeFalse()
	{
	}
}
