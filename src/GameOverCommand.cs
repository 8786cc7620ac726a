/*
 * Ends the current game by calling EndGame on the registered GameModel.
 */
using UnityEngine;

public class GameOverCommand : Controller
{
    public override void Execute(object data)
    {
        GameModel gm = GetModel<GameModel>();
        gm.EndGame();
    }
}
