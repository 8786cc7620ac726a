using UnityEngine;
using DG.Tweening;
using qy;

public class PlayerGuaScripts : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Public, argument-free hook whose only effect is playing the role_mobile sound effect.
	/// </summary>
	public void enventCallBack(){

        Singleton<Sound>.Instance.PlayEffect("role_mobile");
        
	}
}
