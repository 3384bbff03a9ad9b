/*
 * Holds the two audio sources and the game's clips, reachable through _instance while enabled;
 * ChangeSound loops a clip on the background source.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	public static AudioManager _instance;
	public AudioSource _camAudio;//one-shots
	public AudioSource _bgAudio;//looping music

	public AudioClip MenuBg, SelectionBg, playArea;
	public AudioClip Hit1, kick1, enemyReaction1, enemyReaction2, flipHit;
	public AudioClip enemyDie, enemyWithWeapon, enemyHit1, gotHit;
	public AudioClip levelCompleted, levelFial;

	void OnEnable()
	{
		if (_instance == null) {
			_instance = this;
		}
	}
	void OnDisable()
	{
		if (_instance != null) {
			_instance = null;
		}
	}

	public void ChangeSound(AudioClip clip)
	{
		// Restarts the music from the new clip; one-shots on _camAudio are untouched.
		_bgAudio.clip = clip;
		_bgAudio.loop = true;
		_bgAudio.Play ();
	}
}
