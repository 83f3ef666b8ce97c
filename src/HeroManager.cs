/*
 * Per-scene bookkeeping for player 1's heroes. Start copies the unlock (ACT) and escape (OUT)
 * flags from HeroesDatabase into lists, counts them and checks for defeat or a win. At the end of
 * a stage, HeroRecount or TakeAllCrystals writes back new unlocks and levels and sets GameDatabase
 * stage flags from StageManager.rt.thisStageIs. The recount flag makes that write-back happen at
 * most once per manager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HeroManager : MonoBehaviour
{
    /// <summary>
    /// Set in every Awake and not kept across loads, so it points to the current scene's manager.
    /// </summary>
    public static HeroManager rt;

    public bool isInLobbyOrNot;

    public int capsulesInThisStage = 1;
    public int capsulesNow =0;
    

    public GameObject andreaLobby;
    public GameObject magnusLobby;
    public GameObject danteLobby;
    public GameObject timeOutMenu;

    /// <summary>
    /// Index order used by every p1 list here: 0 is MyPlayer, 1 is Andrea, 2 is Magnus and 3 is
    /// Dante.
    /// </summary>
    public const int myplayer = 0;
    public const int andrea = 1;
    public const int magnus = 2;
    public const int dante = 3;
    

    public List<GameObject> heroesp1;
    public List<GameObject> heroesp2;
    public List<GameObject> heroesp3;
    public List<GameObject> heroesp4;

    public GameObject canvas1;
    public List<GameObject> cardsp1;
    /// <summary>
    /// Counts of true entries in ACTheroesp1 and OUTheroesp1, recomputed on each call to
    /// AddHeroesLeftToBoolList.
    /// </summary>
    public int leftHeroesp1;
    public int outHeroesp1;
    public bool p1AreDead;
    public bool p1Win;

    public GameObject MyPlayerCard;
    public GameObject AndreaCard;
    public GameObject MagnusCard;
    public GameObject DanteCard;

    public List<bool> ACTheroesp1;
    public List<bool> ACTheroesp2;
    public List<bool> ACTheroesp3;
    public List<bool> ACTheroesp4;
    public List<bool> OUTheroesp1;
    public List<bool> OUTheroesp2;
    public List<bool> OUTheroesp3;
    public List<bool> OUTheroesp4;

    /// <summary>
    /// Set by HeroRecount or TakeAllCrystals. Once true, both methods do nothing, and no method in
    /// this class clears it.
    /// </summary>
    public bool recount;

    void Awake()
    {
        rt = this;
        canvas1.SetActive(true);   
    }

    private void Start()
    {
        // The lists are filled before the OUT flags are reset below. OUTheroesp1 therefore holds
        // the flags as the previous scene left them.
        AddHeroesLeftToBoolList();
        AddHeroesToGameObjectList();
        AddCardsToGameObjectList();
        // This also undoes the OUTmyplayerp1 = true that a win inside AddHeroesLeftToBoolList may
        // have just written.
        HeroesDatabase.rt.OUTmyplayerp1 = false;
        HeroesDatabase.rt.OUTandreap1 = false;
        HeroesDatabase.rt.OUTdantep1 = false;
        HeroesDatabase.rt.OUTmagnusp1 = false;
        // Shows a lobby object only for unlocked heroes; MyPlayer has no lobby object here.
        if (isInLobbyOrNot)
        {
            if (HeroesDatabase.rt.ACTandreap1)
            {
                andreaLobby.SetActive(true);
            }

            if (HeroesDatabase.rt.ACTmagnusp1)
            {
                magnusLobby.SetActive(true);
            }

            if (HeroesDatabase.rt.ACTdantep1)
            {
                danteLobby.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Rebuilds both bool lists from the current HeroesDatabase flags and counts them. With ACT
    /// {true, true, false, false}, leftHeroesp1 is 2. No active and no escaped heroes means defeat.
    /// No active heroes with at least one escaped means a win. Either case triggers HeroRecount.
    /// </summary>
    public void AddHeroesLeftToBoolList()
    {
        ACTheroesp1.Clear();

        ACTheroesp1.Add(HeroesDatabase.rt.ACTmyplayerp1);
        ACTheroesp1.Add(HeroesDatabase.rt.ACTandreap1);
        ACTheroesp1.Add(HeroesDatabase.rt.ACTmagnusp1);
        ACTheroesp1.Add(HeroesDatabase.rt.ACTdantep1);



        OUTheroesp1.Clear();
        OUTheroesp1.Add(HeroesDatabase.rt.OUTmyplayerp1);
        OUTheroesp1.Add(HeroesDatabase.rt.OUTandreap1);
        OUTheroesp1.Add(HeroesDatabase.rt.OUTmagnusp1);
        OUTheroesp1.Add(HeroesDatabase.rt.OUTdantep1);

        leftHeroesp1 = 0;
        outHeroesp1 = 0;

        for (int i = 0; i < ACTheroesp1.Count; i++)
        {
            if (ACTheroesp1[i]==true)
            {
                leftHeroesp1 += 1;
            }
        }

        for (int i = 0; i < OUTheroesp1.Count; i++)
        {
            if (OUTheroesp1[i] == true)
            {
                outHeroesp1 += 1;
            }
        }

        if (leftHeroesp1 == 0 & outHeroesp1 == 0)
        {
            p1AreDead = true;
            HeroRecount();
        }

        // For example, ACT all false with OUT[0] and OUT[2] true gives left 0 and out 2, so p1Win
        // is set.
        if (leftHeroesp1 == 0 && outHeroesp1 > 0)
        {
            p1Win = true;
            HeroesDatabase.rt.OUTmyplayerp1 = true;
            HeroRecount();
        }


    }


    /// <summary>
    /// Loads the hero prefabs from Resources/Heroes by name, in index order. Resources.Load returns
    /// null for a missing path, and that null is still added.
    /// </summary>
    public void AddHeroesToGameObjectList()
    {
        heroesp1.Clear();
        heroesp1.Add(Resources.Load("Heroes/MyPlayer", typeof(GameObject)) as GameObject);
        heroesp1.Add(Resources.Load("Heroes/Andrea", typeof(GameObject)) as GameObject);
        heroesp1.Add(Resources.Load("Heroes/Magnus", typeof(GameObject)) as GameObject);
        heroesp1.Add(Resources.Load("Heroes/Dante", typeof(GameObject)) as GameObject);
    }

    public void AddCardsToGameObjectList()
    {
        cardsp1.Clear();
        cardsp1
.Add(MyPlayerCard);
        cardsp1.Add(AndreaCard);
        cardsp1.Add(MagnusCard);
        cardsp1.Add(DanteCard);
    }

    /// <summary>
    /// Resets every hero to level 1 and keeps only MyPlayer unlocked. Unlike the recount methods,
    /// it does not check recount.
    /// </summary>
    public void TimeOutSetFalseAllHeroes()
    {
        HeroesDatabase.rt.ACTmyplayerp1 = true;
        HeroesDatabase.rt.levelMyPlayer = 1;

        HeroesDatabase.rt.ACTandreap1 = false;
        HeroesDatabase.rt.levelAndrea = 1;

        HeroesDatabase.rt.ACTdantep1 = false;
        HeroesDatabase.rt.levelDante = 1;

        HeroesDatabase.rt.ACTmagnusp1 = false;
        HeroesDatabase.rt.levelMagnus = 1;
    }

    /// <summary>
    /// Needs OUTheroesp1 filled with four entries. Each escaped hero stays unlocked and gains a
    /// level; every other hero is locked and reset to level 1. MyPlayer is always kept unlocked,
    /// even when its level resets.
    /// </summary>
    public void HeroRecount()
    {
        if (!recount)
        {

            if (OUTheroesp1[myplayer])
            {
                HeroesDatabase.rt.ACTmyplayerp1 = true;
                HeroesDatabase.rt.levelMyPlayer = HeroesDatabase.rt.levelMyPlayer + 1;
            }
            else
            {
                HeroesDatabase.rt.ACTmyplayerp1 = true;
                HeroesDatabase.rt.levelMyPlayer = 1;
            }

            if (OUTheroesp1[andrea])
            {
                HeroesDatabase.rt.ACTandreap1 = true;
                HeroesDatabase.rt.levelAndrea = HeroesDatabase.rt.levelAndrea + 1;
            }
            else
            {
                HeroesDatabase.rt.ACTandreap1 = false;
                HeroesDatabase.rt.levelAndrea = 1;
            }

            if (OUTheroesp1[magnus])
            {
                HeroesDatabase.rt.ACTmagnusp1 = true;
                HeroesDatabase.rt.levelMagnus = HeroesDatabase.rt.levelMagnus + 1;
            }
            else
            {
                HeroesDatabase.rt.ACTmagnusp1 = false;
                HeroesDatabase.rt.levelMagnus = 1;
            }

            if (OUTheroesp1[dante])
            {
                HeroesDatabase.rt.ACTdantep1 = true;
                HeroesDatabase.rt.levelDante = HeroesDatabase.rt.levelDante + 1;
            }
            else
            {
                HeroesDatabase.rt.ACTdantep1 = false;
                HeroesDatabase.rt.levelDante = 1;
            }

            // Finishing stage 2 sets level1, stage 3 sets level2 and stage 4 sets level3. Other
            // stage numbers change no flag.
            if (StageManager.rt.thisStageIs == 2)
            {
                GameDatabase.rt.level1 = true;
            }

            if (StageManager.rt.thisStageIs == 3)
            {
                GameDatabase.rt.level2 = true;
            }

            if (StageManager.rt.thisStageIs == 4)
            {
                GameDatabase.rt.level3 = true;
            }

            recount = true;
        }
    }

    /// <summary>
    /// Works like HeroRecount, except a hero keeps its unlock and gains a level when it is either
    /// still active or escaped. So an active Andrea who has not escaped levels up here, but would
    /// be reset by HeroRecount. The method uses the lists as last built, not the live
    /// HeroesDatabase flags.
    /// </summary>
    public void TakeAllCrystals()
    {
        if (!recount)
        {

            if (ACTheroesp1[myplayer] || OUTheroesp1[myplayer])
            {
                HeroesDatabase.rt.ACTmyplayerp1 = true;
                HeroesDatabase.rt.levelMyPlayer = HeroesDatabase.rt.levelMyPlayer + 1;
            }
            else
            {
                HeroesDatabase.rt.ACTmyplayerp1 = true;
                HeroesDatabase.rt.levelMyPlayer = 1;
            }

            if (ACTheroesp1[andrea] || OUTheroesp1[andrea])
            {
                HeroesDatabase.rt.ACTandreap1 = true;
                HeroesDatabase.rt.levelAndrea = HeroesDatabase.rt.levelAndrea + 1;
            }
            else
            {
                HeroesDatabase.rt.ACTandreap1 = false;
                HeroesDatabase.rt.levelAndrea = 1;
            }

            if (ACTheroesp1[magnus] || OUTheroesp1[magnus])
            {
                HeroesDatabase.rt.ACTmagnusp1 = true;
                HeroesDatabase.rt.levelMagnus = HeroesDatabase.rt.levelMagnus + 1;
            }
            else
            {
                HeroesDatabase.rt.ACTmagnusp1 = false;
                HeroesDatabase.rt.levelMagnus = 1;
            }

            if (ACTheroesp1[dante] || OUTheroesp1[dante])
            {
                HeroesDatabase.rt.ACTdantep1 = true;
                HeroesDatabase.rt.levelDante = HeroesDatabase.rt.levelDante + 1;
            }
            else
            {
                HeroesDatabase.rt.ACTdantep1 = false;
                HeroesDatabase.rt.levelDante = 1;
            }

            if (StageManager.rt.thisStageIs == 2)
            {
                GameDatabase.rt.level1 = true;
            }

            if (StageManager.rt.thisStageIs == 3)
            {
                GameDatabase.rt.level2 = true;
            }

            if (StageManager.rt.thisStageIs == 4)
            {
                GameDatabase.rt.level3 = true;
            }

            recount = true;
        }
    }




}
