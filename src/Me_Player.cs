/*
 * Moves the player piece on a unit grid. Start picks the mesh and material from the saved role,
 * and changDirection accepts a 90-degree turn. judgeChangDirectionNow then computes how far the
 * piece must still travel to reach a cell centre. During that approach roleState is WAITING and
 * further turns are ignored; changeDirectEnd then snaps the piece to the centre, applies the
 * stored velocity and reports a turn track to every blockTag object. While the game runs,
 * FixedUpdate lays one default track and scores one point per whole unit travelled on each axis.
 */
using UnityEngine;
using DG.Tweening;

public class Me_Player : MonoBehaviour {
    private Rigidbody rig;
    /// <summary>
    /// Velocity to apply once the pending turn completes; it is built in changDirection and applied
    /// in changeDirectEnd.
    /// </summary>
    private Vector3 vec = new Vector3();
    /// <summary>
    /// Velocity saved by pause and restored by resume.
    /// </summary>
    private Vector3 vec_pause = new Vector3();
    private float speed = 3.0f;
    /// <summary>
    /// Heading of the last accepted turn. Start sets it to DIRECT_UP, matching the +z launch in
    /// PlayUp, and changDirection compares new requests against it to reject repeats and reversals.
    /// </summary>
    private DirectMenu lastDir;

    /// <summary>
    /// Both arrays are indexed with the 1-based role number minus one, so each needs an entry for
    /// every role Saver can return.
    /// </summary>
    public Mesh[] playModels;
    public Material[] playMaterials;
    /// <summary>
    /// Distance moved along x and not yet turned into a track; FixedUpdate spends it in whole
    /// units.
    /// </summary>
    private float value_x;
    private float value_z;
    /// <summary>
    /// Position at the previous physics step, used to measure how far each step moved.
    /// </summary>
    private float last_frame_x;
    private float last_frame_z;
    /// <summary>
    /// Length still to travel to the cell centre before the turn; distance / speed also gives the
    /// rotation time and the delay before changeDirectEnd.
    /// </summary>
    private float distance;
    private Animator ani;
    /// <summary>
    /// WAITING while a turn is pending, END otherwise; changDirection and pause both check it.
    /// </summary>
    private RoleState roleState = RoleState.END;
    private int index = 1;
	// Use this for initialization
	void Start () {

        // A saved role outside 1..playModels.Length is ignored and index keeps its default of 1,
        // so the first model and material are used.
        if (Saver.GetRole() <= playModels.Length &&Saver.GetRole()>=1)
        {
            index = Saver.GetRole();
        }

       
        transform.GetComponent<MeshFilter>().mesh = playModels[index-1];
        transform.GetComponent<MeshRenderer>().material = playMaterials[index-1];
        rig = transform.GetComponent<Rigidbody>();
        lastDir = DirectMenu.DIRECT_UP;
        value_x = 0;
        value_z = 0;
        // Seeding the last-frame position with the start point makes the first FixedUpdate count
        // only real movement, not the offset from the origin.
        last_frame_x = transform.position.x;
        last_frame_z = transform.position.z;
        // The Animator is read from the parent object, so the player must have a parent that
        // carries one.
        ani = transform.parent.gameObject.GetComponent<Animator>();

    }
    int screenshotIndex ;
	// Update is called once per frame
	void Update () {

        // Each press of A saves a screenshot named sreen0.png, sreen1.png and so on;
        // screenshotIndex starts at 0 on every run.
        if (Input.GetKeyDown(KeyCode.A))
        {
            string name = "sreen" + screenshotIndex + ".png";
            ScreenCapture.CaptureScreenshot(name);
            screenshotIndex++;
        }

    }

