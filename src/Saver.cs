using UnityEngine;
using System;

public static class Saver {
	public static int GetProgress(){
		return 0;
	}
	
	public static void SetProgress(int index){
	}
	
	public static int GetHiScore(){
		
		return PlayerPrefs.GetInt("S_HiScore",0);
		
	}
	
	public static void SetHiScore(int num){
		
		PlayerPrefs.SetInt(
			"S_HiScore",num
		);
		
	}
	
	public static int GetCoin(){
		return PlayerPrefs.GetInt("S_Coins",0);
	}
	
	public static void SetCoin(int num){
		PlayerPrefs.SetInt("S_Coins",
		                   num
		                   );
		
	}

	public static int GetRole(){
		return PlayerPrefs.GetInt("S_Role",1);
	}
	
	public static void SetRole(int num){
		PlayerPrefs.SetInt("S_Role",num
		                   );
		
	}

	public static bool GetRoleOwn(int id,string name){
		if(id == 1)
			return true;
		if (PlayerPrefs.GetInt("Role_"+id.ToString()+"_"+name,0) == 0) {
			return false;
		}else
			return true;

	}

	public static void SetRoleOwn(int id,string name){
		PlayerPrefs.SetInt("Role_"+id.ToString()+"_"+name,1);
	}

	public static bool GetOwnAllRoles(){
		if (PlayerPrefs.GetInt("S_OwnAllRoles",0) == 0) {
			return false;
		}else
			return true;
	}
	public static void SetOwnAllRole(){
		PlayerPrefs.SetInt("S_OwnAllRoles",1);
	}

	public static void SetTimer(){
		PlayerPrefs.SetInt("Timer_D",DateTime.Now.Day);
		PlayerPrefs.SetInt("Timer_H",DateTime.Now.Hour);
		PlayerPrefs.SetInt("Timer_M",DateTime.Now.Minute);
		PlayerPrefs.SetInt("Timer_S",DateTime.Now.Second);
	}

	public static int GetTimer(string timeType){
		switch (timeType) {
		case "D":
			return PlayerPrefs.GetInt("Timer_D");
		case "H":
			return PlayerPrefs.GetInt("Timer_H");
		case "M":
			return PlayerPrefs.GetInt("Timer_M");
		case "S":
			return PlayerPrefs.GetInt("Timer_S");
		}
		return -1;
	}

	public static string TimeCycle(long time){
		//long时间单位是秒
		string h = (time / 3600).ToString();
		string m = (time % 3600 / 60).ToString();
		string s = (time % 60).ToString();
		
		string endTime = string.Format("{0}{1}:{2}{3}:{4}{5}",
		                                h.Length==2?int.Parse(h.Substring(0,1)):0,
		                                h.Length==2?int.Parse(h.Substring(1,1)):int.Parse(h.Substring(0,1)),
		                               m.Length==2?int.Parse(m.Substring(0,1)):0,
		                               m.Length==2?int.Parse(m.Substring(1,1)):int.Parse(m.Substring(0,1)),
		                               s.Length==2?int.Parse(s.Substring(0,1)):0,
		                               s.Length==2?int.Parse(s.Substring(1,1)):int.Parse(s.Substring(0,1)));
		
		return endTime;
	}

	public static string GetUpdateTime(){
		return PlayerPrefs.GetString ("FixedUndateTime",Consts.initialTime.ToString());
	}

	public static void SetUpdateTime(string time){
		PlayerPrefs.SetString("FixedUndateTime",time);
	}

	public static int GetNowTime(){
		return int.Parse(GetTimeStamp());
	}
	public static string GetTimeStamp(){
		return Convert.ToInt64 ((System.DateTime.UtcNow - new DateTime (1970, 1, 1, 0, 0, 0,0)).TotalSeconds).ToString ();
	}
	
	public static string GetGiftCountDown(){
		return PlayerPrefs.GetString ("GiftCountDown",Consts.initialTime.ToString());
	}
	
	public static void SetGiftCountDown(string str){
		PlayerPrefs.SetString("GiftCountDown",str);
	}
	
	public static string GetVideoCountDown(){
		return PlayerPrefs.GetString ("VideoCountDown",Consts.initialTime.ToString());
	}
	
	public static void SetVideoCountDown(string str){
		PlayerPrefs.SetString("VideoCountDown",str);
	}

