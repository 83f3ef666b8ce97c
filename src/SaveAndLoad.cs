/*
 * Writes and reads game progress and menu settings as JSON files under
 * Application.persistentDataPath. Save copies hero stats, hero flags and level flags from
 * HeroesDatabase.rt and GameDatabase.rt into a SaveManager and writes it to a file named after the
 * save; Load copies them back. SaveSettings and LoadSettings do the same for the six slot names
 * and the chosen slot held in SettingsDatabase.rt. CheckIfNameIsChoosed tells MainMenuManager
 * whether a name can be used for a new save.
 */
using UnityEngine;
using System.IO;

public class SaveAndLoad : MonoBehaviour {

	public static SaveAndLoad rt;

	/// <summary>
	/// Setting rt in Awake lets the Start methods of other scripts, such as the menu and
	/// SettingsDatabase, call SaveAndLoad.rt.
	/// </summary>
	private void Awake () {
		rt = this;
	}

	/// <summary>
	/// JsonUtility matches fields by name, so renaming one leaves it at its default when an older
	/// file is read.
	/// </summary>
	[System.Serializable]
	class SaveManager {
		//myplayer S
		public int levelMyPlayer;
		public float healthMyPlayer;
		public float powerMyPlayer;
		public float speedMyPlayer;
		public float staminaMyPlayer;
		//andrea
		public int levelAndrea;
		public float healthAndrea;
		public float powerAndrea;
		public float speedAndrea;
		public float staminaAndrea;
		//magnus
		public int levelMagnus;
		public float healthMagnus;
		public float powerMagnus;
		public float speedMagnus;
		public float staminaMagnus;
		//dante
		public int levelDante;
		public float healthDante;
		public float powerDante;
		public float speedDante;
		public float staminaDante;
		//acts
		public bool ACTmyplayerp1;
		public bool ACTandreap1;
		public bool ACTmagnusp1;
		public bool ACTdantep1;
		//GameDatabase
		public bool level1;
		public bool level2;
		public bool level3;
		public bool level4;
		public bool level5;
	}

	public void Save (string fileName) {
		// File.Create replaces any file of that name, so saving twice under one name keeps only
		// the latest data.
		FileStream file = File.Create (Application.persistentDataPath + "/" + fileName + ".Extension");
		SaveManager saveManager = new SaveManager ();

		saveManager.levelMyPlayer = HeroesDatabase.rt.levelMyPlayer;
		saveManager.healthMyPlayer = HeroesDatabase.rt.healthMyPlayer;
		saveManager.powerMyPlayer = HeroesDatabase.rt.powerMyPlayer;
		saveManager.speedMyPlayer = HeroesDatabase.rt.speedMyPlayer;
		saveManager.staminaMyPlayer = HeroesDatabase.rt.staminaMyPlayer;

		saveManager.levelAndrea = HeroesDatabase.rt.levelAndrea;
		saveManager.healthAndrea = HeroesDatabase.rt.healthAndrea;
		saveManager.powerAndrea = HeroesDatabase.rt.powerAndrea;
		saveManager.speedAndrea = HeroesDatabase.rt.speedAndrea;
		saveManager.staminaAndrea = HeroesDatabase.rt.staminaAndrea;

		saveManager.levelMagnus = HeroesDatabase.rt.levelMagnus;
		saveManager.healthMagnus = HeroesDatabase.rt.healthMagnus;
		saveManager.powerMagnus = HeroesDatabase.rt.powerMagnus;
		saveManager.speedMagnus = HeroesDatabase.rt.speedMagnus;
		saveManager.staminaMagnus = HeroesDatabase.rt.staminaMagnus;

		saveManager.levelDante = HeroesDatabase.rt.levelDante;
		saveManager.healthDante = HeroesDatabase.rt.healthDante;
		saveManager.powerDante = HeroesDatabase.rt.powerDante;
		saveManager.speedDante = HeroesDatabase.rt.speedDante;
		saveManager.staminaDante = HeroesDatabase.rt.staminaDante;

		saveManager.ACTmyplayerp1 = HeroesDatabase.rt.ACTmyplayerp1;
		saveManager.ACTandreap1 = HeroesDatabase.rt.ACTandreap1;
		saveManager.ACTmagnusp1 = HeroesDatabase.rt.ACTmagnusp1;
		saveManager.ACTdantep1 = HeroesDatabase.rt.ACTdantep1;

		saveManager.level1 = GameDatabase.rt.level1;
		saveManager.level2 = GameDatabase.rt.level2;
		saveManager.level3 = GameDatabase.rt.level3;
		saveManager.level4 = GameDatabase.rt.level4;
		saveManager.level5 = GameDatabase.rt.level5;

		StreamWriter writer = new StreamWriter (file);
		writer.Write (JsonUtility.ToJson (saveManager));
		// Closing the writer also closes the file stream it wraps.
		writer.Close ();
	}

