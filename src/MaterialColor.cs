using UnityEngine;

/// <summary>
/// Tints the shared material with the parent player's colour; any other renderer using the same
/// material asset changes too.
/// </summary>
public class MaterialColor : MonoBehaviour
{

    public Material mat;
    Color color;

    // Start is called before the first frame update
    void Start()
    {

        color = GetComponentInParent<PlayerCtrl>().color;

        mat.color = color;

    }
}
