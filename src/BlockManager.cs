/*
 * Spawns block prefabs in a row along z under this object and keeps the live ones in tarArr. Each
 * new block sits 20 units past the last one. DisposeTarget replaces each removed block with a new
 * one, so the count stays the same.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlockManager : MonoBehaviour
{
    public GameObject[] m_block = new GameObject[10];

    private const int cols = 10;
    private const int rows = 100;
    private int numBlock = 10;
    private float posX = 5;
    private float posZ = 10;
    private float distanceZ = 20;

    private ArrayList tarArr;

    public GameObject[,] targers = new GameObject[cols, rows];  // 障碍数组

    private int index;
    private float posY;
    private Color32 col;
    private float colorH;
    private float passPosZ = 10;

    public ArrayList TotalTargets
    {
        get { return tarArr; }
        set { tarArr = value; }
    }

    public float PassPosZ
    {
        get
        {
            return passPosZ;
        }

        set
        {
            passPosZ = value;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        tarArr = new ArrayList();
        // Start makes five blocks. The first keeps posZ at 10, and the next four go to 30, 50, 70
        // and 90 from passPosZ plus distanceZ.
        CreateTarget(true);
        CreateTarget(false, true);
        for (var i = 0; i < 3; i++)
        {
            CreateTarget();
        }
        getTargetArray();
    }


    private void getTargetArray()
    {

    }

    // CreateTarget是生成地砖/块的函数(block也就是地砖)
    public void CreateTarget(bool isFirst = false, bool isSecond = false)
    {
        // 随机生成某些障碍物在地砖上
        GameObject tarInstantiate = Instantiate(m_block[index], Vector3.zero, Quaternion.identity);

        //获取是哪种障碍物
        index = UnityEngine.Random.Range(1, numBlock);

        //获取位置
        tarInstantiate.transform.SetParent(transform);
        // The first block keeps posZ's start value. Every later block goes distanceZ past
        // passPosZ.
        if (isFirst)
        {

        }
        else
        {
            posZ = passPosZ + distanceZ;
        }

        // The prefab spawned above is the one picked by the previous call, or slot 0 on the first
        // call. Integer Random.Range(1, numBlock) returns 1 to 9, so slot 0 is not picked again.
        // posY stays 0.
        tarInstantiate.transform.position = new Vector3(posX, posY, posZ);
        passPosZ = tarInstantiate.transform.position.z;
        tarArr.Add(tarInstantiate);
    }

    public void DisposeTarget(GameObject obj)
    {
        tarArr.Remove(obj);
        CreateTarget();
    }
}
