/*
 * Drives one split-screen camera rig. Each frame it looks up the hero tagged "Player" plus
 * numPlayer, falling back to the StartPosCamera object when none exists. It then sets the child
 * Camera's viewport from the player count, which comes from LobbyManager in the lobby and
 * PlayerManager elsewhere. FixedUpdate turns the rig with the RotateR and RotateL axes and
 * smooth-damps it toward the target plus offset. Start reads HeroManager.rt, so a HeroManager must
 * have run Awake first.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour
{
    public GameObject target;
    public PlayerManager pm;
    public LobbyManager lm;
    /// <summary>
    /// Copied once in Start; it decides which manager supplies the player count for the rest of the
    /// rig's life.
    /// </summary>
    bool isInLobby;
    public Camera mainCamera;
    public GameObject startPosCamera;

    public Vector3 offset;
    private Vector3 refDamp;

    public float mainCameralocalPositionZ=0.131f;

    public float mainCameralocalPositionY=0.52f;

    public float mainCameralocalPositionX;
    public float moveDampAlways = 20;
    public float speedRotation = 1.0f;

    /// <summary>
    /// GetNumPlayer overwrites this at the end of Start, so the Inspector value only affects the
    /// target lookup made before that call.
    /// </summary>
    public string numPlayer;

    void Start()
    {
        // This lookup still uses the Inspector value of numPlayer. Update repeats it, and the
        // StartPosCamera fallback, with the final number.
        target = GameObject.FindWithTag("Player"+numPlayer);
        mainCamera = gameObject.GetComponentInChildren<Camera>();
        isInLobby = HeroManager.rt.isInLobbyOrNot;
        if (isInLobby)
        {
            lm = GameObject.Find("LobbyManager").GetComponent<LobbyManager>();
        }
        else
        {
            pm = GameObject.Find("PlayerManager").GetComponent<PlayerManager>();
        }
        // Must run after lm or pm is assigned, because it reads the player count from one of them.
        GetNumPlayer();
    }


    void Update()
    {
            // Searching every frame picks up a hero that spawns or is replaced later, at the cost
            // of a tag search per frame.
            target = GameObject.FindWithTag("Player" + numPlayer);
            if (target==null)
            {
                startPosCamera = GameObject.Find("StartPosCamera" + numPlayer);
                target = startPosCamera;
            }
        

        // Rect is (x, y, width, height) in viewport fractions, with the origin at the bottom left.
        // With two players, 1 is on top and 2 below. With three, 1 is top-left, 3 is top-right and
        // 2 spans the bottom. With four, the order is 1 top-left, 2 bottom-left, 3 top-right and 4
        // bottom-right. Any count and number pair not listed leaves the rect unchanged.
        if (isInLobby)
        {
            if (lm.players == 1 && numPlayer == "1")
            {
                mainCamera.rect = new Rect(0f, 0f, 1f, 1f);
            }
            else if (lm.players == 2 && numPlayer == "1")
            {
                mainCamera.rect = new Rect(0f, .5f, 1f, .5f);
            }
            else if (lm.players == 2 && numPlayer == "2")
            {
                mainCamera.rect = new Rect(0f, 0f, 1f, .5f);
            }
            else if (lm.players == 3 && numPlayer == "1")
            {
                mainCamera.rect = new Rect(0f, .5f, .5f, .5f);
            }
            else if (lm.players == 3 && numPlayer == "2")
            {
                mainCamera.rect = new Rect(0f, 0f, 1f, .5f);
            }
            else if (lm.players == 3 && numPlayer == "3")
            {
                mainCamera.rect = new Rect(.5f, .5f, .5f, .5f);
            }
            else if (lm.players == 4 && numPlayer == "1")
            {
                mainCamera.rect = new Rect(0f, .5f, .5f, .5f);
            }
            else if (lm.players == 4 && numPlayer == "2")
            {
                mainCamera.rect = new Rect(0f, 0f, .5f, .5f);
            }
            else if (lm.players == 4 && numPlayer == "3")
            {
                mainCamera.rect = new Rect(.5f, .5f, .5f, .5f);
            }
            else if (lm.players == 4 && numPlayer == "4")
            {
                mainCamera.rect = new Rect(.5f, 0f, .5f, .5f);
            }
        }
        else
        {
            if (pm.players == 1 && numPlayer == "1")
            {
                mainCamera.rect = new Rect(0f, 0f, 1f, 1f);
            }
            else if (pm.players == 2 && numPlayer == "1")
            {
                mainCamera.rect = new Rect(0f, .5f, 1f, .5f);
            }
            else if (pm.players == 2 && numPlayer == "2")
            {
                mainCamera.rect = new Rect(0f, 0f, 1f, .5f);
            }
            else if (pm.players == 3 && numPlayer == "1")
            {
                mainCamera.rect = new Rect(0f, .5f, .5f, .5f);
            }
            else if (pm.players == 3 && numPlayer == "2")
            {
                mainCamera.rect = new Rect(0f, 0f, 1f, .5f);
            }
            else if (pm.players == 3 && numPlayer == "3")
            {
                mainCamera.rect = new Rect(.5f, .5f, .5f, .5f);
            }
            else if (pm.players == 4 && numPlayer == "1")
            {
                mainCamera.rect = new Rect(0f, .5f, .5f, .5f);
            }
            else if (pm.players == 4 && numPlayer == "2")
            {
                mainCamera.rect = new Rect(0f, 0f, .5f, .5f);
            }
            else if (pm.players == 4 && numPlayer == "3")
            {
                mainCamera.rect = new Rect(.5f, .5f, .5f, .5f);
            }
            else if (pm.players == 4 && numPlayer == "4")
            {
                mainCamera.rect = new Rect(.5f, 0f, .5f, .5f);
            }
        }
        // The local position is reapplied every frame, so Inspector edits to these three values
        // take effect at once.
        mainCamera.transform.localPosition = new Vector3(mainCameralocalPositionX, mainCameralocalPositionY, mainCameralocalPositionZ);
    }


    void FixedUpdate()
    {
        // The thresholds ignore small stick movement. Each step turns the rig 1.5 degrees times
        // speedRotation about world Y.
        if (Input.GetAxis("RotateR" + numPlayer) < -0.5)
        {
            transform.Rotate(0, -1.5f * speedRotation, 0, Space.World);
        }

        if (Input.GetAxis("RotateL" + numPlayer) > 0.5)
        {
            transform.Rotate(0, 1.5f * speedRotation, 0, Space.World);
        }

        
        // With no target, the rig damps toward the world origin plus nothing, that is toward (0,
        // 0, 0).
        Vector3 cameraPosNow = new Vector3();
        if (target!=null)
        {
            cameraPosNow = target.transform.position + offset;
        }
        
        // Inside FixedUpdate, Time.deltaTime is the fixed step. With a 0.02 s step and
        // moveDampAlways 20, the smoothing time is 0.4 s.
        transform.position = Vector3.SmoothDamp(transform.position, cameraPosNow, ref refDamp, moveDampAlways * Time.deltaTime);
    }



    /// <summary>
    /// Sets numPlayer to the current player count as text, so a count of 3 gives "3". A count of 0
    /// is mapped to "1", so the rig always has a valid number.
    /// </summary>
    public void GetNumPlayer()
    {
        if (isInLobby)
        {
            numPlayer = lm.players.ToString();
        }
        else
        {
            numPlayer = pm.players.ToString();
        }

        if (numPlayer == "0")
        {
            numPlayer = "1";
        }
    }

}
