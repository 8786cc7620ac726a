/// <summary>
/// Pauses play by calling PauseGame on the registered GameModel instance.
/// </summary>
public class PauseCommand : Controller
{
    public override void Execute(object data)
    {
        GameModel gm = GetModel<GameModel>();
        gm.PauseGame();
    }
}