    void FixedUpdate()
    {
        if ( Singleton<Game>.Instance.state== GameState.Run)
        {
            // Absolute deltas are summed, so movement back and forth also counts toward the next
            // track.
            value_x = value_x + Mathf.Abs(transform.position.x - last_frame_x);
            value_z = value_z + Mathf.Abs(transform.position.z - last_frame_z);
            last_frame_x = transform.position.x;
            last_frame_z = transform.position.z;
            // Only one unit is spent per axis per step, so a step that moves more than one unit
            // lays a single track and keeps the remainder. At 0.06 units per step, the 17th step
            // brings the total to 1.02, lays one track and leaves 0.02.
            if (value_x >= 1)
            {
                value_x = value_x - 1;

                callAddTrack();
            }
            if (value_z >= 1)
            {
                value_z = value_z - 1;
                callAddTrack();
            }
        }
        
    }

    /// <summary>
    /// A turn is ignored while another is pending, when the heading repeats, or for a direct
    /// reversal. An accepted turn stores the new velocity, plays the button sound and starts the
    /// approach.
    /// </summary>
    public void changDirection(DirectMenu dir)
    {
        if (roleState == RoleState.WAITING)
        {
            return;
        }

        if (lastDir == dir ||
            (lastDir == DirectMenu.DIRECT_UP && dir == DirectMenu.DIRECT_DOWN) ||
            (lastDir == DirectMenu.DIRECT_DOWN && dir == DirectMenu.DIRECT_UP) ||
            (lastDir == DirectMenu.DIRECT_LEFT && dir == DirectMenu.DIRECT_RIGHT) ||
            (lastDir == DirectMenu.DIRECT_RIGHT && dir == DirectMenu.DIRECT_LEFT))
        {
            return;
        }
        switch (dir)
        {
            case DirectMenu.DIRECT_UP:
                // Only the horizontal part follows the heading; y is the vertical speed at the
                // moment of the request.
                vec = new Vector3(0, rig.velocity.y, speed);
                break;
            case DirectMenu.DIRECT_LEFT:
                vec = new Vector3(-speed, rig.velocity.y, 0);
                break;
            case DirectMenu.DIRECT_RIGHT:
                vec = new Vector3(speed,rig.velocity.y,0);
                break;
            case DirectMenu.DIRECT_DOWN:
                vec = new Vector3(0, rig.velocity.y, -speed);
                break;
        }
        Singleton<Sound>.Instance.PlayEffect("button_1");
        judgeChangDirectionNow(dir);

    }

    /// <summary>
    /// Predicts the cell the piece would enter after turning to dir. It starts from the truncated
    /// position and moves one cell along the old heading when the first decimal digit shows the
    /// centre is already passed, which is the same choice judgeChangDirectionNow makes. It then
    /// moves one cell along dir. At x = 3.3 moving left and turning up, x becomes 2 and z rises by
    /// one. Returns true if any blockTag object's BlockScript reports an obstacle there.
    /// </summary>
    private bool isHaveObstacle(DirectMenu dir)
    {
        int x =(int) transform.position.x;
        int z = (int)transform.position.z;
        switch (dir)
        {
            case DirectMenu.DIRECT_UP:

                if (lastDir == DirectMenu.DIRECT_LEFT)
                {
                    // This is the first decimal digit of x: 3.7 gives 37 % 10 = 7. A digit below 5
                    // while moving left means this cell's centre is already behind the piece.
                    if (Mathf.Abs((int)(transform.position.x * 10) % 10) < 5)
                    {
                        x--;

                    }

                }

                if (lastDir == DirectMenu.DIRECT_RIGHT)
                {
                    if (Mathf.Abs((int)(transform.position.x * 10) % 10) > 5)
                    {
                        x++;
                    }
                }

                z++;
                break;
            case DirectMenu.DIRECT_LEFT:

                if (lastDir == DirectMenu.DIRECT_DOWN)
                {
                    if (Mathf.Abs((int)(transform.position.z * 10) % 10) < 5)
                    {
                        z--;
                    }
                }

                if (lastDir == DirectMenu.DIRECT_UP)
                {
                    if (Mathf.Abs((int)(transform.position.z * 10) % 10) > 5)
                    {
                        z++;
                    }
                }
                x--;
                break;

            case DirectMenu.DIRECT_RIGHT:

                if (lastDir == DirectMenu.DIRECT_DOWN)
                {
                    if ((int)(transform.position.z * 10) % 10 < 5)
                    {
                        z--;
                    }
                }

                if (lastDir == DirectMenu.DIRECT_UP)
                {
                    if ((int)(transform.position.z * 10) % 10 > 5)
                    {
                        z++;
                    }
                }
                x++;
                break;
            case DirectMenu.DIRECT_DOWN:

                if (lastDir == DirectMenu.DIRECT_LEFT)
                {
                    if ((int)(transform.position.x * 10) % 10 < 5)
                    {
                        x--;
                    }
                }

                if (lastDir == DirectMenu.DIRECT_RIGHT)
                {
                    if ((int)(transform.position.x * 10) % 10 > 5)
                    {
                        x++;
                    }
                }
                z--;
                break;
        }

        // Every object tagged blockTag is searched on each call.
        GameObject[] blocks = GameObject.FindGameObjectsWithTag("blockTag");
        foreach (GameObject block in blocks)
        {

            if (block.GetComponent<BlockScript>().isHasObs(x, z))
            {
                Debug.Log("return有障碍");
                return true;
            }

        }

        return false;
    }

