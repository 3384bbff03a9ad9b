/*
 * State enums for enemies and the player; player values are explicit.
 */
using UnityEngine;
public enum enemycharacterState
{
    idle,
    run,
    hitting,
    readytoHitPlayer,
    movingBack,
}
public enum playercharacterState
{
    playing=0,
    dead=1,
    waiting=2,
}
