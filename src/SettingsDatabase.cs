using UnityEngine;

/// <summary>
/// Holds slot names and the chosen save across scene loads.
/// </summary>
public class SettingsDatabase : MonoBehaviour {

	public static SettingsDatabase rt = null;

	public string slot1;
	public string slot2;
	public string slot3;
	public string slot4;
	public string slot5;
	public string slot6;
	public int slotSelected;

	public string saveGameName;
	
	private void Awake () {
		// A copy that wakes while the kept instance lives, such as the one in a menu loaded again,
		// is destroyed; otherwise this one becomes rt and is kept across scene loads.
		if (rt != null) {
			Destroy (this.gameObject);
			return;
		}
		rt = this;
		DontDestroyOnLoad (this.gameObject);
	}

	// Use this for initialization
	void Start () {
		SaveAndLoad.rt.LoadSettings ();
	}
}
