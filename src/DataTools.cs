using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 封装加载工具类
/// </summary>
public class DataTools {
    /// <summary>
    /// 数据文件路径
    /// </summary>
    private const string path = "Assets/Game/Resources/Data/";
    /// <summary>
    /// 存放读取后的数据(
    /// string: key 表示ID,
    /// Dictionary: (string:key 表示列头，string：Value 表示列名称)
    /// </summary>
    public static Dictionary<string, Dictionary<string, string>> dataPlayerInfo = null;
    
    /// <summary>
    /// 初始化方法
    /// </summary>
    public static void Init() {
        //将不同数据文件读取出来存放到数据存放的字典中
        if(dataPlayerInfo == null) {
            // Loads only once; ReleaseData must run first to force a reload.
            dataPlayerInfo = LoadData(path, "PlayerInfo");
        }
    }

    /// <summary>
    /// 无缓存数据 重新加载数据
    /// </summary>
    public static void ReleaseData() {
        dataPlayerInfo = null;
    }

    /// <summary>
    /// 加载匹配数据
    /// </summary>
    /// <param name="sPath">加载的文件的路径</param>
    /// <param name="sName">需要加载的文件名</param>
    /// <returns></returns>
    public static Dictionary<string, Dictionary<string, string>> LoadData(string sPath, string sName) {
        //将此列表与ID取出来存到dict字典
        Dictionary<string, Dictionary<string, string>> dict = new Dictionary<string, Dictionary<string, string>>();
        //通过工具方法将数据文件中的所有内容读取出来
        TextAsset allData = Resources.Load("Data/" + sName, typeof(TextAsset)) as TextAsset;
        // A missing asset leaves allData null, so this line throws.
        string str = allData.ToString();
        //通过\n 换行符对数据进行分割 将每一行分割的数据 存到字符串数组中
        string[] storage = str.Split('\n');
        //用来初始化key值
        string sKey;
        //表示首表的列头内容容器 只在初始化时添加一次
        string[] headers = null;
        //将数据中的一行内容存放到字典中
        Dictionary<string, string> rowDatas = null;
        //从第二行开始存放数据，数据即外层字典的Value值
        for(int i = 0; i < storage.Length; i++) {
            //对于选中的每一行的内容进行判断
            //如果没有内容 就放弃不存储
            sKey = storage[i];
            // Lines under three characters, such as the empty piece after a final '\n', are
            // skipped. If line 0 is skipped, headers stays null and the first data row throws.
            if(sKey == null || sKey == string.Empty || sKey.Length < 3) {
                continue;
            }
            //判断是否是首行数据，如果是首行，只记录为首行定义的列头
            if(i == 0) {
                // The first line gives the column names. Splitting on '\n' alone leaves a trailing
                // '\r' on the last header and last value when the file uses CRLF endings.
                int headCount = sKey.Split(',').Length;
                headers = new string[headCount];
                for(int j = 0; j < headCount; j++) {
                    //数组中记录了所有的列头
                    headers[j] = sKey.Split(',')[j];
                }
            } else if(i >= 1) {
                //进入到内容中，每一列的内容对应到首行的列头
                int rowCount = sKey.Split(',').Length;
                // A row with more fields than headers throws. A row with fewer fields just lacks
                // those keys.
                rowDatas = new Dictionary<string, string>();
                for(int k = 0; k < rowCount; k++) {
                    // The first field becomes the outer key, so a duplicate ID makes dict.Add
                    // throw.
                    rowDatas.Add(headers[k], sKey.Split(',')[k]);
                }
                //最外层的表 sKey.Split(',')[0]在每一行的第一位的数据为keyID值
                //所以会添加对应的key值 然后去存对应的value值 
                dict.Add(sKey.Split(',')[0], rowDatas);
            }
        }

        return dict;
    }

    /// <summary>
    /// 获取玩家的数据长度
    /// </summary>
    /// <returns></returns>
    public static int GetPlayerListLength() {
        // Throws if Init has not run.
        return dataPlayerInfo.Count;
    }

    /// <summary>
    /// 获取玩家id
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public static int GetPlayerID(int index) {
        // Looks rows up by the text of index, so index must match a first-column value; 3 reads
        // the row keyed "3".
        return int.Parse(dataPlayerInfo[index.ToString()]["ID"]);
    }

    /// <summary>
    /// 获取玩家名称
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public static string GetPlayerName(int index) {
        return dataPlayerInfo[index.ToString()]["Name"];
    }
}
