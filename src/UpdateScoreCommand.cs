public class UpdateScoreCommand : Controller
{
    public override void Execute(object data)
    {
        // data is the boxed int amount to add.
        GameModel gm = GetModel<GameModel>();
        gm.Score += (int)data;
    }
}
