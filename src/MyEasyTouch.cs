/*
 * Turns EasyTouch swipe gestures into direction changes for the player. OnEnable subscribes
 * OnSwipe to EasyTouch.On_Swipe, and OnDisable removes it. Each swipe stores its vector, and
 * GetCurrentSwipeDirection classifies that vector by its larger axis. OnSwipe then passes the
 * matching DirectMenu value to changDirection. The target is the assigned Me_Player, or the
 * Me_Player on the object tagged Player when none is assigned.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class MyEasyTouch : MonoBehaviour {

	/// <summary>
	/// 滑动的方向
	/// </summary>
	[HideInInspector]
	public SwipeDir swipeDir;
	/// <summary>
	/// 只得到滑动的向量,不包含滑动的角度
	/// </summary>
	Vector2 swipeVector;

	/// <summary>
	/// When this is left unassigned, OnSwipe looks up the Player-tagged object again on every
	/// swipe.
	/// </summary>
	public Me_Player Me_Player ;
	
	void OnEnable(){
		//监听一个滑动事件
		EasyTouch.On_Swipe += OnSwipe;
	}
	// Unsubscribe all events
	void OnDisable(){ 
		EasyTouch.On_Swipe -= OnSwipe;
	}
	void OnDestroy(){
		EasyTouch.On_SwipeEnd -= OnSwipe;
	}

	/// <summary>
	/// Turns the player in the direction of the swipe.
	/// </summary>
	/// <param name="gesture">Gesture.</param>
	public void OnSwipe(Gesture gesture){
		
		swipeVector = gesture.swipeVector;

			// An idle result matches no case, so a swipe with no dominant direction is ignored.
			switch (GetCurrentSwipeDirection()) {
			
			case SwipeDir.left:
				Debug.Log("-----------------------left");
				if(Me_Player!=null){
					Me_Player.changDirection(DirectMenu.DIRECT_LEFT);
				}else
				GameObject.FindGameObjectWithTag("Player").GetComponent<Me_Player>().changDirection(DirectMenu.DIRECT_LEFT);
				break;
			case SwipeDir.right:
				Debug.Log("-----------------------right");
				if(Me_Player!=null){
					Me_Player.changDirection(DirectMenu.DIRECT_RIGHT);
				}else
				GameObject.FindGameObjectWithTag("Player").GetComponent<Me_Player>().changDirection(DirectMenu.DIRECT_RIGHT);
				break;
			case SwipeDir.up:
				Debug.Log("-----------------------up");
				if(Me_Player!=null){
					Me_Player.changDirection(DirectMenu.DIRECT_UP);
				}else
				GameObject.FindGameObjectWithTag("Player").GetComponent<Me_Player>().changDirection(DirectMenu.DIRECT_UP);
				break;
			case SwipeDir.down:
				Debug.Log("-----------------------down");
				if(Me_Player!=null){
					Me_Player.changDirection(DirectMenu.DIRECT_DOWN);
				}else
				GameObject.FindGameObjectWithTag("Player").GetComponent<Me_Player>().changDirection(DirectMenu.DIRECT_DOWN);
				break;
			}
	}
	
	public SwipeDir GetCurrentSwipeDirection(){
		// Horizontal wins only when its magnitude is strictly larger. For example, (5, -3) gives
		// right and (-2, 1) gives left.
		if(Mathf.Abs(swipeVector.x) > Mathf.Abs(swipeVector.y)){
			if (swipeVector.x > 0){
				return SwipeDir.right;
			}else if(swipeVector.x < 0){
				return SwipeDir.left;
			}
		}
		
		// Equal magnitudes, such as (3, 3) or a zero vector, fail both tests and fall through to
		// idle.
		if(Mathf.Abs(swipeVector.x) < Mathf.Abs(swipeVector.y)){
			if(swipeVector.y >0){
				return SwipeDir.up;
			}else if(swipeVector.y < 0){
				return SwipeDir.down;
			}
		}
		
		return SwipeDir.idle;
		
	}
}
