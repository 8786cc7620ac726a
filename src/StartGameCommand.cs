/*
 * Starts a round by switching the Game singleton into its Wait state.
 */
using UnityEngine;

public class StartGameCommand : Controller
{
    public override void Execute(object data)
    {
        Singleton<Game>.Instance.ChangeState(GameState.Wait);
    }
}
