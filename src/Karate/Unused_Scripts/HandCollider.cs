/*
 * Handles trigger contacts for one limb collider, a hand or a leg, on either the player or an
 * enemy character. Start caches the parent character component for that side, and OnTriggerEnter
 * then branches on multiplayer mode and on side. In single player, a player limb striking an
 * Enemy-tagged object plays sounds, spawns effects, adds score and damages the enemy. An enemy
 * limb striking a Block or the Player spawns effects and then ignores further contacts for 0.8
 * seconds.
 */
using UnityEngine;

public class HandCollider : MonoBehaviour
{
    public bool enemy;
    public bool leg;
    CharacterControl _playerChar;
    public EnemyCharacter _enemyChar;
    bool gotHit;
    /// <summary>
    /// Static, so one flag is shared by every instance; the next player hit that lands consumes it
    /// and clears it.
    /// </summary>
    public static bool specialHit;
    void Start()
    {
        if (!enemy)
        {
            _playerChar = transform.GetComponentInParent<CharacterControl>();
        }
        else
        {
            _enemyChar = transform.GetComponentInParent<EnemyCharacter>();
        }
    }
    private void OnTriggerEnter(Collider _obj)
    {
        if (!StaticVariables.multiPlayerGame)
        {

            if (!enemy)
            {
                // Comparing against the root tag skips colliders on the limb's own character.
                if (_obj.tag != gameObject.transform.root.tag)
                {
                    if (_obj.tag == "Enemy")
                    {
                        Vector3 pos = transform.position;
                        if (!leg)
                        {
                            pos.z = CharacterControl._instance.transform.position.z - 0.5f;
                            AudioManager._instance._camAudio.PlayOneShot(AudioManager._instance.Hit1);
                            AudioManager._instance._camAudio.PlayOneShot(AudioManager._instance.enemyReaction1);
                        }
                        else
                        {
                            // rotation.y here is a quaternion component, not an angle; only its
                            // sign picks the side. For a player at x = 3 with a negative value,
                            // the effect goes to x = 2.
                            if (CharacterControl._instance.transform.rotation.y < 0f)
                            {
                                pos.x = CharacterControl._instance.transform.position.x - 1f;
                            }
                            else
                            {
                                pos.x = CharacterControl._instance.transform.position.x + 1f;
                            }
                            pos.z = CharacterControl._instance.transform.position.z - 0.5f;
                            AudioManager._instance._camAudio.PlayOneShot(AudioManager._instance.kick1);
                            AudioManager._instance._camAudio.PlayOneShot(AudioManager._instance.enemyReaction2);

                        }


                        if (!specialHit)
                        {
                            Instantiate(GameManager._instance._hitParticle1, pos, Quaternion.identity);
                        }
                        else
                        {
                            Instantiate(GameManager._instance._specialHitEffect, pos, Quaternion.identity);
                            specialHit = false;
                        }
                        Instantiate(GameManager._instance.scorePopUpeffect, pos, Quaternion.identity);
                        GameManager._instance.currentHits++;
                        GameManager._instance.IncreaseScore(leg);

                        // Expects the Enemy-tagged collider itself to carry an EnemyCharacter.
                        _obj.GetComponent<EnemyCharacter>().GotHit(_playerChar.selectedKick, _playerChar.damage);
                    }
                }
            }
            else
            {
                // gotHit makes one strike count once even if the trigger is entered repeatedly
                // before After clears it.
                if (gotHit == false)
                {
                    if (_obj.tag != gameObject.transform.root.tag)
                    {


                        // A Block contact only shows a particle; only a Player contact calls
                        // GiveHit.
                        if (_obj.tag == "Block")
                        {
                            gotHit = true;
                            Invoke("After", 0.8f);
                            Instantiate(GameManager._instance._hitParticle1, transform.position, Quaternion.identity);

                        }

                        if (_obj.tag == "Player")
                        {
                            AudioManager._instance._camAudio.PlayOneShot(AudioManager._instance.gotHit);
                            gotHit = true;
                            Invoke("After", 0.8f);
                            Instantiate(GameManager._instance._hitParticle, transform.position, Quaternion.identity);
                            _enemyChar.GiveHit();
                        }
                    }
                }
            }
        }
        else //if in mult player, play custom logic 
        {
            if (_obj.transform != transform.root.transform)
            {
                // Whether the other object's name contains "Player" is passed straight through as
                // the flag.
                if (_obj.name.Contains("Player"))
                {
                    _playerChar.GotHitMultiPlayer(true);
                }
                else
                {
                    _playerChar.GotHitMultiPlayer(false);
                }
            }


        }
    }

    /// <summary>
    /// Reached only through Invoke by its string name, so renaming it silently stops the reset.
    /// </summary>
    void After()
    {
        gotHit = false;
    }
}
