/*
 * Keeps the stage flags across scene loads. The first instance is kept with DontDestroyOnLoad, and
 * rt always points to the instance that ran Awake most recently.
 */
using UnityEngine;

public class GameDatabase : MonoBehaviour
{
    public static GameDatabase rt = null;
    private static bool created = false;




    public int   menuLevel;
    public int isInLevel;
    public int nextLevel;
    /// <summary>
    /// HeroManager sets level1, level2 or level3 when a stage whose thisStageIs is 2, 3 or 4 ends.
    /// </summary>
    public bool level1;
    public bool level2;
    public bool level3;
    public bool level4;
    public bool level5;

    void Awake()
    {
        rt = this;
        if (!created)
        {
            DontDestroyOnLoad(this.gameObject);
            created = true;
        }
    }

}
