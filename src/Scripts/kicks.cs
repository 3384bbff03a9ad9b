/*
 * Names the kick, hand and finishing moves; members map to ints in declaration order, from empty
 * as 0.
 */
using UnityEngine;
public enum kicks
{
    empty,
    empty1,
    LegMiddle1,
    Up1,
    Up2,
    HandSpecialMiddle,
    HandMiddle,
    LegMiddle2,
    FinishMoveHands,
    LegMiddle3,
    SpecialLegUp,
    SpecialLegMiddle,
    DoorOpen1,
    DoorOpen2,
    FinishMoveUp1,
    FinishMoveUp2,
    ToCenterPoint,
    BackFlipHit,
    LegDown
}
