/*
 * Bootstraps the app: it registers the GameModel, binds each event name to the command type that
 * handles it, and loads scene index 1 last, once every binding is in place.
 */
using UnityEngine.EventSystems;

/// <summary>
/// 启动命令
/// </summary>
public class StartUpCommand : Controller
{
    public override void Execute(object data)
    {
        // Several commands bound below fetch this model with GetModel<GameModel> when they run.
        RegisterModel(new GameModel());

        // 场景控制命令
        RegisterController("E_EnterScene", typeof(EnterSceneCommand));
        RegisterController("E_ExitScene", typeof(ExitSceneCommand));
        // 游戏控制命令
        RegisterController("E_GameStart", typeof(StartGameCommand));
        RegisterController("E_Restart", typeof(RestartGameCommand));
        RegisterController("E_GameOver", typeof(GameOverCommand));
        RegisterController("E_Pause", typeof(PauseCommand));
        RegisterController("E_Resume", typeof(ResumeCommand));
        // 其他命令
        RegisterController("E_UpdateScore", typeof(UpdateScoreCommand));
        RegisterController("E_UpdateCoin", typeof(UpdateCoinCommnad));
        RegisterController("E_Unlock", typeof(UnlockRoleCommand));

        // 进入游戏场景
        Singleton<Game>.Instance.LoadScene(1);
    }
}
