/// <summary>
/// Resumes play by calling ResumeGame on the registered GameModel instance.
/// </summary>
public class ResumeCommand : Controller
{
    public override void Execute(object data)
    {
        GameModel gm = GetModel<GameModel>();
        gm.ResumeGame();
    }
}
