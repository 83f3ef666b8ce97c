using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stage clock, crystal count and win state for one scene; the static rt points at the last
/// instance that ran Awake.
/// </summary>
public class StageManager : MonoBehaviour
{

    public static StageManager rt;

    public bool thisIsLobby;
    public int thisStageIs;
    public int nextStageIs;

    public float timeStage;
    public float timeStageMax;
    public float timeStageRecord;
    public Text txtTime;
    public Text txtCrystalHave;
    public Image timeFill;
    public Animator animClockEnding;
    public bool isSetTimeRecord;
    public int crystalsMax = 3;
    public int crystalsHave;
    public GameObject youWin;

    void Awake()
    {
        rt = this;
    }

    // Start is called before the first frame update
    void Start()
    {

        // recuerda nivel que estas
        GameDatabase.rt.isInLevel = thisStageIs;
        GameDatabase.rt.nextLevel = nextStageIs;
        // establece el tiempo máximo de la etapa
        timeStageMax = timeStage;

        // pon el tiempofuera menu desabilitado de entrada
        HeroManager.rt.timeOutMenu.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {

        // crystales que tienes
        txtCrystalHave.text = crystalsHave.ToString();

        // te has encontrado todos los cristales
        if (crystalsMax == crystalsHave)
        {
            // Collecting every crystal counts as a win for player one, checked again every frame,
            // so the flag stays set while the counts match.
            HeroManager.rt.p1Win = true;
            youWin.SetActive(true);
        }

        // cuando pasas la meta, se setea el tiempo record de la etapa
        if (!thisIsLobby && PlayerManager.rt.players == 1 && HeroManager.rt.p1Win == true && isSetTimeRecord == false)
        {
            // The record is taken once, on the first frame after a win with a single player;
            // isSetTimeRecord stops both this block and the countdown afterwards.
            SetTimeRecord();
            timeStage = timeStageRecord;
            isSetTimeRecord = true;
        }
        // Si se acaba el tiempo reseteas la puntuacion
        if (timeStage <= 0 && isSetTimeRecord == false)
        {
            // Clamped so the display and fill never show a negative time; this block repeats every
            // frame until a record is set.
            timeStage = 0;
            HeroManager.rt.p1AreDead = true;
            HeroManager.rt.TimeOutSetFalseAllHeroes();
            HeroManager.rt.timeOutMenu.SetActive(true);

        }

        // Siempre que no te llegues a la meta el contador baja
        // si te llegas a la meta se setea el tiempo record de la etapa
        if (isSetTimeRecord == false && !thisIsLobby)
        {
            timeStage = Mathf.MoveTowards(timeStage, 0, Time.deltaTime);
            txtTime.text = timeStage.ToString("0");
            // Fill is the fraction of time left, e.g. 30 of 120 seconds gives 0.25; a timeStage of
            // zero at Start would make timeStageMax zero here.
            timeFill.fillAmount = timeStage / timeStageMax;
            if (timeStage <= 10)
            {
                // The ending animation switches on at 10 seconds or less and off again above it.
                animClockEnding.SetBool("Ending", true);
            }
            else
            {
                animClockEnding.SetBool("Ending", false);
            }   
        }

    }

    public void SetTimeRecord()
    {
        timeStageRecord = timeStage;
    }

}