    /// <summary>
    /// Computes how far the piece must still travel along its old heading to reach the centre of
    /// the cell where it turns. It then locks input, rotates, and schedules changeDirectEnd after
    /// distance / speed seconds. Moving left, x = 3.7 gives 0.2 to reach 3.5, while x = 3.3 gives
    /// 0.8 to reach 2.5. Moving right, 3.7 gives 0.8 to reach 4.5, while 3.3 gives 0.2 to reach
    /// 3.5.
    /// </summary>
    private void judgeChangDirectionNow(DirectMenu dir)
    {


        // These are the fractional parts of the position, in [0, 1) for non-negative positions.
        float x = transform.position.x - (int)transform.position.x;
        float z = transform.position.z - (int)transform.position.z;
        distance = 0f;
        switch (dir)
        {
            case DirectMenu.DIRECT_UP:
   
                if (lastDir == DirectMenu.DIRECT_LEFT)
                {
                    if (Mathf.Abs((int)(transform.position.x * 10) % 10) >= 5)
                    {
                        distance = x - 0.5f;

                    }
                    else
                    {
                        distance = x + 0.5f;
                    }

                }
                else if (lastDir == DirectMenu.DIRECT_RIGHT)
                {
                    // Exactly on a centre (digit 5), the right-moving case gives 0.5 - 0.5 = 0, so
                    // the turn uses a zero delay.
                    if (Mathf.Abs((int)(transform.position.x * 10) % 10) > 5)
                    {
                        distance = 1.5f - x;
                    }
                    else
                    {
                        distance = 0.5f - x;
                    }
                }

                break;
            case DirectMenu.DIRECT_LEFT:

                if (lastDir == DirectMenu.DIRECT_DOWN )
                {
                    if (Mathf.Abs((int)(transform.position.z * 10) % 10) >= 5)
                    {
                        distance = z - 0.5f;
                    }
                    else
                    {
                        distance = z + 0.5f;
                    }
                }
                else if (lastDir == DirectMenu.DIRECT_UP)
                {
                    if (Mathf.Abs((int)(transform.position.z * 10) % 10) > 5)
                    {
                        distance = 1.5f - z;
                    }
                    else
                    {
                        distance = 0.5f - z;
                    }
                }
                break;

            case DirectMenu.DIRECT_RIGHT:

                if (lastDir == DirectMenu.DIRECT_DOWN)
                {
                    if (Mathf.Abs((int)(transform.position.z * 10) % 10) >= 5)
                    {
                        distance = z - 0.5f;
                    }
                    else
                    {
                        distance = z + 0.5f;
                    }
                }
                else if (lastDir == DirectMenu.DIRECT_UP)
                {
                    if (Mathf.Abs((int)(transform.position.z * 10) % 10) > 5)
                    {
                        distance = 1.5f - z;
                    }
                    else
                    {
                        distance = 0.5f - z;
                    }
                }
                break;
            case DirectMenu.DIRECT_DOWN:

                if (lastDir == DirectMenu.DIRECT_LEFT)
                {
                    if (Mathf.Abs((int)(transform.position.x * 10) % 10) >= 5)
                    {
                        distance = x - 0.5f;
                    }
                    else
                    {
                        distance = x + 0.5f;
                    }
                }
                else if (lastDir == DirectMenu.DIRECT_RIGHT)
                {
                    if (Mathf.Abs((int)(transform.position.x * 10) % 10) > 5)
                    {
                        distance = 1.5f - x;
                    }
                    else
                    {
                        distance = 0.5f - x;
                    }
                }

                break;
        }
        // WAITING is set before the delay, so changDirection rejects new turns until
        // changeDirectEnd runs. lastDir updates now, while the rigidbody still moves along the old
        // heading.
        roleState = RoleState.WAITING;
        lastDir = dir;
        switch (lastDir)
        {
            case DirectMenu.DIRECT_UP:

                // The tween lasts as long as the approach, and Ease.InExpo puts most of the
                // rotation near its end, close to the moment the velocity changes.
                transform.DORotate(new Vector3(0, +90, transform.rotation.z), distance / speed).SetEase(Ease.InExpo);
                
                break;
            case DirectMenu.DIRECT_LEFT:
                transform.DORotate(new Vector3(0, 0, transform.rotation.z), distance / speed).SetEase(Ease.InExpo);
                break;
            case DirectMenu.DIRECT_RIGHT:
                transform.DORotate(new Vector3(0, 180, transform.rotation.z), distance / speed).SetEase(Ease.InExpo);
                break;
            case DirectMenu.DIRECT_DOWN:
                transform.DORotate(new Vector3(0, 270, transform.rotation.z), distance / speed).SetEase(Ease.InExpo);
                break;
            default:
                Debug.Log("方向异常");
                break;
        }

        // The string-based Invoke runs changeDirectEnd on this component after the delay, measured
        // in scaled game time.
        Invoke("changeDirectEnd", distance / speed);

    }


