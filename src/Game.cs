using UnityEngine;

[RequireComponent(typeof(ObjectPool))]
[RequireComponent(typeof(Sound))]
[RequireComponent(typeof(StaticData))]
[RequireComponent(typeof(Atlas))]
[RequireComponent(typeof(Timer))]
public class Game : ApplicationBase<Game> {
	
	[HideInInspector]
	public ObjectPool ObjectPool;
	
	[HideInInspector]
	public Sound Sound;
	
	[HideInInspector]
	public StaticData StaticData;
	
	[HideInInspector]
	public Atlas Atlas;
	
	[HideInInspector]
	public Timer Timer;

	[HideInInspector]
	public AdsType adsType;

	public GameState state;
	
	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 60;


		DontDestroyOnLoad(gameObject);
		ObjectPool = Singleton<ObjectPool>.Instance;
		Sound = Singleton<Sound>.Instance;
		StaticData = Singleton<StaticData>.Instance;
		Atlas = Singleton<Atlas>.Instance;
		Timer = Singleton<Timer>.Instance;
		RegisterController("E_StartUp", typeof(StartUpCommand));
		SendEvent("E_StartUp");
	}
	
	public void ChangeState(GameState st){
		state = st;
	}
	
	float startFadingTimep ;
	bool fading;
	float time ;

	// Update is called once per frame
	void Update () {

		CheckTouchIntervalTime();
		if(state==GameState.Null){
			ChangeState(GameState.Meun);
		}else if(state==GameState.Meun){
			if(!Utilities.Is_First){
				SendEvent("E_GameStart");
			}
		}else if (state == GameState.Wait) {
			Click();
		}else if (state == GameState.Run) {

		}
		
		
		if(Application.platform==RuntimePlatform.Android){
			#if UNITY_ANDROID
			if (Input.GetKeyDown(KeyCode.Escape)) {

				if(startFadingTimep==0){
					startFadingTimep++;
					fading=true;
				}else{
					startFadingTimep=0;
					time=0;
					fading=false;

					AndroidJavaClass javaObj = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
					AndroidJavaObject jo = javaObj.GetStatic<AndroidJavaObject>("currentActivity");
					jo.Call("ExitSDK");
				}
			}
			#endif
		}
		
		if(fading){
			time +=Time.deltaTime; 
			
			if(time>=3f){
				startFadingTimep=0;
				time=0;
				fading=false;
			}
		}

	}
	void Click(){
		if (Input.GetMouseButtonDown (0)) {

			if((Screen.height-Input.mousePosition.y)<100){
				if(Input.mousePosition.x<100){
					return;
				}
			}

			if((Screen.height-Input.mousePosition.y)<100){
				if((Screen.width-Input.mousePosition.x)<100){
					return;
				}
			}

			if(state ==GameState.Wait){
				Utilities.Is_First=false;
				//开始游戏
				Singleton<Game>.Instance.Sound.PlayBg("BgMusic");
				ChangeState(GameState.Run);
				GameObject.FindGameObjectWithTag("Pursuit").GetComponent<pursuitScript>().PlayUp();
				GameObject.Find("playerGuadian").transform.Find("Player").GetComponent<Me_Player>().PlayUp();
			}
		}
	}

	float touchTime ;
	void CheckTouchIntervalTime(){
		if (Input.touchCount <= 0 && !Input.anyKey) {
			touchTime+=Time.deltaTime; 

			if(touchTime>=30f){

				Saver.ShowInterstitial("main");

				touchTime=0f;
			}
			
		}else{

			touchTime=0f;
		}
	}

	/// <summary>
	/// 游戏全局管理场景的跳转
	/// </summary>
	/// <param name="level">按照打包顺序输入场景编号</param>
	public void LoadScene(int level){
		
		SceneArgs args = new SceneArgs ();
		args.SceneIndex=UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
		SendEvent("E_ExitScene", args);
		
		UnityEngine.SceneManagement.SceneManager.LoadScene(level,UnityEngine.SceneManagement.LoadSceneMode.Single);

		ChangeState(GameState.Init);
	}
	/// <summary>
	/// 有场景跳转后触发此函数
	/// </summary>
	/// <param name="level">Level.</param>
	void OnLevelWasLoaded(int level){
		
		Debug.Log("======= OnLevelWasLoaded:"+ level+"=======");

		SceneArgs args = new SceneArgs();
		args.SceneIndex = level;
		SendEvent("E_EnterScene", args);
	}

	public void TimeBack(string time){
		Timer.GameTime=long.Parse(time);
		Debug.Log("-----TimeBack  :"+time);
	}

}
