// Stand-in for the Android bridge (AndroidJavaClass, AndroidJavaObject) and the app's Java side behind
// "currentActivity": ads, billing, redeem codes, share, store page, version, time and the quit dialog. It answers
// as the Java side does, with a message to the object "Game" on the next frame. Billing answers unpaid and the
// redeem-code server always refuses. A video is always ready, unless the environment variable NOVIDEO is set.
using System;
using System.Collections;

namespace UnityEngine {
    public class AndroidJavaClass {
        public AndroidJavaClass(string className) { }

        /// <summary>The only static the game reads is the activity.</summary>
        public FieldType GetStatic<FieldType>(string fieldName) { return (FieldType)(object)new AndroidJavaObject(); }
    }

    public class AndroidJavaObject {
        /// <summary>Calls a method of the activity; calls without an answer are written to the log.</summary>
        public void Call(string methodName, params object[] args) {
            string arg = args.Length > 0 ? args[0].ToString() : null;
            switch(methodName) {
                case "HasAwardAds":
                    if(Environment.GetEnvironmentVariable("NOVIDEO") == null) {
                        Answer("HasVideo", arg);
                    }
                    break;
                case "ShowVideo": Answer("VideoBack", arg); break;
                case "IsCanPay": Answer("PayClose", null); break;
                case "DoPay": Answer("PayError", null); break;
                case "GetRedeemCode": Answer("GetRedeemCodeErr", "兑换码无效"); break;
                case "IsShowComment": Answer("ShowComment", null); break;
                case "GotoMarket": Answer("CommentBack", null); break;
                case "SwitchShare": Answer("OpenShare", null); break;
                case "AdShowAdTip": Answer("ShowAdTip", null); break;
                case "SwitchAboutUs": Answer("OpenAboutUs", null); break;
                case "GetVersionName": Answer("VersionName", Application.version); break;
                case "GetChannelName": Answer("ChannelName", "official"); break;
                case "GetTime": Answer("TimeBack", DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString()); break;
                case "ExitSDK": Answer("OpenQuit", null); break;
                default: Debug.Log("Android " + methodName + "(" + string.Join(", ", args) + ")"); break;
            }
        }

        static void Answer(string method, string arg) { AndroidRunner.Runner.StartCoroutine(AndroidRunner.Deliver(method, arg)); }
    }

    /// <summary>The hidden object whose coroutines deliver the answers; made again when destroyed.</summary>
    class AndroidRunner : MonoBehaviour {
        static AndroidRunner runner;

        internal static AndroidRunner Runner {
            get {
                if(runner == null) {
                    var go = new GameObject("[Android]");
                    DontDestroyOnLoad(go);
                    runner = go.AddComponent<AndroidRunner>();
                }
                return runner;
            }
        }

        internal static IEnumerator Deliver(string method, string arg) {
            yield return null;
            GameObject game = GameObject.Find("Game");
            if(arg == null) {
                game.SendMessage(method);
            } else {
                game.SendMessage(method, arg);
            }
        }
    }
}
