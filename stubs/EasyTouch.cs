// Stand-in for EasyTouch (HedgehogTeam.EasyTouch): the swipe events the game listens to, raised by the host
// for one swipe at a time through EasyTouch.Swipe.
using System;
using UnityEngine;

namespace HedgehogTeam.EasyTouch {
    public class Gesture {
        public EasyTouch.SwipeDirection swipe;
        public Vector2 swipeVector;
        public Vector2 position;
        public Vector2 startPosition;
    }

    public class EasyTouch {
        public enum SwipeDirection { None, Left, Right, Up, Down, UpLeft, UpRight, DownLeft, DownRight, Other }

        public static event Action<Gesture> On_SwipeStart;
        public static event Action<Gesture> On_Swipe;
        public static event Action<Gesture> On_SwipeEnd;

        static readonly SwipeDirection[] directions = {
            SwipeDirection.Up, SwipeDirection.Down, SwipeDirection.Right, SwipeDirection.Left,
            SwipeDirection.UpRight, SwipeDirection.UpLeft, SwipeDirection.DownLeft, SwipeDirection.DownRight
        };
        static readonly Vector2[] axes = {
            new Vector2(0, 1), new Vector2(0, -1), new Vector2(1, 0), new Vector2(-1, 0),
            new Vector2(0.7071f, 0.7071f), new Vector2(-0.7071f, 0.7071f), new Vector2(-0.7071f, -0.7071f), new Vector2(0.7071f, -0.7071f)
        };

        /// <summary>
        /// One swipe from screen point <paramref name="from"/> to <paramref name="to"/>: raises On_SwipeStart,
        /// On_Swipe and On_SwipeEnd with its gesture. As EasyTouch does, the direction is the first of up, down,
        /// right, left and the diagonals within 0.85 (cosine) of the swipe, e.g. (60, 30) is Right.
        /// </summary>
        public static void Swipe(Vector2 from, Vector2 to) {
            Vector2 v = to - from;
            float length = (float)Math.Sqrt(v.x * v.x + v.y * v.y);
            var g = new Gesture { startPosition = from, position = to, swipeVector = v, swipe = SwipeDirection.Other };
            for(int i = 0; i < axes.Length; i++) {
                if(length > 0 && (v.x * axes[i].x + v.y * axes[i].y) / length >= 0.85f) {
                    g.swipe = directions[i];
                    break;
                }
            }
            if(On_SwipeStart != null) {
                On_SwipeStart(g);
            }
            if(On_Swipe != null) {
                On_Swipe(g);
            }
            if(On_SwipeEnd != null) {
                On_SwipeEnd(g);
            }
        }
    }
}
