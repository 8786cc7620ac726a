/*
 * Shows a frame-rate counter. Update counts frames, and once more than updateInterval real seconds
 * have passed it stores frames per second and restarts the count; OnGUI draws that value with two
 * decimals.
 */
using UnityEngine;

public class figerEvent : MonoBehaviour {


    private double lastInterval;
    private int frames = 0;
    private float fps;
    public float updateInterval = 0.5f;
  

    // Use this for initialization
    void Start () {

        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    


    }
    void OnGUI()
    {
        GUIStyle myStyle = new GUIStyle();
        myStyle.fontSize = 26;
        GUILayout.Label(" " + fps.ToString("f2"),myStyle);
    }
    void Update()
    {
        ++frames;
        float timeNow = Time.realtimeSinceStartup;
        if (timeNow > lastInterval + updateInterval)
        {
            // Real time is unaffected by Time.timeScale; for example, 30 frames over 0.52 s give
            // 57.69.
            fps = (float)(frames / (timeNow - lastInterval));
            frames = 0;
            lastInterval = timeNow;
        }

    }

	
}
