using UnityEngine;

public class MenuCharacter : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Onjump()
	{
		// Detaching first makes the MoveTo target world coordinates, and the old parent no longer
		// moves it.
		transform.parent = null;
		iTween.MoveTo(gameObject, iTween.Hash("x",-2.29f, "y", 30,"z", 16.5,"time", 0.5, "easeType", iTween.EaseType.linear));

	}

	void HitParticleOnFlipHit()
	{
		MenuManager._instance.HitParticles();
	}
}
