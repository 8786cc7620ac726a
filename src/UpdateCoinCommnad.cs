public class UpdateCoinCommnad : Controller
{
    public override void Execute(object data)
    {
        // data is the boxed int amount to add; the model saves the new total.
        GameModel gm = GetModel<GameModel>();
        gm.Coin += (int)data;
    }
}
