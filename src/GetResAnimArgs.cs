using UnityEngine;

/// <summary>
/// Tip popup payload for E_TipsAnim; a null resCount or tipsInfo leaves that part out.
/// </summary>
public class GetResAnimArgs
{
	public string resCount ;

	public string tipsInfo ;

	public Sprite img_resIcon ;
}