    /// <summary>
    /// Completes a turn. It restarts the animation if a collision stopped it, snaps to the cell
    /// centre, and maps lastDir to a track type. It then applies vec, unlocks input and reports the
    /// turn track at the snapped cell.
    /// </summary>
    private void changeDirectEnd()
    {
        // ani.speed is 0 after OnCollisionEnter or PlayerDead, so a turn made after hitting a wall
        // also restarts the run animation.
        if (ani.speed == 0)
        {
            ani.SetInteger("speed", 1);
            ani.speed = 1;
        }
        TrackType type = TrackType.TRACK_DEFULT;
        CalibrationCoordinate();
        switch (lastDir)
        {
            case DirectMenu.DIRECT_UP:
                
                type = TrackType.TRACK_UP;
                
                break;
            case DirectMenu.DIRECT_LEFT:
              
                type = TrackType.TRACK_LEFT;
              
                break;
            case DirectMenu.DIRECT_RIGHT:
                
                type = TrackType.TRACK_RIGHT;
                break;
            case DirectMenu.DIRECT_DOWN:
               
                type = TrackType.TRACK_DOWN;
                break;
            default:
                Debug.Log("方向异常");
                break;
        }

        // vec was built when the turn was requested, from the speed in effect then. It replaces
        // whatever velocity the piece had during the approach.
        rig.velocity = vec;
        roleState = RoleState.END;

        // The position here is a cell centre such as 4.5, which the int casts in addTracks2 turn
        // into cell 4.
        addTracks2(transform.position.x, transform.position.z, type);

        
    }

    /// <summary>
    /// Both track helpers act only while the state is Run, and they pass the truncated position to
    /// every blockTag object. addTracks is called with TRACK_DEFULT for straight runs; addTracks2
    /// uses addTrack2 and is called with the turn type.
    /// </summary>
    void addTracks(float x, float z,TrackType type)
    {
        if (Singleton<Game>.Instance.state == GameState.Run)
        {
            GameObject[] blocks = GameObject.FindGameObjectsWithTag("blockTag");
            foreach (GameObject block in blocks)
            {

                block.GetComponent<BlockScript>().addTrack((int)x, (int)z, type);

            }
        }
        
    }

