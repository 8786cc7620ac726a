/*
 * Turns EasyTouch swipe gestures into one direction change per swipe for the Me_Player component
 * on the scene's player object. Handlers are attached while the component is enabled. A flag is
 * opened at swipe start and closed either by the first direction change or at swipe end. Swipes
 * are ignored unless the game state is Run.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine.EventSystems;
using UnityEngine;

public class touch : MonoBehaviour
{

    /// <summary>
    /// This is found once in Start under "playerGuadian" then "Player"; the scene must contain both
    /// objects, or the lookup fails.
    /// </summary>
    GameObject player;

    /// <summary>
    /// This gate allows only a single changDirection call per swipe. It starts true, is set true on
    /// swipe start, and is cleared after one handled swipe or at swipe end.
    /// </summary>
    bool is_response=true;

    // Use this for initialization
    void Start () {
        //获取当前的角色
        player = GameObject.Find("playerGuadian").transform.Find("Player").gameObject; 
    }

    /// <summary>
    /// The EasyTouch events are static, so pairing this subscription with the removal in OnDisable
    /// stops a disabled or destroyed component from still receiving swipes.
    /// </summary>
    private void OnEnable()
    {
        EasyTouch.On_Swipe += On_Swipe;
        EasyTouch.On_SwipeStart += On_SwipeStart;
        EasyTouch.On_SwipeEnd += On_SwipeEnd;
    }
    private void OnDisable()
    {
        //Unsubscribe the events
        EasyTouch.On_Swipe -= On_Swipe;
        EasyTouch.On_SwipeStart -= On_SwipeStart;
        EasyTouch.On_SwipeEnd -= On_SwipeEnd;
    }
    // swipe event
    void On_Swipe(Gesture gesture)
    {
        //如果没有进入runing状态，不能触发
        if(Singleton<Game>.Instance.state!= GameState.Run)
        {
            // This return comes before the gate is cleared, so a swipe that begins outside Run can
            // still turn the player once the state becomes Run mid-drag.
            return;
        }

        // Absolute distances from where the swipe started decide diagonal cases by the dominant
        // axis. For example, a DownLeft swipe from (100,100) to (40,70) gives 60 against 30, so
        // the player turns left. A tie counts as horizontal.
        float offset_x = System.Math.Abs(gesture.position.x - gesture.startPosition.x);
        float offset_y = System.Math.Abs(gesture.position.y - gesture.startPosition.y);

        if(is_response)
        {
            switch (gesture.swipe)
            {
                case EasyTouch.SwipeDirection.DownLeft:
                    if(offset_x >= offset_y)
                    {
                        player.GetComponent<Me_Player>().changDirection(DirectMenu.DIRECT_LEFT);
                    }else
                    {
                        player.GetComponent<Me_Player>().changDirection(DirectMenu.DIRECT_DOWN);
                    }
                    ;break;
                case EasyTouch.SwipeDirection.UpLeft:
                    if (offset_x >= offset_y)
                    {
                        player.GetComponent<Me_Player>().changDirection(DirectMenu.DIRECT_LEFT);
                    }
                    else
                    {
                        player.GetComponent<Me_Player>().changDirection(DirectMenu.DIRECT_UP);
                    }
                    ;break;
                case EasyTouch.SwipeDirection.DownRight:
                    if (offset_x >= offset_y)
                    {
                        player.GetComponent<Me_Player>().changDirection(DirectMenu.DIRECT_RIGHT);
                    }
                    else
                    {
                        player.GetComponent<Me_Player>().changDirection(DirectMenu.DIRECT_DOWN);
                    }
                    ; break;
                case EasyTouch.SwipeDirection.UpRight:
                    if (offset_x >= offset_y)
                    {
                        player.GetComponent<Me_Player>().changDirection(DirectMenu.DIRECT_RIGHT);
                    }
                    else
                    {
                        player.GetComponent<Me_Player>().changDirection(DirectMenu.DIRECT_UP);
                    }
                    break;
                case EasyTouch.SwipeDirection.Left:
                    player.GetComponent<Me_Player>().changDirection(DirectMenu.DIRECT_LEFT);
                    break;
                case EasyTouch.SwipeDirection.Right:
                    player.GetComponent<Me_Player>().changDirection(DirectMenu.DIRECT_RIGHT);
                    break;
                case EasyTouch.SwipeDirection.Up:
                    player.GetComponent<Me_Player>().changDirection(DirectMenu.DIRECT_UP);
                    break;
                case EasyTouch.SwipeDirection.Down:
                    player.GetComponent<Me_Player>().changDirection(DirectMenu.DIRECT_DOWN);
                    break;
                // Other directions change nothing, yet they still fall through to clear the gate
                // and use up the swipe.
                default:
                    break;
            }
            // Once cleared, later On_Swipe events from the same drag are ignored until the next
            // swipe start.
            is_response = false;
        }

    }

    // event swipe start
    void On_SwipeStart(Gesture gesture)
    {
        is_response = true;
    }

    // event swipe end
    void On_SwipeEnd(Gesture gesture)
    {
        is_response = false;
    } 
}
