/*
 * Builds the player table at startup from the rows DataTools loads. Every row but the last becomes
 * a player entry, and the last row becomes the locked placeholder.
 */
using System.Collections.Generic;

public class StaticData : Singleton<StaticData> {
    #region 对象定义

    private Dictionary<int, PlayerInfo> m_playerInfo = new Dictionary<int, PlayerInfo>();

    private PlayerInfo m_playerLock;
    #endregion

    #region 函数定义
    protected override void Awake() {
        //初始化对应的工具类
        base.Awake();
        // This runs after base.Awake, so Instance is already set. DataTools.Init only loads while
        // its cache is empty.
        DataTools.Init();
        InitPlayerInfo();
    }

    /// <summary>
    /// 初始化展示信息
    /// </summary>
    void InitPlayerInfo() {
        // Rows are keyed "1" to count. With count 4, rows 1 to 3 go into m_playerInfo, and row 4
        // becomes the lock entry with id -1.
        for(int i = 0, count = DataTools.GetPlayerListLength(); i <= count; i++) {
            if(i == 0) {
                continue;
            }
            if(i == count) {
                m_playerLock = new PlayerInfo() {
                    id = -1,
                    name = DataTools.GetPlayerName(i),
                };
                continue;
            }

            // Two rows with the same ID make the Add below throw.
            int id = DataTools.GetPlayerID(i);
            string name = DataTools.GetPlayerName(i);
            //将读取的数据转化为对应的数据结构并存放
            m_playerInfo.Add(id, new PlayerInfo() {
                id = id,
                name = name,
            });
        }
    }

    public PlayerInfo GetPlayerLock() {
        return m_playerLock;
    }
    #endregion

    #region 属性制器
    //将读取的静态数据转化为可用的数据列表返回给外部
    public Dictionary<int, PlayerInfo> PlayerInfo {
        get {
            return m_playerInfo;
        }
    }

    #endregion
}
