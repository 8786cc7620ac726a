/*
 * Sets up a projected shadow. A disabled camera acting as the light renders into a 1024x1024
 * RenderTexture. The GPU-adjusted view-projection matrix of that camera is passed to the
 * Projector's material as ShadowMatrix, all once in Start. The remaining methods fit an
 * orthographic light camera around the characters in CharactorList and build view and orthographic
 * projection matrices by hand.
 */
using System.Collections.Generic;
using UnityEngine;

public class test : MonoBehaviour {

    private RenderTexture shadowTexture;	//由Camera1渲染到目标贴图上的texture2D，在我们的例子中可能是1024*1024
    private Camera mainCamera;				//主摄像机
    private Camera camera1;					//相当于灯光的相机
    private Shader depthShader;				//用于生成相机看到的深度的shader
    private Projector proj;					//是，这个名字相当标准，用于生成投影信息
    private Matrix4x4 matVP;				//由camera1作为Camera观察，计算得到的VP矩阵并传递给Projector
    private Matrix4x4 m_projMatrix;//摄像机的矩阵
    //需要投影的物体的Transform列表
    public List<Transform> CharactorList;

    // Use this for initialization
    void Start()
    {
        depthShader = Shader.Find("depthShader");

        mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        camera1 = GameObject.Find("Camera").GetComponent<Camera>();
        // A disabled camera does not render by itself each frame.
        camera1.enabled = false;
        int size = 1024;
        shadowTexture = new RenderTexture(size, size, 0, RenderTextureFormat.ARGB32);
        shadowTexture.name = "shadowTexture" + GetInstanceID();
        shadowTexture.isPowerOfTwo = true;
        // DontSave keeps the texture from being saved with the scene.
        shadowTexture.hideFlags = HideFlags.DontSave;
        camera1.targetTexture = shadowTexture;

        proj = GameObject.Find("ProjectorCube").GetComponent<Projector>();
        //两个Camera设置为一样
        proj.nearClipPlane = mainCamera.nearClipPlane;
        proj.farClipPlane = mainCamera.farClipPlane;
        proj.fieldOfView = mainCamera.fieldOfView;
        //在.Net环境里，VP是按行优先的矩阵，所以我们要在着里进行一个转置。
        //在Unity里，VP是按列优先的矩阵，所以我们这边不用处理，矩阵是啥子就啥子
        //因为.Net下是clip空间的x,y,z向量 范围是[-1: 1]，Unity下，z向量是[0,1]。
        //所以我们用GL.GetGPUProjectionMatrix这个方法来转换一下。乘法的顺序不一样也是
        //.Net和Unity的矩阵存储和运算上的差异导致的。
        matVP = GL.GetGPUProjectionMatrix(camera1.projectionMatrix, true) * camera1.worldToCameraMatrix;
        //同时将VP矩阵传值给proj的材质。
        proj.material.SetMatrix("ShadowMatrix", matVP);


    }
    void Update()
    {

    }
    void CreateCameraProjecterMatrix()
    {
        // min starts very low and keeps the largest coordinate seen, while max starts very high
        // and keeps the smallest. After the loop, min - max is the non-negative extent per axis;
        // with an empty list it is -1000000 on each axis.
        Vector3 min = -Vector3.one * 500000;
        Vector3 max = Vector3.one * 500000;
        for (int i = 0; i < CharactorList.Count; i++)
        {
            //由camera坐标系的顶点，建立直角矩形（Unity里用继承于AABB的Bounds来实现）
            //把角色坐标放在世界空间，转到camera坐标系
            Vector3 tmp = camera1.worldToCameraMatrix.MultiplyPoint3x4(CharactorList[i].position);
            //开始代表x,y,z坐标为最远，来做大小比较
            if (tmp.x > min.x) min.x = tmp.x;
            if (tmp.y > min.y) min.y = tmp.y;
            if (tmp.z > min.z) min.z = tmp.z;
            //开始代表x,y,z坐标为最近，来做大小比较
            if (tmp.x < max.x) max.x = tmp.x;
            if (tmp.y < max.y) max.y = tmp.y;
            if (tmp.z < max.z) max.z = tmp.z;
        }

        Vector3 diff = min - max;
        Vector3 diff_notZ = diff;
        diff_notZ.z = 0;
        // The orthographic size comes from the x-y diagonal of the extent: (3, 4) gives 5 and a
        // size of about 2.78. The far plane is the depth extent plus 50.
        float orthoSize = diff_notZ.magnitude;
        camera1.orthographicSize = orthoSize / 1.8f;
        camera1.farClipPlane = diff.z + 50f;
        // Rebuilt after the size and far plane change so that matVP matches the fitted camera.
        matVP = GL.GetGPUProjectionMatrix(camera1.projectionMatrix, true) * camera1.worldToCameraMatrix;
    }





