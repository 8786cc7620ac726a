/*
 * Shows a floating resource popup. Init fills the count and tip text from GetResAnimArgs, and
 * Update then drifts the object upward.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetResAnim : MonoBehaviour {
    [SerializeField]
    GameObject resItem;
    [SerializeField]
    Image img_resIcon;
    [SerializeField]
    Text txt_renCount;
    [SerializeField]
    Text txt_tipsInfo;

    public void Init(GetResAnimArgs e ) {
        gameObject.SetActive(true);
        if(e.resCount != null) {
            resItem.SetActive(true);
            txt_renCount.text = e.resCount;
        } else {
            resItem.SetActive(false);
        }
        if(e.tipsInfo != null) {
            txt_tipsInfo.gameObject.SetActive(true);
            txt_tipsInfo.text = e.tipsInfo;
        } else {
            // A null tip only clears the text and leaves the text object's active state as it was.
            txt_tipsInfo.text = string.Empty;
        }
    }

    private void Update() {
        // Moves 150 units per second along the object's local y.
        transform.Translate(new Vector2(0, 30) * Time.deltaTime * 5);
    }
}