	public static string GetDoubleCoinTime(){
		return PlayerPrefs.GetString ("DoubleCoinTime",Consts.initialTime.ToString());
	}
	
	public static void SetDoubleCoinTime(string str){
		PlayerPrefs.SetString("DoubleCoinTime",str);
	}
	
	public static bool GetDoubleCoinOpen(){
		if (PlayerPrefs.GetInt("DoubleCoinOpen",0) == 0) {
			return false;
		}else
			return true;
	}
	
	public static void SetDoubleCoinOpen(int num){
		PlayerPrefs.SetInt("DoubleCoinOpen",num);
	}
	
	public static int GetSignIn(){
		return PlayerPrefs.GetInt("SignIn",0);
	}
	
	public static void SetSignIn(int num){
		PlayerPrefs.SetInt("SignIn",num);
	}

	public static bool GetSignIsTime(){
		if (PlayerPrefs.GetInt("SignIsTime",0) == 0) {
			return false;
		}else
			return true;
	}
	
	public static void SetSignIsTime(int num){
		PlayerPrefs.SetInt("SignIsTime",num);
	}
	public static bool GetFirstShare(){
		if (PlayerPrefs.GetInt("FirstShare",0) == 0) {
			return true;
		}else
			return false;
	}
	
	public static void SetFirstShare(int num){
		PlayerPrefs.SetInt("FirstShare",num);
	}
	
	public static bool GetIsClickShare(){
		if (PlayerPrefs.GetInt("IsClickShare",0) == 0) {
			return false;
		}else
			return true;
	}
	public static void SetIsClickShare(int num){
		PlayerPrefs.SetInt("IsClickShare",num);
	}
	
	public static bool GetFirstPay(int id){
		if (PlayerPrefs.GetInt("FirstPay"+id,0) == 0) {
			return true;
		}else
			return false;
	}
	
	public static void SetFirstPay(int id,int num){
		PlayerPrefs.SetInt("FirstPay"+id,num);
	}
	
	public static int GetGiftTime(){
		return PlayerPrefs.GetInt("E_OnlineGift",0);
	}
	
	public static void SetGiftTime(int num){
		PlayerPrefs.SetInt("E_OnlineGift",num);
	}
	
	public static int GetVideoTime(){
		return PlayerPrefs.GetInt("VideoTime",0);
	}
	
	public static void SetVideoTime(int num){
		PlayerPrefs.SetInt("VideoTime",num);
	}

	public static bool GetSoundOpen(){
		if(PlayerPrefs.GetInt("SoundSwitch",3)==0){
			return false;
		}else{
			return true;
		}
	}

	public static void SetSoundOpen(int num){
		PlayerPrefs.SetInt("SoundSwitch",num);
	}

	public static bool GetIsComment(){
		if (PlayerPrefs.GetInt("IsComment",0) == 0) {
			return false;
		}else
			return true;
	}
	
	public static void SetIsComment(int num){
		PlayerPrefs.SetInt("IsComment",num);
	}

	public static void SetVibrator(){
		if(Application.platform==RuntimePlatform.Android){
			#if UNITY_ANDROID
			AndroidJavaClass javaObj = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = javaObj.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("SetVibrator");
			#endif
		}
	}

	/// <summary>
	/// Dos the redeem code.兑换码领取分享奖励
	/// </summary>
	public static void DoRedeemCode(string key){
		if(Application.platform==RuntimePlatform.Android){
			#if UNITY_ANDROID
			AndroidJavaClass javaObj = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = javaObj.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("GetRedeemCode",key);
			#endif
		}
	}

	/// <summary>
	/// Gets the name of the version.
	/// </summary>
	public static void GetVersionName(){
		if(Application.platform==RuntimePlatform.Android){
			#if UNITY_ANDROID
			AndroidJavaClass javaObj = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = javaObj.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("GetVersionName");
			#endif
		}
	}
	/// <summary>
	/// Gets the name of the channel.
	/// </summary>
	public static void GetChannelName(){
		if(Application.platform==RuntimePlatform.Android){
			#if UNITY_ANDROID
			AndroidJavaClass javaObj = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = javaObj.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("GetChannelName");
			#endif
		}
	}

	/// <summary>
	/// Checks whether payment is available.
	/// </summary>
	public static void IsCanPay(){
		if(Application.platform==RuntimePlatform.Android){
			#if UNITY_ANDROID
			AndroidJavaClass javaObj = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = javaObj.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("IsCanPay");
			#endif
		}
	}

