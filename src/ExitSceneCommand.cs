/*
 * Before scene index 1 is left, this calls UnRegisterEvents on each of the views that
 * EnterSceneCommand registers. They are looked up again through the UI-tagged root and the object
 * named Spawner. Other indexes do nothing.
 */
using UnityEngine;

/// <summary>
/// 离开场景命令，离开当前场景前执行某些操作
/// </summary>
public class ExitSceneCommand : Controller
{
    public override void Execute(object data)
    {
        // A null or non-SceneArgs argument leaves args null, so the switch throws a
        // NullReferenceException.
        SceneArgs args = data as SceneArgs;
        switch (args.SceneIndex)
        {
            case 0: // Loading
                break;
            case 1: // Game
                // The order differs from the enter list but the set of views is the same; a view
                // added there needs its own line here, or its UnRegisterEvents is never called.
                GameObject.FindGameObjectWithTag("UI").GetComponent<UICanvas>().UnRegisterEvents();
                GameObject.FindGameObjectWithTag("UI").transform.Find("End").GetComponent<UIEnd>().UnRegisterEvents();
                GameObject.FindGameObjectWithTag("UI").transform.Find("Role").GetComponent<UIRole>().UnRegisterEvents();
                GameObject.FindGameObjectWithTag("UI").transform.Find("Pause").GetComponent<UIPause>().UnRegisterEvents();
                GameObject.FindGameObjectWithTag("UI").transform.Find("Start").GetComponent<UIStart>().UnRegisterEvents();
                GameObject.FindGameObjectWithTag("UI").transform.Find("Run").GetComponent<UIRun>().UnRegisterEvents();
                GameObject.FindGameObjectWithTag("UI").transform.Find("Shop").GetComponent<UIShop>().UnRegisterEvents();
                // The gift view sits three levels deep, at End/Pane_2/gift_item, so this path and
                // the one in EnterSceneCommand must change together.
                GameObject.FindGameObjectWithTag("UI").transform.Find("End").transform.Find("Pane_2").transform.Find("gift_item").GetComponent<UIGift>().UnRegisterEvents();
                GameObject.FindGameObjectWithTag("UI").transform.Find("Unlock").GetComponent<UIUnlock>().UnRegisterEvents();
				GameObject.FindGameObjectWithTag("UI").transform.Find("SignIn").GetComponent<UISign>().UnRegisterEvents();
				GameObject.FindGameObjectWithTag("UI").transform.Find("Setting").GetComponent<UISetting>().UnRegisterEvents();
				GameObject.FindGameObjectWithTag("UI").transform.Find("RedeemCode").GetComponent<UIRedeemCode>().UnRegisterEvents();
				GameObject.FindGameObjectWithTag("UI").transform.Find("AboutUs").GetComponent<UIAboutUs>().UnRegisterEvents();
				GameObject.FindGameObjectWithTag("UI").transform.Find("GoodComment").GetComponent<UIGoodComment>().UnRegisterEvents();
				GameObject.Find("Spawner").GetComponent<Spawner>().UnRegisterEvents();

				break;
            case 2: // Result
                break;
            default:
                break;
        }
    }
}
