using System;
using UnityEngine;

public class TutoEnemyCharacter : MonoBehaviour
{
    public Transform player;


    Animator _self;
    public float healthVal;
    public Vector3 target;

    
    bool gotHit;
    bool dead;
    public float minDistancePlayer;
    public float waitTime;
    public float canMoveBackFor;
    public float strength;

    float currentTime;

    HitReaction _hitReact;



    public float speed;
    bool fromLeft;
    float reachedDistance;
    float y;
    float z;
    float currentMoveBack;
    float waitTimeForEscape;
    enemycharacterState _state;


    bool canHitNow;

    public bool weaponIsThere;
    public MeshFilter weapon;

    public enemyType _type;
    public int selectedTextureType;

    public GameObject mainMesh;
    public GameObject extraMesh;

    public float distance;
    private void OnEnable()
    {
        // Reset on every enable, not only the first.
        currentMoveBack = 0;
    }
    // Start is called before the first frame update
    void Start()
    {

        // weapon must be assigned even when weaponIsThere is false, or this line throws.
        weapon.gameObject.SetActive(weaponIsThere);
        // Start overwrites any health value set in the inspector with 100.
        healthVal = 100;
        _self = GetComponentInChildren<Animator>();

        // Picks which texture types hide extraMesh, for each enemy type; _enemy1 never hides it.
        switch (_type)
        {
            case enemyType._enemy1:
                
                break;
            case enemyType._enemy2:
                if (selectedTextureType == 1 || selectedTextureType == 2)
                {
                    extraMesh.SetActive(false);
                }
                break;
            case enemyType._enemy3:
                if (selectedTextureType == 2)
                {
                    extraMesh.SetActive(false);
                }
                break;
            case enemyType._enemy4:
                if (selectedTextureType == 1)
                {
                    extraMesh.SetActive(false);
                }
                break;
        }

        // The facing side is fixed here and never changes: 90 degrees when the enemy starts left
        // of the player, 270 when it starts right.
        if (transform.position.x < player.transform.position.x)
        {
            transform.eulerAngles = new Vector3(0, 90, 0);
            fromLeft = true;
        }
        else
        {
            transform.eulerAngles = new Vector3(0, 270, 0);
            fromLeft = false;
        }
        if (fromLeft)
        {
            // The first target keeps minDistancePlayer from the player; Update then uses distance
            // instead.
            target = player.position - new Vector3(minDistancePlayer, 0, 0);
        }
        else
        {
            target = player.position + new Vector3(minDistancePlayer, 0, 0);
        }




        y = transform.position.y;
        z = transform.position.z;
        // y and z are locked to the spawn position, so the enemy moves only along x.
        target.y = y;
        target.z = z;
        if (!weaponIsThere)
        {
            // Random.Range with ints excludes the max: kicks 0 to 3 without a weapon, 4 to 6 with
            // one.
            _self.SetInteger("SelectedkickNumber", UnityEngine.Random.Range(0, 4));
        }
        else
        {
            _self.SetInteger("SelectedkickNumber", UnityEngine.Random.Range(4, 7));
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Moves before the target is refreshed, so each frame heads for the previous frame's
        // target.
        MovePlayer();
        // While gotHit is set, the target stays where the hit put it, until After1 resets gotHit.
        if (!gotHit && !dead)
        {
            if (fromLeft)
            {
                target.x = player.transform.position.x - distance;
            }
            else
            {
                target.x = player.transform.position.x + distance;
            }
            target.y = y;
            target.z = z;
        }

    }

    void SetColliders(bool status)
    {

    }

    public void GotHit(kicks _kick, float damage)
    {
        // Only the first hit counts until gotHit is cleared; later hits are ignored, even ones
        // that would kill.
        if (gotHit)
            return;
        gotHit = true;
        currentTime = Time.time;
        healthVal -= damage;

        // Health of exactly 0 counts as dead. Example: 100 health and two hits of 50 kill.
        if (healthVal > 0)
        {
            if (_kick == kicks.LegMiddle3)
            {
                _hitReact = HitReaction.OnStomockHeavy1;

            }
            else if (_kick == kicks.ToCenterPoint)
            {
                _hitReact = HitReaction.OncenterPoint;

            }

            else
            {
                _hitReact = HitReaction.OnHeadHeavy3;
            }

            SetColliders(false);
            // The enum's int value must match the animator's SelectedReactNumber values.
            _self.SetInteger("SelectedReactNumber", (int)_hitReact);
            _self.SetTrigger("React");
            CharacterControl._instance.selectedEnemyHealth = healthVal;
            if (fromLeft)
            {
                target.x = player.transform.position.x - minDistancePlayer;
            }
            else
            {
                target.x = player.transform.position.x + minDistancePlayer;
            }
        }
        else
        {
            SetColliders(false);
            // Invoke calls methods by name, so renaming After2 or AfterDead would silently break
            // these calls.
            Invoke("After2", 0.5f);
            if (_kick == kicks.BackFlipHit || _kick == kicks.FinishMoveHands)
            {
                _self.SetInteger("SelectedDeadNumber", 1);

            }
            else if (_kick == kicks.ToCenterPoint)
            {
                _self.SetInteger("SelectedDeadNumber", 2);
            }
            else
            {
                _self.SetInteger("SelectedDeadNumber", 0);
            }
            _self.SetTrigger("Dead");
            _self.SetBool("Run", false);
            dead = true;
            CharacterControl._instance.selectedEnemyHealth = 0;
            // Needs a CharacterController on the same object, or GetComponent gives null and this
            // line throws.
            GetComponent<CharacterController>().enabled = false;
            // The body stays 4 s after a ToCenterPoint kill and 2 s after any other kill, then is
            // destroyed.
            if (_kick == kicks.ToCenterPoint)
            {
                Invoke("AfterDead", 4f);
            }
            else
            {
                Invoke("AfterDead", 2f);
            }
            if (fromLeft)
            {
                target.x = player.transform.position.x - (minDistancePlayer + 0.8f);
            }
            else
            {
                target.x = player.transform.position.x + (minDistancePlayer + 0.8f);
            }

        }
        target.y = y;
        target.z = z;


    }

    void AfterDead()
    {
        Destroy(gameObject);
    }
    void After2()
    {
    }

    void After1()
    {
        gotHit = false;
    }

    void MovePlayer()
    {
        if (dead)
            return;

        // Using its own height means the distance measures x and z only. Since z is fixed, in
        // practice this is the gap along x.
        target.y = transform.position.y;
        reachedDistance = Vector3.Distance(transform.position, target);



        if (reachedDistance > 0.5f)
        {
            if (fromLeft)
            {
                // Run when the target is ahead of the facing side, BackRun when behind. Switching
                // does not clear the other flag; arriving clears both.
                if (target.x > transform.position.x)
                {
                    if (!_self.GetBool("Run"))
                    {
                        _state = enemycharacterState.run;
                        _self.SetBool("Run", true);
                    }
                }
                else
                {
                    if (!_self.GetBool("BackRun"))
                    {
                        _state = enemycharacterState.run;
                        _self.SetBool("BackRun", true);
                    }
                }

            }
            else
            {
                if (target.x < transform.position.x)
                {
                    if (!_self.GetBool("Run"))
                    {
                        _state = enemycharacterState.run;
                        _self.SetBool("Run", true);
                    }
                }
                else
                {
                    if (!_self.GetBool("BackRun"))
                    {
                        _state = enemycharacterState.run;
                        _self.SetBool("BackRun", true);
                    }
                }

            }
        }
        else
        {

            if (_self.GetBool("Run"))
            {
                _state = enemycharacterState.idle;
                currentTime = Time.time;
                _self.SetBool("Run", false);
            }
            if (_self.GetBool("BackRun"))
            {
                _state = enemycharacterState.idle;
                currentTime = Time.time;
                _self.SetBool("BackRun", false);
            }
        }




        float step = speed * Time.deltaTime;
        // speed is in units per second. MoveTowards stops exactly at the target without
        // overshooting.
        transform.position = Vector3.MoveTowards(transform.position, target, step);
    }

    public void GiveHit()
    {
    }
}