	public void Load (string fileName) {
		// With no file of that name nothing is read, and the databases keep their current values.
		if (File.Exists (Application.persistentDataPath + "/" + fileName + ".Extension")) {
			FileStream file = File.Open (Application.persistentDataPath + "/" + fileName + ".Extension", FileMode.Open);
			StreamReader reader = new StreamReader (file);
			string json = reader.ReadToEnd ();
			reader.Close ();
			// Fields absent from the JSON keep their defaults: 0, false or null.
			SaveManager saveManager = JsonUtility.FromJson<SaveManager> (json);

			HeroesDatabase.rt.levelMyPlayer = saveManager.levelMyPlayer;
			HeroesDatabase.rt.healthMyPlayer = saveManager.healthMyPlayer;
			HeroesDatabase.rt.powerMyPlayer= saveManager.powerMyPlayer;
			HeroesDatabase.rt.speedMyPlayer= saveManager.speedMyPlayer;
			HeroesDatabase.rt.staminaMyPlayer = saveManager.staminaMyPlayer ;

			HeroesDatabase.rt.levelAndrea = saveManager.levelAndrea ;
			HeroesDatabase.rt.healthAndrea = saveManager.healthAndrea ;
			HeroesDatabase.rt.powerAndrea = saveManager.powerAndrea ;
			HeroesDatabase.rt.speedAndrea = saveManager.speedAndrea ;
			HeroesDatabase.rt.staminaAndrea = saveManager.staminaAndrea ;

			HeroesDatabase.rt.levelMagnus = saveManager.levelMagnus ;
			HeroesDatabase.rt.healthMagnus = saveManager.healthMagnus ;
			HeroesDatabase.rt.powerMagnus = saveManager.powerMagnus ;
			HeroesDatabase.rt.speedMagnus = saveManager.speedMagnus ;
			HeroesDatabase.rt.staminaMagnus = saveManager.staminaMagnus ;

			HeroesDatabase.rt.levelDante = saveManager.levelDante ;
			HeroesDatabase.rt.healthDante = saveManager.healthDante ;
			HeroesDatabase.rt.powerDante = saveManager.powerDante ;
			HeroesDatabase.rt.speedDante = saveManager.speedDante ;
			HeroesDatabase.rt.staminaDante = saveManager.staminaDante ;

			HeroesDatabase.rt.ACTmyplayerp1 = saveManager.ACTmyplayerp1;
			HeroesDatabase.rt.ACTandreap1 = saveManager.ACTandreap1;
			HeroesDatabase.rt.ACTmagnusp1 = saveManager.ACTmagnusp1;
			HeroesDatabase.rt.ACTdantep1 = saveManager.ACTdantep1;

			GameDatabase.rt.level1 = saveManager.level1;
			GameDatabase.rt.level2 = saveManager.level2;
			GameDatabase.rt.level3 = saveManager.level3;
			GameDatabase.rt.level4 = saveManager.level4;
			GameDatabase.rt.level5 = saveManager.level5;
		}
	}

	/// <summary>
	/// Kept in its own file, settings.Extension, apart from the per-save files.
	/// </summary>
	[System.Serializable]
	class SettingsManager {		
		public string slot1;
		public string slot2;
		public string slot3;
		public string slot4;
		public string slot5;
		public string slot6;
		public int slotSelected;
	}
	public void SaveSettings () {
		FileStream file = File.Create (Application.persistentDataPath + "/settings.Extension");
		SettingsManager settingsManager = new SettingsManager ();

	
		settingsManager.slot1 = SettingsDatabase.rt.slot1;
		settingsManager.slot2 = SettingsDatabase.rt.slot2;
		settingsManager.slot3 = SettingsDatabase.rt.slot3;
		settingsManager.slot4 = SettingsDatabase.rt.slot4;
		settingsManager.slot5 = SettingsDatabase.rt.slot5;
		settingsManager.slot6 = SettingsDatabase.rt.slot6;
		settingsManager.slotSelected = SettingsDatabase.rt.slotSelected;

		StreamWriter writer = new StreamWriter (file);
		writer.Write (JsonUtility.ToJson (settingsManager));
		writer.Close ();
	}

	public void LoadSettings () {
		// Without a settings file the slot names in SettingsDatabase stay as they are.
		if (File.Exists (Application.persistentDataPath + "/settings.Extension")) {
			FileStream file = File.Open (Application.persistentDataPath + "/settings.Extension", FileMode.Open);
			StreamReader reader = new StreamReader (file);
			string json = reader.ReadToEnd ();
			reader.Close ();
			SettingsManager settingsManager = JsonUtility.FromJson<SettingsManager> (json);

			SettingsDatabase.rt.slot1 = settingsManager.slot1;
			SettingsDatabase.rt.slot2 = settingsManager.slot2;
			SettingsDatabase.rt.slot3 = settingsManager.slot3;
			SettingsDatabase.rt.slot4 = settingsManager.slot4;
			SettingsDatabase.rt.slot5 = settingsManager.slot5;
			SettingsDatabase.rt.slot6 = settingsManager.slot6;
			SettingsDatabase.rt.slotSelected = settingsManager.slotSelected;
		}
	}

	/// <summary>
	/// An empty name counts as taken, as does one that already has a file; in those cases
	/// nameExists becomes true and the message is shown, otherwise nameExists becomes false and
	/// nothing is shown.
	/// </summary>
	public void CheckIfNameIsChoosed (string fileName) {

		if (File.Exists (Application.persistentDataPath + "/" + fileName + ".Extension") || fileName == string.Empty) {
			MainMenuManager.rt.nameExists = true;
			MainMenuManager.rt.NameAlreadyExists ();
		} else {
			MainMenuManager.rt.nameExists = false;
		}
	}
}
