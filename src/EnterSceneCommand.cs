/*
 * On entering scene index 1, this initialises the game model and registers each UI panel and the
 * spawner as views. Indexes 0 and 2, and any other index, do nothing. The set of views here must
 * match the set that ExitSceneCommand unregisters.
 */
using UnityEngine;

public class EnterSceneCommand : Controller
{
    public override void Execute(object data)
    {
        // data must be a SceneArgs; with anything else the as-cast yields null and reading
        // SceneIndex throws a NullReferenceException.
        SceneArgs args = data as SceneArgs;
        switch (args.SceneIndex)
        {
            case 0: // Loading
                break;
            case 1: // Game
                GameModel gm = GetModel<GameModel>();
                gm.Init();

                // Each panel is found by a child path under the object tagged UI, so renaming a
                // child in the hierarchy breaks the matching line here; a missing child makes Find
                // return null and the GetComponent call then throws.
                RegisterView(GameObject.FindGameObjectWithTag("UI").GetComponent<UICanvas>());
                RegisterView(GameObject.FindGameObjectWithTag("UI").transform.Find("Start").GetComponent<UIStart>());
                RegisterView(GameObject.FindGameObjectWithTag("UI").transform.Find("Run").GetComponent<UIRun>());
                RegisterView(GameObject.FindGameObjectWithTag("UI").transform.Find("Pause").GetComponent<UIPause>());
                RegisterView(GameObject.FindGameObjectWithTag("UI").transform.Find("End").GetComponent<UIEnd>());
                RegisterView(GameObject.FindGameObjectWithTag("UI").transform.Find("Shop").GetComponent<UIShop>());
                RegisterView(GameObject.FindGameObjectWithTag("UI").transform.Find("End").transform.Find("Pane_2").transform.Find("gift_item").GetComponent<UIGift>());
                RegisterView(GameObject.FindGameObjectWithTag("UI").transform.Find("Role").GetComponent<UIRole>());
                RegisterView(GameObject.FindGameObjectWithTag("UI").transform.Find("Unlock").GetComponent<UIUnlock>());
				RegisterView(GameObject.FindGameObjectWithTag("UI").transform.Find("SignIn").GetComponent<UISign>());
				RegisterView(GameObject.FindGameObjectWithTag("UI").transform.Find("Setting").GetComponent<UISetting>());
				RegisterView(GameObject.FindGameObjectWithTag("UI").transform.Find("RedeemCode").GetComponent<UIRedeemCode>());
				RegisterView(GameObject.FindGameObjectWithTag("UI").transform.Find("AboutUs").GetComponent<UIAboutUs>());
				RegisterView(GameObject.FindGameObjectWithTag("UI").transform.Find("GoodComment").GetComponent<UIGoodComment>());
				// Unlike the panels, the spawner is looked up by object name across the whole
				// scene.
				RegisterView(GameObject.Find("Spawner").GetComponent<Spawner>());

				break;
            case 2: // Result
                break;
            default:
                break;
        }
    }
}
