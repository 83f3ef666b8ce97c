/*
 * Keeps the stage flags across scene loads. The instance that becomes rt is kept with
 * DontDestroyOnLoad; a copy that wakes while it lives is destroyed.
 */
using UnityEngine;

public class GameDatabase : MonoBehaviour
{
    public static GameDatabase rt = null;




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
        if (rt != null)
        {
            Destroy(this.gameObject);
            return;
        }
        rt = this;
        DontDestroyOnLoad(this.gameObject);
    }

}
