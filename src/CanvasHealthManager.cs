/*
 * Keeps the first player's HUD in step with the active hero. Each frame, once heroActive1 is set,
 * it shows that hero's portrait, copies the hero counters from HeroManager, and fills the health
 * and stamina bars from the PlayerCtrl tagged Player1. OnEnable hides all four portraits. Then,
 * 0.1 s later, SetMaxStamina takes the values read so far as the maximum bars.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasHealthManager : MonoBehaviour
{

    public GameObject myPlayerHealth;
    public GameObject andreaHealth;
    public GameObject danteHealth;
    public GameObject magnusHealth;
    public Text txtheroesLeft;
    public Text txtheroesOut;
    public PlayerCtrl pc;
    public Image imgHeroHealth;
    public Image imgHeroStamina;
    public Image imgHeroHealthMax;
    public Image imgHeroStaminaMax;
    public float heroHealth;
    public float heroStamina;
    public float heroMaxHealth;
    public float heroMaxStamina;


    void OnEnable()
    {
        // Reseteo
        myPlayerHealth.SetActive(false);
        andreaHealth.SetActive(false);
        danteHealth.SetActive(false);
        magnusHealth.SetActive(false);

        // solucioncita del bug de la stamina max que toma MAL los datos, esperemos que funcione :S
        Invoke("SetMaxStamina",0.1f);

    }


    void Update()
    {
        // Nothing is shown or read until a hero name is set. A name other than the four listed
        // shows no portrait but still updates the bars.
        if (HeroesDatabase.rt.heroActive1 != string.Empty)
        {
            if (HeroesDatabase.rt.heroActive1 == "MyPlayer")
            {
                // Portraits are only switched on here; the only place that switches them off is
                // OnEnable.
                myPlayerHealth.SetActive(true);
            }
            if (HeroesDatabase.rt.heroActive1 == "Andrea")
            {
                andreaHealth.SetActive(true);
            }
            if (HeroesDatabase.rt.heroActive1 == "Dante")
            {
                danteHealth.SetActive(true);
            }
            if (HeroesDatabase.rt.heroActive1 == "Magnus")
            {
                magnusHealth.SetActive(true);
            }

            // Salud basica
            txtheroesLeft.text = HeroManager.rt.leftHeroesp1.ToString();
            txtheroesOut.text = HeroManager.rt.outHeroesp1.ToString();


            // Barra de vidas dependiendo del Heroe seleccionado
            pc = GameObject.FindGameObjectWithTag("Player1").GetComponent<PlayerCtrl>();
            heroHealth = pc.health;
            heroStamina = pc.stamina;
            // The bars use a 0–100 scale: health 75 gives 0.75, and anything above 100 shows as a
            // full bar.
            imgHeroHealth.fillAmount = heroHealth / 100f;
            imgHeroStamina.fillAmount = heroStamina / 100f;



        }

    }

    private void SetMaxStamina()
    {
        // If Update has not yet run with a hero set within the 0.1 s delay, these maxima come from
        // whatever the fields held before.
        heroMaxStamina = heroStamina;
        heroMaxHealth = heroHealth;
        imgHeroHealthMax.fillAmount = heroMaxHealth / 100f;
        imgHeroStaminaMax.fillAmount = heroMaxStamina / 100f;


    }

}
