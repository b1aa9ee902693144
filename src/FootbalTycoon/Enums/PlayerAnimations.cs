/*
 * Player animation states, forty-four members valued 0 to 43 by position; many come as Left and
 * Right pairs on adjacent values, such as JumpLeft 10 and JumpRight 11 or ShootLeft 25 and
 * ShootRight 26, so inserting one member shifts every later value.
 */
namespace FootbalTycoon.Enums
{
    public enum PlayerAnimations
    {
        Idle, //0
        SlowRun,
        FastRun,
        Pass,
        PassBack,
        Tackle,
        Celebration,
        BycicleKick,
        Head,
        Kick,
        JumpLeft,
        JumpRight,
        GoalkeeperTackle,
        GoalkeeperKick,
        SaveCenter,
        SaveRight,
        SaveLeft,
        AngryLeft,
        AngryRight,
        CryStartLeft,
        CryStartRight,
        UpsetLeft,
        UpsetRight,
        UpsetDownLeft,
        UpsetDownRight,
        ShootLeft,
        ShootRight,
        SaveCenterLeft,
        SaveCenterRight,
        JumpLeftSave,
        JumpRightSave,
        CatchLeftSave,
        CatchRightSave,
        Dive,
        DiveLeft,
        LieLeft,
        LieRight,
        LongShot,
        LeftGoalkeeperFly,
        RightGoalkeeperFly,
        BackwardLeftGoalkeeperFly,
        BackwardRightGoalkeeperFly,
        LeftGoalkeeperSave,
        RightGoalkeeperSave
    }
}
