/*
 * A panel that E_AboutUs toggles, sliding in from the left and out to the right with DOTween. Show
 * calls Saver.GetVersionName, and the version label is filled when ES_VersionName and
 * ES_ChannelName arrive. Hiding waits for the slide to finish, then deactivates the panel and
 * sends E_Setting.
 */
using DG.Tweening;
using qy;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIAboutUs : View {

    public GameObject plane;
    public Text txt_versionName;
    public override string Name
    {
        get
        {
            return "V_UIAboutUs";
        }
    }

    /// <summary>
    /// 返回按钮
    /// </summary>
    public void OnClickBack()
    {
        Hide();
    }
    private void Show()
    {
        this.gameObject.SetActive(true);
        Saver.GetVersionName();
        // Resets the panel to x = -1200 on every show, so the 0.4 s slide always starts from the
        // same point.
        plane.transform.localPosition = new Vector3(-1200, 0, 0);
        plane.transform.DOLocalMove(new Vector3(0, 0, 0), 0.4f);
          
    }
    private void Hide()
    {
        StartCoroutine(HideAnim());
    }

    private IEnumerator HideAnim()
    {
        plane.transform.DOLocalMove(new Vector3(1200, 0, 0), 0.2f);
        // Waits the same 0.2 s as the tween, so the slide completes before the object is
        // deactivated.
        yield return new WaitForSeconds(0.2f);
        this.gameObject.SetActive(false);

        SendEvent("E_Setting", null);
    }

    public override void UnRegisterEvents()
    {
       AttentionEvents.Remove("E_AboutUs");
        AttentionEvents.Remove("ES_VersionName");
        AttentionEvents.Remove("ES_ChannelName");
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_AboutUs");
        AttentionEvents.Add("ES_VersionName");
        AttentionEvents.Add("ES_ChannelName");
    }

    private string versionName;
    public override void HandleEvent(string eventName, object data)
    {

        switch (eventName)
        {
            case "E_AboutUs":
                // E_AboutUs toggles the panel: if it is active it hides, otherwise it shows.
                if (this.gameObject.activeSelf)
                {
                    Hide();
                }
                else
                {
                    Show();
                }
                break;
            case "ES_VersionName":
                versionName = data.ToString();
                Debug.Log("-----ES_VersionName  :" + versionName);
                // Replaces any channel suffix already shown; a later ES_ChannelName adds it back.
                txt_versionName.text = "版本号：" + versionName;
                break;
            case "ES_ChannelName":
                // A null channel returns early and leaves the current label as it is.
                if (data == null)
                {
                    return;
                }
                var channelName = data.ToString();
                Debug.Log("-----ES_ChannelName  :" + channelName);
                // If no version has arrived yet, versionName is null and C# concatenation leaves
                // that part empty.
                txt_versionName.text = "版本号：" + versionName + "(" + channelName + ")";
                break;
        }
    }
}
