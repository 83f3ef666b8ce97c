using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hero card picker for player one: shows one living hero's card at a time with its stats and sends
/// the chosen hero to PlayerManager.
/// </summary>
public class CanvasManager : MonoBehaviour
{

    public int numCardChoosed;
    private List<bool> aliveHeroesBool;
    private List<GameObject> aliveHeroesCards;
    public GameObject areDead;
    public GameObject youWin;
    public GameObject fichasMenu;
    public Text txtLeft;
    public Text txtOut;
    public Text txtLevel;
    public Text txtHealth;
    public Text txtPower;
    public Text txtSpeed;
    public Text txtStamina;


    void Start()
    {

        // Inicial
        areDead.SetActive(false);
        youWin.SetActive(false);
        fichasMenu.SetActive(true);

        // Al empezar elige la mejor carta disponible siempre a la izquierda
        if (HeroManager.rt.p1AreDead == false && HeroManager.rt.p1Win == false)
        {
            ChooseHeroCard(0, true);
        }
    }

    private void OnEnable()
    {
        // Al empezar elige la mejor carta disponible siempre a la izquierda

        // si quedan hero en juega y no has muerto y no has ganado todavía...
        if (HeroManager.rt.p1AreDead == false && HeroManager.rt.p1Win == false)
        {
            ChooseHeroCard(0, true);
        }
        else
        {
            fichasMenu.SetActive(false);
        }

    }


    void Update()
    {

        // Contador heroes
        txtLeft.text = HeroManager.rt.leftHeroesp1.ToString();
        txtOut.text = HeroManager.rt.outHeroesp1.ToString();

        // afecta el color a los stats de las cartas al cambiarlo
        if (System.Convert.ToInt32(txtHealth.text) < 50)
        {
            txtHealth.color = Color.red;
        }
        else
        if (System.Convert.ToInt32(txtHealth.text) >= 50 && System.Convert.ToInt32(txtHealth.text) < 80)
        {
            txtHealth.color = Color.yellow;
        }
        else
        if (System.Convert.ToInt32(txtHealth.text) >= 80)
        {
            txtHealth.color = Color.green;
        }
        if (System.Convert.ToInt32(txtPower.text) < 50)
        {
            txtPower.color = Color.red;
        }
        else
        if (System.Convert.ToInt32(txtPower.text) >= 50 && System.Convert.ToInt32(txtPower.text) < 80)
        {
            txtPower.color = Color.yellow;
        }
        else
        if (System.Convert.ToInt32(txtPower.text) >= 80)
        {
            txtPower.color = Color.green;
        }
        if (System.Convert.ToInt32(txtStamina.text) < 50)
        {
            txtStamina.color = Color.red;
        }
        else
        if (System.Convert.ToInt32(txtStamina.text) >= 50 && System.Convert.ToInt32(txtStamina.text) < 80)
        {
            txtStamina.color = Color.yellow;
        }
        else
        if (System.Convert.ToInt32(txtStamina.text) >= 80)
        {
            txtStamina.color = Color.green;
        }
        if (System.Convert.ToInt32(txtSpeed.text) < 50)
        {
            txtSpeed.color = Color.red;
        }
        else
        if (System.Convert.ToInt32(txtSpeed.text) >= 50 && System.Convert.ToInt32(txtSpeed.text) < 80)
        {
            txtSpeed.color = Color.yellow;
        }
        else
        if (System.Convert.ToInt32(txtSpeed.text) >= 80)
        {
            txtSpeed.color = Color.green;
        }

    }

    /// <summary>
    /// Steps the index first; ChooseHeroCard wraps it when it runs past either end.
    /// </summary>
    public void ChooseHeroCardRight()
    {
        numCardChoosed++;
        ChooseHeroCard(numCardChoosed, true);
    }

    public void ChooseHeroCardLeft()
    {
        numCardChoosed--;
        ChooseHeroCard(numCardChoosed, false);
    }

