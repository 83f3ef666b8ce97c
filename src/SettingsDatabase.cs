using UnityEngine;

/// <summary>
/// Holds slot names and the chosen save across scene loads.
/// </summary>
public class SettingsDatabase : MonoBehaviour {

	public static SettingsDatabase rt = null;

	private static bool created = false;

	public string slot1;
	public string slot2;
	public string slot3;
	public string slot4;
	public string slot5;
	public string slot6;
	public int slotSelected;

	public string saveGameName;
	
	private void Awake () {
		// rt always points at the newest instance, even one created after the persistent one.
		rt = this;
		if (!created) {
			// Only the first instance is kept across scene loads, through the static created flag.
			DontDestroyOnLoad (this.gameObject);
			created = true;
		}
	}

	// Use this for initialization
	void Start () {
		SaveAndLoad.rt.LoadSettings ();
	}
}
