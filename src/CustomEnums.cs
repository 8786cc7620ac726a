using UnityEngine;

//此处可以用来定义游戏中所需要用到的各种枚举类型
//以便引用枚举时，能统一到这里进行处理


/// <summary>
/// 游戏运行状态
/// </summary>
public enum GameState
{
    /// <summary>
    /// Swipe steering in touch only acts on Run; every other value here ignores swipes.
    /// </summary>
    Init,
    Meun,
    Run,
    Wait,
    End,
    Pause,
    Null,
}

/// <summary>
/// 角色状态
/// </summary>
public enum RoleState
{
    WAITING,
    END,
}

/// <summary>
/// 滑动时转向类型
/// </summary>
public enum SwipeDir
{
    idle,
    left,
    right,
    up,
    down,
}

/// <summary>
/// 6种怪物类型，0号是默认怪，1-5表示角色种族怪
/// </summary>
public enum MonsterType
{
    /// <summary>
    /// Monster0 is the default monster; Monster1 to Monster5 are the role-race monsters.
    /// </summary>
    Monster0,
    Monster1,
    Monster2,
    Monster3,
    Monster4,
    Monster5,
}

/// <summary>
/// 广告类型
/// </summary>
public enum AdsType
{
    /// <summary>
    /// Explicit values, so the numbers stay the same if members are reordered.
    /// </summary>
    Null = 0,
    SignIn = 1,
    Award = 2,
    Revive = 3,
    Trial = 4

}

/// <summary>
/// 轨道类型
/// </summary>
public enum TrackType
{
    TRACK_LEFT,
    TRACK_RIGHT,
    TRACK_UP,
    TRACK_DOWN,
    TRACK_DEFULT,
}
public enum ChangeSpeedMenu
{
    REDUCE_SPEED,
    ADD_SPEED,
    NORMAL_SPEED,
}

/// <summary>
/// Order is left, right, up, down; touch passes these to changDirection for the four steering
/// directions.
/// </summary>
public enum DirectMenu
{
    DIRECT_LEFT,
    DIRECT_RIGHT,
    DIRECT_UP,
    DIRECT_DOWN,
}

/// <summary>
/// 池子重用接口
/// </summary>
public interface IReusable  
{
    void OnSpawn();
    void OnUnspawn();
}
