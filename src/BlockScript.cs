/*
 * Manages one block segment as a 10 by 20 grid of world cells. At start it records its children
 * tagged Floor_no as obstacles, then answers obstacle queries and places track tiles on request.
 * Grid columns are world x 0 to 9, and rows are world z shifted by the block's own z plus 10, so a
 * block at z 30 covers z 20 to 39. Once the player is more than 30 past it, it asks BlockManager
 * for a replacement and destroys itself.
 */
using UnityEngine;

public class BlockScript : MonoBehaviour
{
    public GameObject track_defult;
    public GameObject track_left;
    public GameObject track_right;
    public GameObject track_up;
    public GameObject track_down;
    public GameObject floor;
    public GameObject floor_2;
    public GameObject tree;
    private const int cols = 10;
    private const int rows = 20;

    //二位数组方块的刚格
    private const int wide = 10;
    private const int height = 20;

    private GameObject player;
    private GameObject BlockManager;
    public GameObject[,] targers = new GameObject[wide, height];  // 障碍数组
	//通过二维数组 设置所生成的物体的具体位置
    public GameObject[,] tracks = new GameObject[wide, height];  // 地板数组
    public GameObject[,] floors = new GameObject[wide, height];  // 花园数组

    // Start is called before the first frame update
    void Start()
    {
        // Find returns null if "playerGuadian/Player" or "BlockManager" is missing, and then Start
        // throws here or Update throws later.
        player = GameObject.Find("playerGuadian").transform.Find("Player").gameObject;
        BlockManager = GameObject.Find("BlockManager");

        foreach (Transform child in transform)
        {
            if (child.tag == "Floor_no")
            {
                // Children outside the grid get x -1 or an out-of-range row, and the bounds check
                // below skips them.
                Vector2 position = coordinateConvertedIndex(child.position.x, child.position.z);
                int x = (int)position.x;
                int z = (int)position.y;
                if (x >= 0 && x < wide && z < height && z >= 0)
                {
                    targers[x, z] = child.gameObject;
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (player.transform.position.z > (transform.position.z + 30))
        {
            // DisposeTarget runs first so a new block gets spawned. Destroy only takes effect at
            // the end of the frame.
            BlockManager.GetComponent<BlockManager>().DisposeTarget(gameObject);
            Destroy(gameObject);
        }
    }

    private Vector2 coordinateConvertedIndex(float x, float z)
    {
        int cx = (int)x;
        // Casts truncate toward zero, so a child at world z 25 in a block at z 30 gives row 5.
        int cz = (int)(z - transform.position.z + 10);

        if (x < 0 || x >= wide)
        {
            cx = -1;
        }

        return new Vector2(cx, cz);
    }

    public bool isHasObs(int posX, int posZ)
    {
        int indexX = posX;
        // Uses the same row mapping as coordinateConvertedIndex, so posZ 29 in a block at z 30
        // gives row 9. Cells outside 0..9 by 0..19 report no obstacle.
        int indexZ = (int)(posZ - transform.position.z + 10);
        if (0 <= indexX && indexX < wide && 0 <= indexZ && indexZ < height)
        {
            // The first test uses Unity's object truth check, so an empty or destroyed cell counts
            // as no obstacle.
            if (targers[indexX, indexZ] && targers[indexX, indexZ].tag == "Floor_no")
            {
                return true;
            }
        }
        return false;
    }

    public void addTrack(int posX, int posZ, TrackType type)
    {
        int indexX = posX;
        int indexZ = (int)(posZ - transform.position.z + 10);
        if (0 <= indexX && indexX < wide && 0 <= indexZ && indexZ < height)
        {
			//用新的tag生成地块
			if(!tracks[indexX, indexZ])
            {
				//实例化方块
                tracks[indexX, indexZ] = Instantiate<GameObject>(track_defult);
                // Every tile made by addTrack gets the default tag whatever type is passed, and an
                // occupied cell keeps its tile.
                tracks[indexX, indexZ].tag = "trackDefult";
                // The +0.5 centers the tile in its one-unit cell, so cell (3, 25) lands at x 3.5,
                // z 25.5.
                tracks[indexX, indexZ].transform.position = new Vector3(posX + 0.5f, 0, posZ + 0.5f);
                tracks[indexX, indexZ].transform.parent = transform;
            }
        }
    }
	//获取二位数组下标值 所要生成的每一个方块
    public void addTrack2(int posX, int posZ, TrackType type)
    {
        int indexX = posX;
        int indexZ = (int)(posZ - transform.position.z + 10);
        if (0 <= indexX && indexX < wide && 0 <= indexZ && indexZ < height)
        {
            if (tracks[indexX, indexZ])
            {
                // An existing tile is retagged to the new direction. TRACK_DEFULT leaves its
                // current tag as it is, so a direction already set stays.
                switch(type)
                {
                    case TrackType.TRACK_DEFULT:
                        break;
                    case TrackType.TRACK_UP:
                        tracks[indexX, indexZ].tag = "trackUp";
                        break;
                    case TrackType.TRACK_DOWN:
                        tracks[indexX, indexZ].tag = "trackDown";
                        break;
                    case TrackType.TRACK_LEFT:
                        tracks[indexX, indexZ].tag = "trackLeft";
                        break;
                    case TrackType.TRACK_RIGHT:
                        tracks[indexX, indexZ].tag = "trackRight";
                        break;
                    default:
                        break;
                }
            }
            else
            {
				// 根据二维数组 的下标值 生成物体
                tracks[indexX, indexZ] = Instantiate<GameObject>(track_defult);
                // A new tile gets the tag for type, or trackDefult otherwise. Each of these tags
                // must be defined in the project, or setting it throws.
                switch (type)
                {
                    case TrackType.TRACK_DEFULT:
                        tracks[indexX, indexZ].tag = "trackDefult";
                        break;
                    case TrackType.TRACK_UP:
                        tracks[indexX, indexZ].tag = "trackUp";
                        break;
                    case TrackType.TRACK_DOWN:
                        tracks[indexX, indexZ].tag = "trackDown";
                        break;
                    case TrackType.TRACK_LEFT:
                        tracks[indexX, indexZ].tag = "trackLeft";
                        break;
                    case TrackType.TRACK_RIGHT:
                        tracks[indexX, indexZ].tag = "trackRight";
                        break;
                    default:
                        tracks[indexX, indexZ].tag = "trackDefult";
                        break;
                }
                tracks[indexX, indexZ].transform.position = new Vector3(posX + 0.5f, 0, posZ + 0.5f);
                tracks[indexX, indexZ].transform.parent = transform;
            }
        }
    }
}
