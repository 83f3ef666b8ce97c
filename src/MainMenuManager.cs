/*
 * Drives the main menu: it switches panels on and off, shows the six save-slot names held in
 * SettingsDatabase, and starts a new or saved game. A new game goes from slot choice through an
 * overwrite prompt if the slot is taken, then name entry, then GoNewGame, which asks SaveAndLoad
 * to check the name before creating fresh database objects from prefabs, saving, and loading the
 * next scene. A saved game goes from slot choice straight to LoadGame, which reads the save named
 * in that slot. SaveAndLoad writes back into this class through rt and nameExists, so rt must be
 * set before any name check.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour {

	public static MainMenuManager rt;

	public GameObject buttonsMain;
	public GameObject menuSlotsNewGame;
	public GameObject menuSlotsLoadGame;
	public GameObject menuEnterYourName;
	public GameObject msgNameAlreadyExists;
	public GameObject msgMenuOverWrite;

	public Text txtSlot1;
	public Text txtSlot2;
	public Text txtSlot3;
	public Text txtSlot4;
	public Text txtSlot5;
	public Text txtSlot6;

	public Text txtLoadSlot1;
	public Text txtLoadSlot2;
	public Text txtLoadSlot3;
	public Text txtLoadSlot4;
	public Text txtLoadSlot5;
	public Text txtLoadSlot6;

	public Text inputField;

	public AudioSource audioSource;
	public AudioClip buttonSound;

	/// <summary>
	/// Set by SaveAndLoad.CheckIfNameIsChoosed; starting true means GoNewGame does nothing unless a
	/// check has cleared it.
	/// </summary>
	public bool nameExists=true;

	// Use this for initialization
	void Start () {
		rt = this;
		// Any database object still in the scene is destroyed here, before LoadGame or GoNewGame
		// create new ones from the prefabs.
		GameObject heroesDatabase = GameObject.FindGameObjectWithTag ("HeroesDatabase");
		if (heroesDatabase != null) {
			Destroy (heroesDatabase);
		}

		GameObject gameDatabase = GameObject.FindGameObjectWithTag ("GameDatabase");
		if (gameDatabase != null) {
			Destroy (gameDatabase);
		}

		buttonsMain.SetActive (true);
		menuEnterYourName.SetActive (false);
		menuSlotsNewGame.SetActive (false);
		msgNameAlreadyExists.SetActive (false);
		msgMenuOverWrite.SetActive (false);
		menuSlotsLoadGame.SetActive (false);
		// Fills SettingsDatabase with the stored slot names before either slot menu reads them.
		SaveAndLoad.rt.LoadSettings ();
	}

	/// <summary>
	/// Settings are reloaded each time, so the load buttons show the names last written to disk.
	/// </summary>
	public void MenuSlotsLoadActive () {
		SaveAndLoad.rt.LoadSettings ();
		buttonsMain.SetActive (false);
		menuEnterYourName.SetActive (false);
		menuSlotsLoadGame.SetActive (true);
		txtLoadSlot1.text = SettingsDatabase.rt.slot1;
		txtLoadSlot2.text = SettingsDatabase.rt.slot2;
		txtLoadSlot3.text = SettingsDatabase.rt.slot3;
		txtLoadSlot4.text = SettingsDatabase.rt.slot4;
		txtLoadSlot5.text = SettingsDatabase.rt.slot5;
		txtLoadSlot6.text = SettingsDatabase.rt.slot6;
	}

	public void MenuSlotsActive () {
		SaveAndLoad.rt.LoadSettings ();
		buttonsMain.SetActive (false);
		menuEnterYourName.SetActive (false);
		menuSlotsNewGame.SetActive (true);
		msgMenuOverWrite.SetActive (false);

		txtSlot1.text = SettingsDatabase.rt.slot1;
		txtSlot2.text = SettingsDatabase.rt.slot2;
		txtSlot3.text = SettingsDatabase.rt.slot3;
		txtSlot4.text = SettingsDatabase.rt.slot4;
		txtSlot5.text = SettingsDatabase.rt.slot5;
		txtSlot6.text = SettingsDatabase.rt.slot6;

	}

	public void MenuEnterYourNameActive () {
		buttonsMain.SetActive (false);
		menuSlotsNewGame.SetActive (false);
		menuEnterYourName.SetActive (true);
		msgMenuOverWrite.SetActive (false);
	}

	public void BackMenuEnterYourNameActive () {
		buttonsMain.SetActive (false);
		menuSlotsNewGame.SetActive (true);
		menuEnterYourName.SetActive (false);
	}

	public void BackMenuSlotsActive () {
		buttonsMain.SetActive (true);
		menuSlotsNewGame.SetActive (false);
		menuSlotsLoadGame.SetActive (false);
		menuEnterYourName.SetActive (false);
	}

	public void Slot1LoadChoosed () {
		SettingsDatabase.rt.slotSelected = 1;
		LoadGame ();
	}
	public void Slot2LoadChoosed () {
		SettingsDatabase.rt.slotSelected = 2;
		LoadGame ();
	}
	public void Slot3LoadChoosed () {
		SettingsDatabase.rt.slotSelected = 3;
		LoadGame ();
	}
	public void Slot4LoadChoosed () {
		SettingsDatabase.rt.slotSelected = 4;
		LoadGame ();
	}
	public void Slot5LoadChoosed () {
		SettingsDatabase.rt.slotSelected = 5;
		LoadGame ();
	}
	public void Slot6LoadChoosed () {
		SettingsDatabase.rt.slotSelected = 6;
		LoadGame ();
	}

	/// <summary>
	/// slotSelected is set before branching so that GoNewGame later writes the name into this slot.
	/// A slot whose label is not empty already holds a save, so the player is asked to confirm
	/// before entering a name.
	/// </summary>
	public void Slot1Choosed () {
		SettingsDatabase.rt.slotSelected = 1;
		if (txtSlot1.text != string.Empty) {
			MenuSureOverwrite ();
		} else {			
			MenuEnterYourNameActive ();
		}
	}

	public void Slot2Choosed () {
		SettingsDatabase.rt.slotSelected = 2;
		if (txtSlot2.text != string.Empty) {
			MenuSureOverwrite ();
		} else {
			MenuEnterYourNameActive ();
		}
	}
	public void Slot3Choosed () {
		SettingsDatabase.rt.slotSelected = 3;
		if (txtSlot3.text != string.Empty) {
			MenuSureOverwrite ();
		} else {
			MenuEnterYourNameActive ();
		}
	}
	public void Slot4Choosed () {
		SettingsDatabase.rt.slotSelected = 4;
		if (txtSlot4.text != string.Empty) {
			MenuSureOverwrite ();
		} else {
			MenuEnterYourNameActive ();
		}
	}
	public void Slot5Choosed () {
		SettingsDatabase.rt.slotSelected = 5;
		if (txtSlot5.text != string.Empty) {
			MenuSureOverwrite ();
		} else {
			MenuEnterYourNameActive ();
		}
	}
	public void Slot6Choosed () {
		SettingsDatabase.rt.slotSelected = 6;
		if (txtSlot6.text != string.Empty) {
			MenuSureOverwrite ();
		} else {
			MenuEnterYourNameActive ();
		}
	}

	public void NameAlreadyExists () {
		msgNameAlreadyExists.SetActive (true);
		menuEnterYourName.SetActive (false);
		// Invoke calls by method name after 2 seconds to bring the name entry panel back; renaming
		// NameAlreadyExistsFalse stops the panel from returning.
		Invoke ("NameAlreadyExistsFalse",2);
	}
	public void NameAlreadyExistsFalse () {
		menuEnterYourName.SetActive (true);
		msgNameAlreadyExists.SetActive (false);
	}

	public void CheckName () {
		// The check runs at once and sets nameExists, which GoNewGame reads right after this call.
		SaveAndLoad.rt.CheckIfNameIsChoosed (inputField.text);
	}
		

	public void MenuSureOverwrite () {
		msgMenuOverWrite.SetActive (true);
		menuSlotsNewGame.SetActive (false);
	}
	public void SureOverwrite () {
		msgMenuOverWrite.SetActive (false);
		MenuEnterYourNameActive ();
	}
	public void BackSureOverwrite () {
		msgMenuOverWrite.SetActive (false);
		// Going back rebuilds the slot menu from the saved settings, which also hides the
		// overwrite prompt.
		MenuSlotsActive ();
	}

	/// <summary>
	/// Used by the load buttons; the selected slot number picks which load label's text becomes the
	/// save name.
	/// </summary>
	public void LoadGame () {
		// The database objects are created first because Load and Save below read and write
		// HeroesDatabase.rt and GameDatabase.rt.
		Instantiate(Resources.Load("Savedata/HeroesDatabase",typeof(GameObject)));
		Instantiate(Resources.Load("Savedata/GameDatabase",typeof(GameObject)));

		if (SettingsDatabase.rt.slotSelected == 1) {
			SettingsDatabase.rt.saveGameName = txtLoadSlot1.text;
		}
		if (SettingsDatabase.rt.slotSelected == 2) {
			SettingsDatabase.rt.saveGameName = txtLoadSlot2.text;
		}
		if (SettingsDatabase.rt.slotSelected == 3) {
			SettingsDatabase.rt.saveGameName = txtLoadSlot3.text;
		}
		if (SettingsDatabase.rt.slotSelected == 4) {
			SettingsDatabase.rt.saveGameName = txtLoadSlot4.text;
		}
		if (SettingsDatabase.rt.slotSelected == 5) {
			SettingsDatabase.rt.saveGameName = txtLoadSlot5.text;
		}
		if (SettingsDatabase.rt.slotSelected == 6) {
			SettingsDatabase.rt.saveGameName = txtLoadSlot6.text;
		}
		// Load changes nothing if no file has that name; the game then saves straight back under
		// the same name and stores the settings with the chosen slot.
		SaveAndLoad.rt.Load (SettingsDatabase.rt.saveGameName);
		SaveAndLoad.rt.Save (SettingsDatabase.rt.saveGameName);
		SaveAndLoad.rt.SaveSettings ();
		SaveAndLoad.rt.LoadSettings ();
		// The scene change starts only after the settings file has been written.
		StartCoroutine (LoadNextScene (GameDatabase.rt.nextLevel));
	}

	/// <summary>
	/// An empty name or one that already has a save file stops here; the check itself has already
	/// shown the name-taken message.
	/// </summary>
	public void GoNewGame () {
		CheckName ();
		if (nameExists) {
			return;
		} else {
			// The New prefabs supply the starting data that is then saved under the entered name.
			Instantiate(Resources.Load("Savedata/HeroesDatabaseNew",typeof(GameObject)));
			Instantiate(Resources.Load("Savedata/GameDatabaseNew",typeof(GameObject)));

			// The name goes into the chosen slot only; a slotSelected outside 1 to 6 stores no
			// slot name, but the save file is still written.
			if (SettingsDatabase.rt.slotSelected == 1) {
				SettingsDatabase.rt.slot1 = inputField.text;
			} else if (SettingsDatabase.rt.slotSelected == 2) {
				SettingsDatabase.rt.slot2 = inputField.text;
			} else if (SettingsDatabase.rt.slotSelected == 3) {
				SettingsDatabase.rt.slot3 = inputField.text;
			} else if (SettingsDatabase.rt.slotSelected == 4) {
				SettingsDatabase.rt.slot4 = inputField.text;
			} else if (SettingsDatabase.rt.slotSelected == 5) {
				SettingsDatabase.rt.slot5 = inputField.text;
			} else if (SettingsDatabase.rt.slotSelected == 6) {
				SettingsDatabase.rt.slot6 = inputField.text;
			}
			SettingsDatabase.rt.saveGameName = inputField.text;
			SaveAndLoad.rt.Save (SettingsDatabase.rt.saveGameName);
			SaveAndLoad.rt.SaveSettings ();
			SaveAndLoad.rt.LoadSettings ();
			StartCoroutine (LoadNextScene (GameDatabase.rt.nextLevel));
		}
	}

	public void Quit () {
		Application.Quit ();
	}

	/// <summary>
	/// Polls the scene load once per frame until it reports done.
	/// </summary>
	IEnumerator LoadNextScene (int nextLevelGo) {
		AsyncOperation asyncLoad = SceneManager.LoadSceneAsync (1);
		while(!asyncLoad.isDone) {
			yield return null;
		}
	}

	public void PlayButtonSound () {
		// PlayOneShot at 0.7 volume lets quick clicks overlap instead of cutting each other off.
		audioSource.PlayOneShot (buttonSound, 0.7F);
	}
}
