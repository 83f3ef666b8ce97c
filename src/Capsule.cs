/*
 * A pickup that stands for one hero. At start it deactivates itself if that hero's flag in
 * HeroManager.ACTheroesp1 is already true. The first layer-11 object to enter its trigger claims
 * it: the capsule is parented to that object and registered in its PlayerCtrl. From then on it
 * glides toward that player's capsuleChoosedPos each frame.
 */
using UnityEngine;

public class Capsule : MonoBehaviour
{

    public bool isChoosed;
    public string capsuleName; 
    public float speed = 1f;
    public Vector3 offset = new Vector3(-1f, 1f, 0f);
    public GameObject playerChoosen;
    public PlayerCtrl pcChoosen;

    // Start is called before the first frame update
    void Start()
    {
        // Only the four listed names are checked; a capsule with any other name stays active.
        if (capsuleName == "MyPlayerCapsule" && HeroManager.rt.ACTheroesp1[HeroManager.myplayer] == true)
        {
            gameObject.SetActive(false);
        }
        if (capsuleName == "AndreaCapsule" && HeroManager.rt.ACTheroesp1[HeroManager.andrea] == true)
        {
            gameObject.SetActive(false);
        }
        if (capsuleName == "MagnusCapsule" && HeroManager.rt.ACTheroesp1[HeroManager.magnus] == true)
        {
            gameObject.SetActive(false);
        }
        if (capsuleName == "DanteCapsule" && HeroManager.rt.ACTheroesp1[HeroManager.dante] == true)
        {
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isChoosed == true)
        {
            // MoveTowards never overshoots: at speed 1 and 60 fps the capsule moves about 0.017
            // units per frame until it arrives.
            float step = speed * Time.deltaTime; // calculate distance to move
                                                 // mover a posicion escogido el jugador
            transform.position = Vector3.MoveTowards(transform.position, pcChoosen.capsuleChoosedPos.position, step);
        }
    }

    public void OnTriggerEnter(Collider col)
    {
        // Checking isChoosed stops a second player from taking a capsule that has already been
        // claimed.
        if(col.gameObject.layer == 11 && isChoosed == false)
        {
            playerChoosen = col.gameObject;
            gameObject.transform.parent = playerChoosen.transform;
            pcChoosen = playerChoosen.GetComponent<PlayerCtrl>();
            pcChoosen.haveCapsule = true;
            pcChoosen.capsuleChoosed = this.gameObject;
            pcChoosen.capsuleChoosedName = capsuleName;
            isChoosed = true;

        }

    }


}
