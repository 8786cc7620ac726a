/*
 * Splash view kept across scene loads. After 4 seconds of real time it fades the logo and info
 * text by 1.2 alpha per second, taking about 0.83 s, then hides both and sends "E_ShowStart". It
 * listens for no events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UILoading : View
{
    public GameObject tips;
    public Text UninstInfo;
    public Image jalvanexLogo;

    float alpha = 1;
    public override string Name
    {
        get
        {
            return "V_UILoading";
        }
    }


    void Awake()
    {

        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        StartCoroutine(Logo());
    }

    IEnumerator Logo()
    {
        // Real time is used so the wait is not affected by Time.timeScale, which the pause view
        // sets to 0.
        yield return new WaitForSecondsRealtime(4f);
        while (alpha > 0)
        {
            alpha -= Time.deltaTime * 1.2f;
            jalvanexLogo.color = new Color(255,255,255, alpha);
            UninstInfo.color = new Color(255, 255, 255, alpha);
            yield return new WaitForEndOfFrame();
        }
        UninstInfo.gameObject.SetActive(false);
        jalvanexLogo.gameObject.SetActive(false);
        SendEvent("E_ShowStart");
    }


    public override void UnRegisterEvents()
    {
    }

    public override void RegisterEvents()
    {
    }

    public override void HandleEvent(string eventName, object data)
    {
    }
}
