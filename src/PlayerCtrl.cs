using UnityEngine.SceneManagement;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PlayerCtrl : MonoBehaviour {

	public static PlayerCtrl rt;

	//Character Attributes
    public string heroName;
    public string playerName; 
    public Color color;
    public int level;
	public float health;
	public float power;
	public float speed;
    public float stamina;
    //Necessary to compare max values
    public float maxHealth;
    public float maxStamina;

	//Character Movement Speed
	public float speedLevel;

	//Character turn speed in degrees per second
	public float turnAngle = 900f;

	//Character progression variables
	public bool haveCapsule;
    public float staminaLossShoot;
    public float staminaLossMegaShoot;
    public PlayerManager pm;
    public LobbyManager lm;
    private bool isInLobby;
    //Player number
    public string numPlayer;

	//Character start map position in stage
	public Transform startPos;
    public Transform weaponPos;

    public GameObject weapon;

	//Camera reference
	public Camera mainCamera;

	//Character body reference
	public Rigidbody rbody;
	//Character animator reference
	public Animator anim;
    public float staminaUpSpeed = 1f;

	//Ground sensor variables
	public GameObject groundSensor;
	public bool grounded;

	//Capsule Instantiate
	public GameObject capsuleToInstantiate;
	public Transform capsuleStartPos;
	public GameObject capsuleChoosed;
	public string capsuleChoosedName;
	public bool isInConversationZone;
	public bool isInControlsZone;
	private float animSpeed = 4.09f;

	//Movement vector
	private Vector2 userDir = Vector2.zero;
	private Vector3 moveDir = Vector3.zero;
    public Transform capsuleChoosedPos;
    public GameObject capsuleToDestroy;
    public ParticleSystem psMegashoot;
    public bool isInFinishZoneLobby;

    // Use this for initialization
    void Start () {
		rt = this;
        isInLobby = HeroManager.rt.isInLobbyOrNot;
        HeroesDatabase.rt.LoadHero(heroName, playerName);
        //Load Character Attributes from Database
        level = HeroesDatabase.rt.level;
        health = HeroesDatabase.rt.health;
        power = HeroesDatabase.rt.power;
        speed = HeroesDatabase.rt.speed;
        stamina = HeroesDatabase.rt.stamina;
        if (isInLobby)
        {
            lm = GameObject.Find("LobbyManager").GetComponent<LobbyManager>();
            weapon.SetActive(false);
        }
        else
        {
            pm = GameObject.Find("PlayerManager").GetComponent<PlayerManager>();
        }

        //Increment the level speed to better control over the player
        speedLevel = speed * 1.5f / 100f;
		anim.SetFloat ("SpeedLevel", speedLevel);

		//Set the parent to null to enable physics to work fine
		transform.parent = null;

		//Animator component attached to player
		anim = GetComponent<Animator> ();

        //Set true to ground sensor 
		groundSensor.SetActive(true);

		//Get player number
		GetNumPlayer ();
		//Character associate to which player (p1, p2, p3, p4)
		startPos = GameObject.Find ("StartPositions/StartPos" + numPlayer).transform;
        //Camera to player
        GameObject camera = GameObject.FindWithTag("Cam" + numPlayer);
		mainCamera = camera.GetComponentInChildren<Camera>();
        //Maximum stamina
        maxStamina = stamina;
        maxHealth = health;
    }

    /// <summary>
    /// Losing (health at or below zero, or stage time run out) is checked before the all-crystals
    /// win, and CapsuleLeave destroys this object and ends this Update, so losing takes priority in
    /// the same frame.
    /// </summary>
    void Update()
    {
        if (health <= 0)
        {
            CapsuleLeave();
            return;
        }
        if (StageManager.rt.timeStage <= 0)
        {
            CapsuleLeave();
            return;
        }
        // Every hero runs this check, so each live player reaches AllCrystalsTaken once the stage
        // count matches.
        if (StageManager.rt.crystalsHave == StageManager.rt.crystalsMax)
        {
            AllCrystalsTaken();
        }
        // The clamps and hero actions run only in a stage; in the lobby the hero is just kept
        // grounded and can walk.
        if (!isInLobby)
        {
            //If stamina < 0 set to 0
            if (stamina <= 0)
            {
                stamina = 0;
            }
            if (stamina >= maxStamina)
            {
                stamina = maxStamina;
            }
            if (health >= maxHealth)
            {
                health = maxHealth;
            }
            //If it is under limit than increase the stamina
            stamina = Mathf.MoveTowards(stamina, maxStamina, Time.deltaTime * staminaUpSpeed);

            //Input jump character when grounded
            if (Input.GetButtonDown("Jump" + numPlayer) && grounded == true)
            {
                anim.SetBool("Jumping", true);
            }
            //The things below is true when the character is in ground
            if (grounded == false)
            {
                anim.SetBool("Grounded", false);
                anim.SetBool("Jumping", false);
                // While airborne, the capsule spawn point is unparented so it stays where the hero
                // left the ground.
                capsuleStartPos.parent = null;
            }
            else
            {
                //Set true to root motion
                //Set the grounded on the animator to true
                anim.SetBool("Grounded", true);
                anim.applyRootMotion = true;
                // While grounded, the spawn point follows the hero, so a capsule dropped in midair
                // appears over the last ground position.
                capsuleStartPos.position = transform.position;
            }

            //Call the actions corresponding to each character
            if(heroName == ("MyPlayer"))
            {
                MyPlayerActions();
            }
            else if (heroName == ("Dante"))
            {
                DanteActions();
            }
            else if (heroName == ("Andrea"))
            {
                AndreaActions();
            }
            else if (heroName == ("Magnus"))
            {
                MagnusActions();
            }
        }
        else
        {
            //The things below is true when the character is in ground
            //Set true to root motion
            //Set the grounded on the animator to true
            anim.SetBool("Grounded", true);
                anim.applyRootMotion = true;
                capsuleStartPos.position = transform.position;
        }
        //Movement limit based on the camera
        userDir = new Vector2(Input.GetAxis("Horizontal" + numPlayer), Input.GetAxis("Vertical" + numPlayer));
        // With no input, the facing is left as is rather than being turned toward a zero vector.
        if (userDir != Vector2.zero) {
           Vector3 moveDir = (mainCamera.transform.right * userDir.x + mainCamera.transform.forward * userDir.y);
			// Flattening to the ground plane keeps camera pitch from tilting the hero.
			moveDir.y = 0;
			// Turn rate is capped at turnAngle degrees per second; at 900 and 60 fps that is 15
			// degrees per frame.
			this.moveDir = Vector3.RotateTowards (this.moveDir, moveDir, turnAngle * Mathf.Deg2Rad * Time.deltaTime, 1);
			rbody.transform.rotation = Quaternion.LookRotation (this.moveDir);
		}
		if (!isInFinishZoneLobby)
        {
            // Clamping keeps diagonal input from animating faster than straight input: (1, 1) has
            // magnitude 1.41 and becomes 1, so Speed is at most animSpeed.
            anim.SetFloat("Speed", Vector2.ClampMagnitude(userDir, 1).magnitude * animSpeed);
        }
        else
        {
            anim.applyRootMotion = false;
        }

    }
    private void MyPlayerActions()
    {
        //Input shot character
        if (Input.GetButtonDown("Action" + numPlayer) && grounded == true)
        {
            anim.SetBool("Shoot", true);
        }
        //Input stop shot character
        if (Input.GetButtonUp("Action" + numPlayer))
        {
            anim.SetBool("Shoot", false);
        }

        //Input megashoot character
        if (Input.GetButton("SuperAction" + numPlayer) && grounded == true)
        {
            anim.SetBool("Megashoot", true);
        }
        //Input megashoot launch character
        if (Input.GetButtonUp("SuperAction" + numPlayer))
        {
            anim.SetBool("Megashoot", false);
            psMegashoot.Stop();
        }
    }
    private void DanteActions()
    {
        //Input shot character
        if (Input.GetButtonDown("Action" + numPlayer) && grounded == true)
        {
            anim.SetBool("Shoot", true);
        }
        //Input stop shot character
        if (Input.GetButtonUp("Action" + numPlayer))
        {
            anim.SetBool("Shoot", false);
        }

        //Input megashoot character
        if (Input.GetButtonDown("SuperAction" + numPlayer) && grounded == true)
        {
            anim.SetBool("Megashoot", true);
        }
        //Input megashoot launch character
        if (Input.GetButtonUp("SuperAction" + numPlayer))
        {
            anim.SetBool("Megashoot", false);
        }
    }
    private void AndreaActions()
    {
        //Input shot character
        if (Input.GetButtonDown("Action" + numPlayer) && grounded == true)
        {
            anim.SetBool("Shoot", true);
        }
        //Input stop shot character
        if (Input.GetButtonUp("Action" + numPlayer))
        {
            anim.SetBool("Shoot", false);
        }

        //Input megashoot character
        if (Input.GetButtonDown("SuperAction" + numPlayer) && grounded == true)
        {
            anim.SetBool("Megashoot", true);
        }
        //Input megashoot launch character
        if (Input.GetButtonUp("SuperAction" + numPlayer))
        {
            anim.SetBool("Megashoot", false);
            psMegashoot.Stop();
        }
    }
    private void MagnusActions()
    {
        //Input shot character
        if (Input.GetButtonDown("Action" + numPlayer) && grounded == true)
        {
            anim.SetBool("Shoot", true);
        }
        //Input stop shot character
        if (Input.GetButtonUp("Action" + numPlayer))
        {
            anim.SetBool("Shoot", false);
        }

        //Input megashoot character
        if (Input.GetButton("SuperAction" + numPlayer) && grounded == true)
        {
            anim.SetBool("Megashoot", true);
        }
        //Input megashoot launch character
        if (Input.GetButtonUp("SuperAction" + numPlayer))
        {
            anim.SetBool("Megashoot", false);
            psMegashoot.Stop();
        }
    }
    /// <summary>
    /// Public so animation events can turn root motion off.
    /// </summary>
    public void ApplyRootMotionFalse() {
		anim.applyRootMotion = false;
	}

	//Send Information method
	public void Shoot(float powerOfShoot) {
        if (stamina >= staminaLossShoot)
        {
            //Load the bullet prefab
            GameObject fireshot = (GameObject)Instantiate(Resources.Load("Bullet", typeof(GameObject)));
            // Because the projectile has no parent, its local position and rotation equal world
            // space, copied from the weapon mount.
            fireshot.transform.localPosition = weaponPos.position;
            fireshot.transform.localRotation = weaponPos.rotation;
            stamina -= staminaLossShoot;
        }
	}
    public void MegaShoot(float powerOfShoot)
    {
        if (stamina >= staminaLossMegaShoot)
        {
            //Load the bullet prefab
            GameObject fireshot = (GameObject)Instantiate(Resources.Load("MegaBullet", typeof(GameObject)));
            fireshot.transform.localPosition = weaponPos.position;
            fireshot.transform.localRotation = weaponPos.rotation;
            stamina -= staminaLossMegaShoot;
        }
    }
    public void Arrow(float powerOfShoot)
    {
        if (stamina >= staminaLossShoot)
        {
            //Load the arrow prefab
            GameObject fireshot = (GameObject)Instantiate(Resources.Load("Arrow", typeof(GameObject)));
            fireshot.transform.localPosition = weaponPos.position;
            fireshot.transform.localRotation = weaponPos.rotation;
            stamina -= staminaLossShoot;
        }
    }
    public void MegaKick(float powerOfShoot)
    {
        if (stamina >= staminaLossMegaShoot)
        {
            stamina -= staminaLossMegaShoot;
        }
    }
    public void MageShoot(float powerOfShoot)
    {
        if (stamina >= staminaLossShoot)
        {
            //Load the ray prefab
            GameObject fireshot = (GameObject)Instantiate(Resources.Load("MageRay", typeof(GameObject)));
            fireshot.transform.localPosition = weaponPos.position;
            fireshot.transform.localRotation = weaponPos.rotation;
            stamina -= staminaLossShoot;
        }
    }
    public void MageExplosion(float powerOfShoot)
    {
        if (stamina >= staminaLossMegaShoot)
        {
            //Load the explosion prefab
            GameObject fireshot = (GameObject)Instantiate(Resources.Load("MageExplosion", typeof(GameObject)));
            // The explosion spawns at the hero's own position instead of the weapon mount.
            fireshot.transform.localPosition = transform.position;
            fireshot.transform.localRotation = transform.rotation;
            stamina -= staminaLossMegaShoot;
        }
    }

    //The method to character get hit
    public void Hit(float damage)
	{  
		//Character lose health
		health -= damage;
		// Health is not floored here; a negative value is handled by the check at the top of
		// Update.
		anim.SetTrigger ("Hit");
	}

	//Method to get player number
	public void GetNumPlayer()
	{
        //Get the character player number
        if (isInLobby)
        {
            // The player count at the moment this hero starts becomes its input suffix, so heroes
            // must spawn in order.
            numPlayer = lm.players.ToString();
        }
        else
        {
            numPlayer = pm.players.ToString();
        }
		//If it is 0 then is in the first player
		if (numPlayer == "0") {
			numPlayer = "1";
		}
	}
	/// <summary>
	/// This destroys the hero itself; every caller must treat this object as gone afterwards.
	/// </summary>
	public void CapsuleLeave(){
        //Character lose, a capsule is instantiated in the same position, then character is destroyed
        //Check if is only the normal capsule in the map and destroy it and spawn the right capsule of this stage
        capsuleToDestroy = GameObject.FindGameObjectWithTag("Capsule");
        // A generic capsule is removed only when it is the single capsule both planned and present
        // in the stage.
        if (HeroManager.rt.capsulesInThisStage == 1 && HeroManager.rt.capsulesNow == 1 && capsuleToDestroy != null)
        {
            Destroy(capsuleToDestroy);
            HeroManager.rt.capsulesNow--;
        }
        //Spawn the right capsule if was the case
        if (HeroManager.rt.capsulesNow == 0)
        {
            // Only one hero capsule exists at a time; it is placed 5 units above the spawn point,
            // and its prefab path is built from heroName.
            capsuleToInstantiate = Instantiate(Resources.Load("Capsulas/" + heroName + "Capsule", typeof(GameObject))) as GameObject;
            capsuleToInstantiate.transform.position = capsuleStartPos.position + new Vector3(0, 5, 0);
            capsuleToInstantiate.transform.rotation = capsuleStartPos.rotation;
            capsuleToInstantiate.transform.parent = null;
            HeroManager.rt.capsulesNow++;
        }
        PlayerManager.rt.CanvasAppear();
        Destroy(this.gameObject);
	}
	/// <summary>
	/// Both this hero and a carried capsule's hero are marked out, then Finish marks them again and
	/// destroys the hero.
	/// </summary>
	public void AllCrystalsTaken(){
		//The player won
		if (heroName == "MyPlayer") {
            HeroesDatabase.rt.OUTmyplayerp1 = true;
        }
        else if (heroName == "Andrea")
        {
            HeroesDatabase.rt.OUTandreap1 = true;
        }
        else if (heroName == "Dante")
        {
            HeroesDatabase.rt.OUTdantep1 = true;
        }
        else if (heroName == "Magnus")
        {
            HeroesDatabase.rt.OUTmagnusp1 = true;
        }


        if (haveCapsule)
        {
            if (capsuleChoosedName == "MyPlayerCapsule")
            {
                HeroesDatabase.rt.OUTmyplayerp1 = true;
            }
            else if (capsuleChoosedName == "AndreaCapsule")
            {
                HeroesDatabase.rt.OUTandreap1 = true;
            }
            else if (capsuleChoosedName == "DanteCapsule")
            {
                HeroesDatabase.rt.OUTdantep1 = true;
            }
            else if (capsuleChoosedName == "MagnusCapsule")
            {
                HeroesDatabase.rt.OUTmagnusp1 = true;
            }
        }
        HeroManager.rt.AddHeroesLeftToBoolList();
        HeroManager.rt.TakeAllCrystals();
        Finish();
    }
	public void Finish()
    {
        //If this is the highlight character, all the stats of the player go to OUT
        if (heroName == "MyPlayer")
        {
            HeroesDatabase.rt.OUTmyplayerp1 = true;
        }
        else if (heroName == "Andrea")
        {
            HeroesDatabase.rt.OUTandreap1 = true;
        }
        else if (heroName == "Dante")
        {
            HeroesDatabase.rt.OUTdantep1 = true;
        }
        else if (heroName == "Magnus")
        {
            HeroesDatabase.rt.OUTmagnusp1 = true;
        }


        if (haveCapsule)
        {
            if (capsuleChoosedName == "MyPlayerCapsule")
            {
                HeroesDatabase.rt.OUTmyplayerp1 = true;
            }
            else if (capsuleChoosedName == "AndreaCapsule")
            {
                HeroesDatabase.rt.OUTandreap1 = true;
            }
            else if (capsuleChoosedName == "DanteCapsule")
            {
                HeroesDatabase.rt.OUTdantep1 = true;
            }
            else if (capsuleChoosedName == "MagnusCapsule")
            {
                HeroesDatabase.rt.OUTmagnusp1 = true;
            }
            // Handing in a carried capsule takes it off the stage count, which lets CapsuleLeave
            // spawn another.
            HeroManager.rt.capsulesNow--;
        }
        PlayerManager.rt.CanvasAppear();
        Destroy(this.gameObject);
	}
    //Start event bullet of megashoot when the character is charging the bullet
    public void chargeMegashoot()
    {
        psMegashoot.Play();
    }
}
