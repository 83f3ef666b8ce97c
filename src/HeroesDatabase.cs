/*
 * Survives scene loads and holds hero unlock state for each player slot, escape flags for player
 * 1, and base stats and levels for the four heroes. LoadHero turns a hero's base stats and level
 * into the current stats. HeroManager reads and rewrites the player 1 flags and the levels at the
 * end of a stage.
 */
using UnityEngine;

public class HeroesDatabase : MonoBehaviour
{
    public static HeroesDatabase rt = null;


    /// <summary>
    /// One ACT flag per hero for each player slot p1 to p4. MyPlayer starts set for every slot, and
    /// Andrea also starts set for p1.
    /// </summary>
    public bool ACTmyplayerp1=true;
    public bool ACTandreap1 = true;
    public bool ACTmagnusp1;
    public bool ACTdantep1;
    /// <summary>
    /// OUT flags exist only for p1. HeroManager copies them in its Start and then resets them all
    /// to false.
    /// </summary>
    public bool OUTmyplayerp1;
    public bool OUTandreap1;
    public bool OUTmagnusp1;
    public bool OUTdantep1;
    public string heroActive1 = string.Empty;
    public bool ACTmyplayerp2 = true;
    public bool ACTandreap2;
    public bool ACTmagnusp2;
    public bool ACTdantep2;
    public bool ACTmyplayerp3 = true;
    public bool ACTandreap3;
    public bool ACTmagnusp3;
    public bool ACTdantep3;
    public bool ACTmyplayerp4 = true;
    public bool ACTandreap4;
    public bool ACTmagnusp4;
    public bool ACTdantep4;



    /// <summary>
    /// Stats of the hero loaded last, written by LoadHero and hidden in the Inspector.
    /// </summary>
    [HideInInspector] public int level;
    [HideInInspector] public float health;
    [HideInInspector] public float power;
    [HideInInspector] public float speed;
    [HideInInspector] public float stamina;
    /// <summary>
    /// Base stats and level per hero. HeroManager adds 1 to a level or resets it to 1, and LoadHero
    /// adds the level to each base stat.
    /// </summary>
    public int levelMyPlayer;
    public float healthMyPlayer;
    public float powerMyPlayer;
    public float speedMyPlayer;
    public float staminaMyPlayer;
    public int levelAndrea;
    public float healthAndrea;
    public float powerAndrea;
    public float speedAndrea;
    public float staminaAndrea;
    public int levelMagnus;
    public float healthMagnus;
    public float powerMagnus;
    public float speedMagnus;
    public float staminaMagnus;
    public int levelDante;
    public float healthDante;
    public float powerDante;
    public float speedDante;
    public float staminaDante;



    void Awake()
    {
        // A copy that wakes while the kept instance lives is destroyed; otherwise this one becomes
        // rt and is kept across loads.
        if (rt != null)
        {
            Destroy(this.gameObject);
            return;
        }
        rt = this;
        DontDestroyOnLoad(this.gameObject);
    }



    /// <summary>
    /// Calls LoadHeroFromDatabase, then picks the branch whose name matches exactly and sets level
    /// and the four stats to base plus level, each capped at 99. For example, powerAndrea 95 with
    /// levelAndrea 6 gives 101, which is stored as 99. An unknown name leaves the earlier values in
    /// place, and no lower bound is applied.
    /// </summary>
    public void LoadHero(string heroName , string playerName)
    {
        LoadHeroFromDatabase(heroName , playerName);
        if (heroName == "MyPlayer")
        {
            level = levelMyPlayer;
            health = healthMyPlayer + level;
            if (health>99)
            {
                health = 99;
            }
            power = powerMyPlayer + level;
            if (power > 99)
            {
                power = 99;
            }
            speed = speedMyPlayer + level;
            if (speed > 99)
            {
                speed = 99;
            }
            stamina = staminaMyPlayer + level;
            if (stamina > 99)
            {
                stamina = 99;
            }

        }
        if (heroName == "Andrea")
        {
            level = levelAndrea;
            health = healthAndrea + level;
            if (health > 99)
            {
                health = 99;
            }
            power = powerAndrea + level;
            if (power > 99)
            {
                power = 99;
            }
            speed = speedAndrea + level;
            if (speed > 99)
            {
                speed = 99;
            }
            stamina = staminaAndrea + level;
            if (stamina > 99)
            {
                stamina = 99;
            }
        }
        if (heroName == "Magnus")
        {
            level = levelMagnus;
            health = healthMagnus + level;
            if (health > 99)
            {
                health = 99;
            }
            power = powerMagnus + level;
            if (power > 99)
            {
                power = 99;
            }
            speed = speedMagnus + level;
            if (speed > 99)
            {
                speed = 99;
            }
            stamina = staminaMagnus + level;
            if (stamina > 99)
            {
                stamina = 99;
            }
        }
        if (heroName == "Dante")
        {
            level = levelDante;
            health = healthDante + level;
            if (health > 99)
            {
                health = 99;
            }
            power = powerDante + level;
            if (power > 99)
            {
                power = 99;
            }
            speed = speedDante + level;
            if (speed > 99)
            {
                speed = 99;
            }
            stamina = staminaDante + level;
            if (stamina > 99)
            {
                stamina = 99;
            }
        }

    }

  
    public void LoadHeroFromDatabase(string heroNameToLoad , string playerNameToLoad)
    {

    }
    
}
