/*
 * Moves the chaser on the same grid the player uses. PlayUp starts it along +z after one second,
 * and each trigger tile tagged trackUp, trackDown, trackLeft or trackRight makes it turn. The tile
 * is then retagged trackEnd so it acts only once. A turn runs like the player's: roleState is
 * WAITING during the approach, then changeDirectEnd snaps the chaser to the centre and applies the
 * new velocity. Speed changes asked for mid-turn wait in adjustSpeed until the turn ends. Touching
 * the Player ends the game.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Chaser that turns on the track tiles the player lays and switches between minSpeed, normalSpeed
/// and maxSpeed.
/// </summary>
public class pursuitScript : MonoBehaviour {
    private Rigidbody rig;
    /// <summary>
    /// The Player child of playerGuadian, found once in Start. FixedUpdate reads its z, and a catch
    /// calls its PlayerDead.
    /// </summary>
    private GameObject player;
    /// <summary>
    /// Current speed, only ever normalSpeed, minSpeed or maxSpeed; each switch rescales the
    /// velocity by new speed / old speed.
    /// </summary>
    private float speed = 3.3f;
    private float normalSpeed = 3.3f;
    private float maxSpeed = 5;
    private float minSpeed = 1;
    /// <summary>
    /// Seconds a slow-down or boost lasts before NormalSpeed is called.
    /// </summary>
    private float duration = 1f;
    private Vector3 vec = new Vector3();
    private DirectMenu currentDir;
    private Vector3 vec_pause = new Vector3();
    private RoleState roleState = RoleState.END;
    private float distance;
    /// <summary>
    /// Speed change deferred until the turn ends: 0 none, 1 back to normal, 2 slow, 3 boost. A
    /// later request overwrites an earlier one.
    /// </summary>
    private int adjustSpeed = 0;
    /// <summary>
    /// Added to every heading angle, so for the same heading the chaser faces opposite to the
    /// player: UP is 270 here against 90 for the player.
    /// </summary>
    int offsetRotation = 180;
	// Use this for initialization
	void Start () {
        player = GameObject.Find("playerGuadian").transform.Find("Player").gameObject;
        rig = transform.GetComponent<Rigidbody>();


        currentDir = DirectMenu.DIRECT_UP;
    }



    void FixedUpdate()
    {
        if (Singleton<Game>.Instance.state == GameState.Run)
        {
            // Boosts only when the z gap is at least 8 units, the chaser is at normal speed and it
            // is not turning. For example, the player at z 20 and the chaser at z 11.5 trigger it.
            // The x gap is not considered.
            if (Mathf.Abs(player.transform.position.z - transform.position.z) >= 8f &&
                speed == normalSpeed && roleState == RoleState.END)
            {
                AddSpeed();
            }
        }
    }
    
    /// <summary>
    /// Accepts any heading, including a repeat or a reversal, and builds the velocity from the
    /// current speed with zero y.
    /// </summary>
    public void changDirection(DirectMenu dir)
    {
        switch (dir)
        {
            case DirectMenu.DIRECT_UP:
                vec = new Vector3(0, 0, speed);
                break;
            case DirectMenu.DIRECT_LEFT:
                vec = new Vector3(-speed, 0, 0);
                break;
            case DirectMenu.DIRECT_RIGHT:
                vec = new Vector3(speed, 0, 0);
                break;
            case DirectMenu.DIRECT_DOWN:
                vec = new Vector3(0, 0, -speed);
                break;
        }

        currentDir = dir;
        changeDirectionNow();

    }

    /// <summary>
    /// The approach length is the shorter of frac + 0.5 and 1.5 - frac, where frac is the
    /// fractional part of x for UP and DOWN and of z for LEFT and RIGHT. For frac 0.3 this is
    /// min(0.8, 1.2) = 0.8, and for 0.7 it is min(1.2, 0.8) = 0.8. It equals 1 - |frac - 0.5|, so
    /// for non-negative positions it lies in [0.5, 1] and the delayed branch is taken.
    /// </summary>
    private void changeDirectionNow()
    {
        distance = 0;
        float x = transform.position.x - (int)transform.position.x;
        float z = transform.position.z - (int)transform.position.z;
        switch (currentDir)
        {
            case DirectMenu.DIRECT_UP:
                distance = Mathf.Min((x + 0.5f), (1.5f - x));
                break;
            case DirectMenu.DIRECT_LEFT:
                distance = Mathf.Min((z + 0.5f), (1.5f - z));
                break;
            case DirectMenu.DIRECT_RIGHT:
                distance = Mathf.Min((z + 0.5f), (1.5f - z));
                break;
            case DirectMenu.DIRECT_DOWN:            
                distance = Mathf.Min((x + 0.5f), (1.5f - x));
                break;
            default:
                break;
        }
        // A zero distance completes the turn at once instead of through Invoke.
        if(distance!=0)
        {
            roleState = RoleState.WAITING;
            Invoke("changeDirectEnd", distance / speed);
        }
        else
        {
            changeDirectEnd();
            Debug.Log("333333333333333333333距离是0");
        }
        

        // The rotation starts after the branch above, so with zero distance it begins once
        // changeDirectEnd has already set the new velocity.
        switch (currentDir)
        {
            case DirectMenu.DIRECT_UP:
                transform.DORotate(new Vector3(0, 90 + offsetRotation, transform.rotation.z), distance / speed).SetEase(Ease.InExpo);
              
                break;
            case DirectMenu.DIRECT_LEFT:              
                transform.DORotate(new Vector3(0, 0 +offsetRotation, transform.rotation.z), distance / speed).SetEase(Ease.InExpo);
                break;
            case DirectMenu.DIRECT_RIGHT:                
                transform.DORotate(new Vector3(0, 180 + offsetRotation, transform.rotation.z), distance / speed).SetEase(Ease.InExpo);
                break;
            case DirectMenu.DIRECT_DOWN:                
                transform.DORotate(new Vector3(0, 270 + offsetRotation, transform.rotation.z), distance / speed).SetEase(Ease.InExpo);
                break;
        }  



    }

    /// <summary>
    /// Zeroes the velocity, snaps x to the cell centre for UP and DOWN or z for LEFT and RIGHT,
    /// applies vec and ends the turn. Then any deferred speed change is applied.
    /// </summary>
    private void changeDirectEnd()
    {
        rig.velocity = Vector3.zero;
        switch (currentDir)
        {
            case DirectMenu.DIRECT_UP:
                transform.position = new Vector3((int)transform.position.x + 0.5f, transform.position.y, transform.position.z);
                rig.velocity = vec;//扭转速度
                roleState = RoleState.END;
                break;
            case DirectMenu.DIRECT_LEFT:              
               
                transform.position = new Vector3(transform.position.x, transform.position.y, (int)transform.position.z + 0.5f);
                rig.velocity = vec;
                roleState = RoleState.END;
                break;
            case DirectMenu.DIRECT_RIGHT:              
                
                transform.position = new Vector3(transform.position.x, transform.position.y, (int)transform.position.z + 0.5f);
                rig.velocity = vec;
                roleState = RoleState.END;
                break;
            case DirectMenu.DIRECT_DOWN:
              
                transform.position = new Vector3((int)transform.position.x + 0.5f, transform.position.y, transform.position.z);
                rig.velocity = vec;
                roleState = RoleState.END;
                break;
            default:
                Debug.Log("不该出现的情况");
                break;
        }



        if (adjustSpeed!=0)
        {
            switch (adjustSpeed)
            {
                case 1:
                    // Dividing by the old speed and multiplying by the new keeps the direction:
                    // (0, 0, 3.3) / 3.3 * 1 = (0, 0, 1).
                    rig.velocity=rig.velocity /speed*normalSpeed;
                    speed = normalSpeed;
                    break;
                case 2:
                    rig.velocity = rig.velocity / speed * minSpeed;
                    speed = minSpeed;
                    // Slowing and boosting each schedule a return to normal after duration.
                    Invoke("NormalSpeed", duration);
                    break;
                case 3:
                    rig.velocity = rig.velocity / speed * maxSpeed;
                    speed = maxSpeed;
                    Invoke("NormalSpeed", duration);
                    break;
            }

            adjustSpeed = 0;

        }

    }

    void OnTriggerEnter(Collider collider)
    {
        if (Singleton<Game>.Instance.state == GameState.Run)
        {
           
            if (collider.tag == "ReduceSpeed")
            {
           
                Destroy(collider.gameObject);
                ReduceSpeed();

            }
            else if (collider.tag == "trackUp")
            {
                // Retagging first means the same tile cannot turn the chaser again.
                collider.tag = "trackEnd";
                changDirection(DirectMenu.DIRECT_UP);

            }
            else if (collider.tag == "trackDown")
            {
                collider.tag = "trackEnd";
                changDirection(DirectMenu.DIRECT_DOWN);
            }
            else if (collider.tag == "trackLeft")
            {
                collider.tag = "trackEnd";
                changDirection(DirectMenu.DIRECT_LEFT);
            }
            else if (collider.tag == "trackRight")
            {
                collider.tag = "trackEnd";
                changDirection(DirectMenu.DIRECT_RIGHT);
            }
        }

    }

    void OnCollisionEnter(Collision collisionInfo)
    {
        if (Singleton<Game>.Instance.state == GameState.Run)
        {
            if (collisionInfo.collider.tag == "Player")
            {
                // The state changes to End first, so later collisions and triggers, which all
                // check for Run, are ignored.
                Singleton<Game>.Instance.ChangeState(GameState.End);
                rig.velocity = Vector3.zero;
                player.GetComponent<Me_Player>().PlayerDead();
                // The shake lasts 0.8 s, and deathAfter runs when it completes.
                Camera.main.DOShakePosition(0.8f, new Vector3(0.6f, 0.2f, 0.4f), 120, 90).OnComplete(deathAfter);
                Singleton<Sound>.Instance.PlayEffect("game_lose");
            }
        }
        


    }
    void deathAfter()
    {
       
        MVC.SendEvent("E_GameOver", null);
    }

    public void PlayUp()
    {
        // The chaser starts one second after the call.
        Invoke("startPursuit", 1f);
    }

    void startPursuit()
    {
        rig.velocity = new Vector3(0, 0, speed);
    }

    /// <summary>
    /// The slow-down is applied now if the chaser is not turning, otherwise it is stored as
    /// adjustSpeed 2 for changeDirectEnd. Either way, NormalSpeed follows duration seconds after it
    /// takes effect.
    /// </summary>
    public void ReduceSpeed()
    {
        if (roleState != RoleState.END)
        {
            adjustSpeed = 2;
        }
        else
        {
            rig.velocity = rig.velocity / speed * minSpeed;
            speed = minSpeed;
            Invoke("NormalSpeed", duration);
        }
      
    }

    void AddSpeed()
    {
        if (roleState != RoleState.END)
        {
            adjustSpeed = 3;
        }
        else
        {
            rig.velocity = rig.velocity / speed * maxSpeed;
            speed = maxSpeed;
            Invoke("NormalSpeed", duration);
        }
      
    }

    /// <summary>
    /// If a turn is pending when the timer fires, the return to normal is deferred as adjustSpeed
    /// 1.
    /// </summary>
    void NormalSpeed()
    {
        if (roleState != RoleState.END)
        {
            adjustSpeed = 1;
        }
        else
        {
          
             rig.velocity = rig.velocity / speed * normalSpeed;
                speed = normalSpeed;
         
        }
        
    }


    /// <summary>
    /// Retries every 0.01 s until no turn is pending, then saves the velocity and stops the chaser.
    /// </summary>
    private void pause()
    {
        if (roleState == RoleState.END)
        {
            vec_pause = rig.velocity;
            rig.velocity = Vector3.zero;
        }
        else
        {
            Invoke("pause", 0.01f);
        }
       
    }

    private void resume()
    {
        // A pause asked during a turn is still waiting, since Invoke stands still while time is stopped: it is
        // dropped and the velocity was never zeroed.
        if (IsInvoking("pause"))
        {
            CancelInvoke("pause");
            return;
        }
        rig.velocity = vec_pause;

    }
}
