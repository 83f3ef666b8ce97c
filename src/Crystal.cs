using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Crystal : MonoBehaviour {
	void OnTriggerEnter(Collider other)
	{
		// Layer 11 is the layer tested for players throughout these scripts.
		if (other.gameObject.layer == 11) {
            //If it's the player, increase number of crystals in the stage 
			StageManager.rt.crystalsHave += 1;
            //The crystal dissapear
			Destroy (this.gameObject);
		}
	}
}
