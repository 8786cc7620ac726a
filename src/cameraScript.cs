/*
 * Makes the camera follow the player along z at a fixed offset and by half the player's x
 * displacement. It also widens the field of view as the object tagged Pursuit gets farther from
 * the player.
 */
using DG.Tweening;
using System;
using UnityEngine;

/// <summary>
/// 相机 跟随移动
/// </summary>
public class cameraScript : MonoBehaviour
{
    Vector3 offset;
    GameObject player;
    GameObject pursuit;
    float originalPositionX;
    private float OriginalSize;
    private float maxSize = 45f;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("playerGuadian").transform.Find("Player").gameObject;
        pursuit = GameObject.FindGameObjectWithTag("Pursuit");
        offset = transform.position - player.transform.position;
        OriginalSize = GetComponent<Camera>().fieldOfView;
        originalPositionX = transform.position.x;
    }

    void FixedUpdate()
    {
        // Camera x is its start x plus half of (player x minus 5), so player x 7 gives start plus
        // 1. The camera's y stays fixed.
        if (Math.Abs(player.transform.position.x) >= 4)
        {
            transform.position =
                new Vector3(originalPositionX + (player.transform.position.x - 5) * 0.5f,
                transform.position.y, player.transform.position.z + offset.z);
        }
        else if(Math.Abs(player.transform.position.x) < 4)
        {
            transform.position =
                new Vector3(originalPositionX + (player.transform.position.x - 5) * 0.5f,
                transform.position.y, player.transform.position.z + offset.z);
        }

        // Takes the larger of the x and z gaps. A gap of 8 widens the view to the original angle
        // plus 3, capped at 45 degrees.
        var distance = Math.Max(Math.Abs(player.transform.position.x - pursuit.transform.position.x),
            Math.Abs(player.transform.position.z - pursuit.transform.position.z));
        if(distance > 5)
        {
            GetComponent<Camera>().fieldOfView =
                Math.Min(OriginalSize + (distance - 5) * 1f, maxSize);
        }
        else
        {
            GetComponent<Camera>().fieldOfView = OriginalSize;
        }
        
    }
}