	public static void DoPay(int price,string productId,string productName,string productDesc){
		Debug.Log("------------DoPay");
		if(Application.platform==RuntimePlatform.Android){
			#if UNITY_ANDROID
			Debug.Log("------------RuntimePlatform.Android");
			AndroidJavaClass javaObj = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = javaObj.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("DoPay",price,productId,productName,productDesc);
			#endif
		}
	}

	public static void StatisticsPay(double money,string productId,int number,double coin){
		if(Application.platform==RuntimePlatform.Android){
			#if UNITY_ANDROID
			AndroidJavaClass javaObj = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = javaObj.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("StatisticsPay",money,productId,number,coin);
			#endif
		}
	}

	/// <summary>
	/// Opens the comment page.
	/// </summary>
	public static void IsShowComment(){
		if(Application.platform==RuntimePlatform.Android){
			#if UNITY_ANDROID
			AndroidJavaClass javaObj = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = javaObj.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("IsShowComment");
			#endif
		}
	}

	public static void GotoMarket(){
		if(Application.platform==RuntimePlatform.Android){
			#if UNITY_ANDROID
			AndroidJavaClass javaObj = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = javaObj.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("GotoMarket");
			#endif
		}
	}

	/// <summary>
	/// Share the specified url.
	/// </summary>
	/// <param name="url">URL.</param>
	public static void Share(string url){
		if(Application.platform==RuntimePlatform.Android){
			#if UNITY_ANDROID
			AndroidJavaClass javaObj = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = javaObj.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("Share",url);
			#endif
		}
	}
	
	public static void ShowBanner(string sAresAdEventStr){
		Debug.Log("--------------ShowBanner");
		if(Application.platform==RuntimePlatform.Android){
			#if UNITY_ANDROID
			AndroidJavaClass javaObj = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = javaObj.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("ShowBanner",sAresAdEventStr);
			#endif
		}
	}
	
	public static void CloseBanner(){
		Debug.Log("--------------CloseBanner");
		if(Application.platform==RuntimePlatform.Android){
			#if UNITY_ANDROID
			AndroidJavaClass javaObj = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = javaObj.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("CloseBanner");
			#endif
		}
	}

	public static void IsShowAdTip(){
		if(Application.platform==RuntimePlatform.Android){
			#if UNITY_ANDROID
			AndroidJavaClass javaObj = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = javaObj.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("AdShowAdTip");
			#endif
		}
	}

	public static void CheckHasAwardAds(string sAresAdEventStr){
		if(Application.platform==RuntimePlatform.Android){
			#if UNITY_ANDROID
			AndroidJavaClass javaObj = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = javaObj.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("HasAwardAds",sAresAdEventStr);
			#endif
		}
	}

	public static void ShowVideo(string sAresAdEventStr){
		Debug.Log("------------ShowVideo  "+sAresAdEventStr);
 		if(Application.platform==RuntimePlatform.Android){
			#if UNITY_ANDROID
			AndroidJavaClass javaObj = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = javaObj.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("ShowVideo",sAresAdEventStr);
			#endif
		}
	}
	
	public static void ShowInterstitial(string sAresAdEventStr){
		Debug.Log("------------ShowInterstitial   :"+sAresAdEventStr);
		if(Application.platform==RuntimePlatform.Android){
			#if UNITY_ANDROID
			AndroidJavaClass javaObj = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = javaObj.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("ShowInterstitial",sAresAdEventStr);
			#endif
		}
	}

	public static void SwitchAboutUs(){
		if(Application.platform==RuntimePlatform.Android){
			#if UNITY_ANDROID
			AndroidJavaClass javaObj = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = javaObj.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("SwitchAboutUs");
			#endif
		}
	}

	public static void SwitchShare(){
		if(Application.platform==RuntimePlatform.Android){
			#if UNITY_ANDROID
			AndroidJavaClass javaObj = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = javaObj.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("SwitchShare");
			#endif
		}
	}

	/// <summary>
	/// Gets the网络时间
	/// </summary>
	public static void GetTime(){
		if(Application.platform==RuntimePlatform.Android){
			#if UNITY_ANDROID
			AndroidJavaClass javaObj = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = javaObj.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("GetTime");
			#endif
		}
	}
}
