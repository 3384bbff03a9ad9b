/*
 * Declares the hit reactions an enemy can play and seven enemy kinds, _enemy1 through _enemy7.
 */
using UnityEngine;
using UnityEngine.Events;
public enum HitReaction
{
    OnHeadHeavy,OnHeadHeavy1,empty,OnHeadSmall,OnHeadHeavy2,OnStomockHeavy,OnStomockSmall
    ,OnHeadHeavy3,OnStomockSmall1,OnStomockHeavy1,OncenterPoint,OnHeadHeavy4,
}
public enum enemyType
{
    _enemy1,
    _enemy2,
    _enemy3,
    _enemy4,
    _enemy5,
    _enemy6,
    _enemy7,
}
