using UnityEngine;

/// <summary>
/// Removes its own object two seconds after starting.
/// </summary>
public class DestroyParticles : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        Invoke("DestroyThisParticles",2f);
    }

    public void DestroyThisParticles()
    {
        Destroy(this.gameObject);
    }

}