    /// <summary>
    /// Shows only the card at actualHero, kept in numCardChoosed; when that hero is not alive it
    /// moves one step the same way and calls itself again until it finds a living one.
    /// </summary>
    public void ChooseHeroCard(int actualHero, bool afterRight)
    {
        numCardChoosed = actualHero;

        // Actualiza la lista de hero, a los que quedan vivos restando los que esté usando un player
        HeroManager.rt.AddHeroesLeftToBoolList();

        // si queda algún hero en casa...
        if (HeroManager.rt.p1AreDead == false && HeroManager.rt.p1Win == false)
        {

            // cargar que heroes estan vivos
            aliveHeroesBool = HeroManager.rt.ACTheroesp1;
            // Cargar los heroes que tiene que livear lo que quedan
            aliveHeroesCards = HeroManager.rt.cardsp1;

            // por si pulsais muchas veces que no se salga

            if (actualHero > aliveHeroesCards.Count - 1)
            {
                numCardChoosed = 0;
            }
            if (actualHero < 0)
            {
                numCardChoosed = aliveHeroesCards.Count - 1;
            }


            for (int a = 0; a < aliveHeroesCards.Count; a++)
            {

                // Si el heroe está vivo y no has llegado al total de cartas que empieza a contar por 0...
                if (aliveHeroesBool[a] == true && a == numCardChoosed)
                {
                    aliveHeroesCards[a].SetActive(true);
                    // cargas los stats de esa carta seleccionada
                    LoadHeroStats(aliveHeroesCards[a].name);
                }
                else
                {
                    aliveHeroesCards[a].SetActive(false);
                }

                // After the recursive call returns, this loop carries on with the outer index, so
                // later cards can be shown or hidden again by the outer pass.
                if (aliveHeroesBool[a] == false && a == numCardChoosed && afterRight == true)
                {
                    numCardChoosed++;
                    ChooseHeroCard(numCardChoosed, true);
                }
                else if (aliveHeroesBool[a] == false && a == numCardChoosed && afterRight == false)
                {
                    numCardChoosed--;
                    ChooseHeroCard(numCardChoosed, false);

                }

            }

        }
        else if (HeroManager.rt.p1AreDead == true)
        {
            // si has perdido se cargan todas
            fichasMenu.SetActive(false);
            areDead.SetActive(true);
        }
        else if (HeroManager.rt.p1Win == true)
        {
            fichasMenu.SetActive(false);
            youWin.SetActive(true);
        }
    }


    /// <summary>
    /// Card names must match these strings exactly; any other name leaves the previous stats on
    /// screen.
    /// </summary>
    private void LoadHeroStats(string hero)
    {

        if (hero == "MyPlayer")
        {
            txtLevel.text = HeroesDatabase.rt.levelMyPlayer.ToString();
            txtHealth.text = HeroesDatabase.rt.healthMyPlayer.ToString();
            txtPower.text = HeroesDatabase.rt.powerMyPlayer.ToString();
            txtSpeed.text = HeroesDatabase.rt.speedMyPlayer.ToString();
            txtStamina.text = HeroesDatabase.rt.staminaMyPlayer.ToString();
        }
        if (hero == "Andrea")
        {
            txtLevel.text = HeroesDatabase.rt.levelAndrea.ToString();
            txtHealth.text = HeroesDatabase.rt.healthAndrea.ToString();
            txtPower.text = HeroesDatabase.rt.powerAndrea.ToString();
            txtSpeed.text = HeroesDatabase.rt.speedAndrea.ToString();
            txtStamina.text = HeroesDatabase.rt.staminaAndrea.ToString();
        }
        if (hero == "Dante")
        {
            txtLevel.text = HeroesDatabase.rt.levelDante.ToString();
            txtHealth.text = HeroesDatabase.rt.healthDante.ToString();
            txtPower.text = HeroesDatabase.rt.powerDante.ToString();
            txtSpeed.text = HeroesDatabase.rt.speedDante.ToString();
            txtStamina.text = HeroesDatabase.rt.staminaDante.ToString();
        }
        if (hero == "Magnus")
        {
            txtLevel.text = HeroesDatabase.rt.levelMagnus.ToString();
            txtHealth.text = HeroesDatabase.rt.healthMagnus.ToString();
            txtPower.text = HeroesDatabase.rt.powerMagnus.ToString();
            txtSpeed.text = HeroesDatabase.rt.speedMagnus.ToString();
            txtStamina.text = HeroesDatabase.rt.staminaMagnus.ToString();
        }



    }

    // Botones elegir direccion cartas 
    public void MyPlayerGo()
    {
        // Each button marks its hero as taken, records it as the active hero and passes an index
        // to ChooseHero: 0 MyPlayer, 1 Andrea, 2 Magnus, 3 Dante.
        HeroesDatabase.rt.ACTmyplayerp1 = false;
        HeroesDatabase.rt.heroActive1 = "MyPlayer";
        PlayerManager.rt.ChooseHero(HeroManager.myplayer);
    }
    public void AndreaGo()
    {
        HeroesDatabase.rt.ACTandreap1 = false;
        HeroesDatabase.rt.heroActive1 = "Andrea";
        PlayerManager.rt.ChooseHero(HeroManager.andrea);
    }
    public void MagnusGo()
    {
        HeroesDatabase.rt.ACTmagnusp1 = false;
        HeroesDatabase.rt.heroActive1 = "Magnus";
        PlayerManager.rt.ChooseHero(HeroManager.magnus);
    }
    public void DanteGo()
    {
        HeroesDatabase.rt.ACTdantep1 = false;
        HeroesDatabase.rt.heroActive1 = "Dante";
        PlayerManager.rt.ChooseHero(HeroManager.dante);
    }

}
