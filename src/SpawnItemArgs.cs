/// <summary>
/// Carries the block id, 0 to 4 when sent from Notification.
/// </summary>
public class SpawnItemArgs
{
	public int BlockID ;
}