    void addTracks2(float x, float z, TrackType type)
    {
        if (Singleton<Game>.Instance.state == GameState.Run)
        {
            GameObject[] blocks = GameObject.FindGameObjectsWithTag("blockTag");
            foreach (GameObject block in blocks)
            {

                block.GetComponent<BlockScript>().addTrack2((int)x, (int)z, type);

            }
        }

    }

    /// <summary>
    /// Scores one point per whole unit travelled and lays a default track at the current cell.
    /// </summary>
    void callAddTrack()
    {
        Singleton<Utilities>.Instance.UpdateScore(1);
        addTracks(transform.position.x, transform.position.z, TrackType.TRACK_DEFULT);
    }

    /// <summary>
    /// Starts the run along +z at speed, matching the initial DIRECT_UP heading, and starts the
    /// background music and jump animation.
    /// </summary>
    public void PlayUp()
    {
        rig.velocity = new Vector3(0, 0, speed);
        Singleton<Sound>.Instance.PlayBg("bg_music");
        ani.Play("jump", 0);
        ani.SetInteger("speed", 1);
        ani.speed = 1;
        


    }

    /// <summary>
    /// Freezes the piece: the animator is paused, and a kinematic rigidbody is no longer moved by
    /// physics.
    /// </summary>
    public void PlayerDead()
    {
        ani.speed = 0;
        rig.isKinematic = true;
        rig.velocity = Vector3.zero;
        
    }


    void CalibrationCoordinate()
    {
        // Truncation picks the cell and adding 0.5 gives its centre, so (3.7, y, 2.2) becomes
        // (3.5, y, 2.5) with y kept.
        transform.position = new Vector3((int)transform.position.x + 0.5f, transform.position.y, (int)transform.position.z + 0.5f);
    }

    
    /// <summary>
    /// Any collision during Run stops the player at its cell centre. The distance counters reset, and
    /// the last-frame positions move to the centre, so neither the stop nor the snap lays a track.
    /// </summary>
    void OnCollisionEnter(Collision collisionInfo)
    {
       
            if (Singleton<Game>.Instance.state == GameState.Run)
            {
                Debug.Log("撞墙了");
                ani.SetInteger("speed", 0);
                // changeDirectEnd checks for an animator speed of 0 to restart the animation on
                // the next turn.
                ani.speed = 0;
                rig.velocity = Vector3.zero;
                CalibrationCoordinate() ;
                value_x = 0;
                value_z = 0;
                last_frame_x = transform.position.x;
                last_frame_z = transform.position.z;
            }

       

    }
    void OnTriggerEnter(Collider collider)
    {
        if (Singleton<Game>.Instance.state == GameState.Run)
        {
            // Each coin adds one coin through Utilities and is destroyed 0.2 s later.
            if (collider.tag == "Coin")
            {
                Singleton<Sound>.Instance.PlayEffect("collect_coin");
                Singleton<Utilities>.Instance.UptateCoin(1);
                Destroy(collider.gameObject, 0.2f);
            }
            else if (collider.tag == "ReduceSpeed")
            {
                Singleton<Sound>.Instance.PlayEffect("collect_slow_coin");
                Destroy(collider.gameObject, 0.2f);
                // The slow-down item is forwarded to the object tagged Pursuit, which must exist
                // and carry pursuitScript.
                GameObject.FindGameObjectWithTag("Pursuit").GetComponent<pursuitScript>().ReduceSpeed();
            }
        }
       
    }
    void OnTriggerExit(Collider collider)
    {

    }


    /// <summary>
    /// Retries every 0.01 s until roleState is END, then saves the velocity and stops the piece.
    /// During a turn the velocity is left alone, so changeDirectEnd can still apply vec.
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