    /// <summary>
    /// The rows hold right, up and look, each normalized as a local copy since Vector3 is a struct.
    /// The last column holds minus their dot products with pos, so pos maps to the origin: with pos
    /// (0, 0, 5) and look (0, 0, 1), ez is -5 and pos ends at z 0. The axes are not made orthogonal
    /// here.
    /// </summary>
    void CreateViewMatrix(ref Matrix4x4 viewMatrix, Vector3 look, Vector3 up, Vector3 right, Vector3 pos)
    {

        look.Normalize();
        up.Normalize();
        right.Normalize();

        float ex = -Vector3.Dot(right, pos);
        float ey = -Vector3.Dot(up, pos);
        float ez = -Vector3.Dot(look, pos);

        viewMatrix.m00 = right.x;
        viewMatrix.m01 = right.y;
        viewMatrix.m02 = right.z;
        viewMatrix.m03 = ex;

        viewMatrix.m10 = up.x;
        viewMatrix.m11 = up.y;
        viewMatrix.m12 = up.z;
        viewMatrix.m13 = ey;

        viewMatrix.m20 = look.x;
        viewMatrix.m21 = look.y;
        viewMatrix.m22 = look.z;
        viewMatrix.m23 = ez;

        viewMatrix.m30 = 0.0f;
        viewMatrix.m31 = 0.0f;
        viewMatrix.m32 = 0.0f;
        viewMatrix.m33 = 1.0f;
    }


    //创建camera的裁剪空间坐标的投影矩阵，用3D图形学中的知识来做
    void CreateOrthogonalProjectMatrix(ref Matrix4x4 projectMatrix, Vector3 v3MaxInViewSpace, Vector3 v3MinInViewSpace)
    {
        // x and y map from [min, max] to [-1, 1]. For x in [-2, 6], fLength is 0.25 and m03 is
        // -0.5, so 6 maps to 1 and -2 to -1. Equal min and max give an infinite scale.
        float fLength = 2.0f / (v3MaxInViewSpace.x - v3MinInViewSpace.x);
        float fHeight = 2.0f / (v3MaxInViewSpace.y - v3MinInViewSpace.y);
        projectMatrix.m00 = fLength;
        projectMatrix.m01 = 0.0f;
        projectMatrix.m02 = 0.0f;
        projectMatrix.m03 = -0.5f * (v3MaxInViewSpace.x + v3MinInViewSpace.x) * fLength;

        projectMatrix.m10 = 0.0f;
        projectMatrix.m11 = fHeight;
        projectMatrix.m12 = 0.0f;
        projectMatrix.m13 = -0.5f * (v3MaxInViewSpace.y + v3MinInViewSpace.y) * fHeight;

        // Depth maps to [0, 1] instead: for z in [1, 11], fDepth is 0.1 and m23 is -0.1, so 1 maps
        // to 0 and 11 to 1.
        float fDepth = 1.0f / (v3MaxInViewSpace.z - v3MinInViewSpace.z);
        projectMatrix.m20 = 0.0f;
        projectMatrix.m21 = 0.0f;
        projectMatrix.m22 = fDepth;
        projectMatrix.m23 = -v3MinInViewSpace.z * fDepth;

        projectMatrix.m30 = 0.0f;
        projectMatrix.m31 = 0.0f;
        projectMatrix.m32 = 0.0f;
        projectMatrix.m33 = 1.0f;
    }



}
