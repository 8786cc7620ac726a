/// <summary>
/// Plain data holder for one player row: id, name and move speed.
/// </summary>
public class PlayerInfo {
    public int id;                     // 玩家id
    public string name;                // 玩家名字
	public float moveSpeed;            //玩家移动速度
}
