/*
 * Spawns up to four local players in a lobby, each a copy of the Heroes/MyPlayer prefab with its
 * own camera from MainCameraController, placed at the matching inspector transforms. Start adds
 * player one; Update watches the Start2 to Start4 buttons and adds the next player in order, so
 * players also serves as the count of filled slots. Spawned objects are tagged PlayerN and CamN,
 * and DeletePlayer finds them again by those tags and shifts the tags and numPlayer strings down
 * one slot when player one leaves.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LobbyManager : MonoBehaviour {

	/// <summary>
	/// Set in Start, so it stays null until this object's Start has run.
	/// </summary>
	public static LobbyManager rt;
	/// <summary>
	/// Count of players spawned so far; NewPlayer raises it, DeletePlayer lowers it, and Update
	/// uses it to choose the next slot number.
	/// </summary>
	public int players;
	public int numHeroChoosed;
	public string numPlayerChoosedHero;

	public GameObject player1;
	public Transform player1Pos;
	public GameObject cam1;
	public Transform cam1Pos;
	public bool Player1IsChoosen;

	public GameObject player2;
	public Transform player2Pos;
	public GameObject cam2;
	public Transform cam2Pos;
	public bool Player2IsChoosen;

	public GameObject player3;
	public Transform player3Pos;
	public GameObject cam3;
	public Transform cam3Pos;
	public bool Player3IsChoosen;

	public GameObject player4;
	public Transform player4Pos;
	public GameObject cam4;
	public Transform cam4Pos;
	public bool Player4IsChoosen;

	// Use this for initialization
	public void Start () {
		rt = this;
		NewPlayer (1);
	}

	// Update is called once per frame
	public void Update () {
		// A press of any Start button numbered above the current count adds the next player, not
		// the pressed one: with one player, pressing Start4 adds player 2.
		if (Input.GetButtonDown ("Start2") || Input.GetButtonDown ("Start3") || Input.GetButtonDown ("Start4")) {
			if (players == 1) {
				NewPlayer (players + 1);
				// The return keeps one press from adding two players in a frame: without it
				// players would now be 2, and the Start4 check below could add player 3 as well.
				return;
			}
		}
		if (Input.GetButtonDown ("Start3") || Input.GetButtonDown ("Start4")) {
			if (players == 2) {
				NewPlayer (players + 1);
				return;
			}
		}
		if (Input.GetButtonDown ("Start4")) {
			if (players == 3) {
				NewPlayer (players + 1);
			}
		}
	}

	/// <summary>
	/// Each call fills one slot from 1 to 4 and adds one to players; any other number does nothing.
	/// Calling it twice for the same slot spawns a second set and overwrites that slot's fields.
	/// </summary>
	public void NewPlayer (int numPlayer) {

		if (numPlayer == 1) {
			player1 = Instantiate(Resources.Load("Heroes/MyPlayer",typeof(GameObject))) as GameObject;
			player1.transform.localPosition = player1Pos.position;
			player1.transform.localRotation = player1Pos.rotation;
			// The PlayerN and CamN tags are how DeletePlayer finds these objects again.
			player1.tag = "Player" + numPlayer.ToString();

			cam1 = Instantiate (Resources.Load ("MainCameraController", typeof(GameObject))) as GameObject;
			cam1.transform.localPosition = cam1Pos.position;
			cam1.transform.localRotation = cam1Pos.rotation;
			cam1.tag = "Cam" + numPlayer.ToString();

			Player1IsChoosen = true;
			players ++;
		}
		if (numPlayer == 2) {
			player2 = Instantiate(Resources.Load("Heroes/MyPlayer",typeof(GameObject))) as GameObject;
			player2.transform.localPosition = player2Pos.position;
			player2.transform.localRotation = player2Pos.rotation;
			player2.tag = "Player" + numPlayer.ToString();

			cam2 = Instantiate (Resources.Load ("MainCameraController", typeof(GameObject))) as GameObject;
			cam2.transform.localPosition = cam2Pos.position;
			cam2.transform.localRotation = cam2Pos.rotation;
			cam2.tag = "Cam" + numPlayer.ToString();

			Player2IsChoosen = true;
			players ++;
		}
		if (numPlayer == 3) {
			player3 = Instantiate(Resources.Load("Heroes/MyPlayer",typeof(GameObject))) as GameObject;
			player3.transform.localPosition = player3Pos.position;
			player3.transform.localRotation = player3Pos.rotation;
			player3.tag = "Player" + numPlayer.ToString();

			cam3 = Instantiate (Resources.Load ("MainCameraController", typeof(GameObject))) as GameObject;
			cam3.transform.localPosition = cam3Pos.position;
			cam3.transform.localRotation = cam3Pos.rotation;
			cam3.tag = "Cam" + numPlayer.ToString();

			Player3IsChoosen = true;
			players ++;
		}
		if (numPlayer == 4) {
			player4 = Instantiate(Resources.Load("Heroes/MyPlayer",typeof(GameObject))) as GameObject;
			player4.transform.localPosition = player4Pos.position;
			player4.transform.localRotation = player4Pos.rotation;
			player4.tag = "Player" + numPlayer.ToString();

			cam4 = Instantiate (Resources.Load ("MainCameraController", typeof(GameObject))) as GameObject;
			cam4.transform.localPosition = cam4Pos.position;
			cam4.transform.localRotation = cam4Pos.rotation;
			cam4.tag = "Cam" + numPlayer.ToString();

			Player4IsChoosen = true;
			players ++;
		}
	}

	/// <summary>
	/// Acts only when slot 1 is removed while all four players are present. Player one and its
	/// camera are destroyed, then each remaining player and camera moves down one slot by tag and
	/// numPlayer string: the old Player3 becomes Player2 with numPlayer "2".
	/// </summary>
	public void DeletePlayer (int numPlayer) {
		if (numPlayer == 1) {
			if (players == 4) {
				GameObject Player1 = GameObject.FindWithTag ("Player1");
				GameObject Cam1 = GameObject.FindWithTag ("Cam1");
				GameObject Player2 = GameObject.FindWithTag ("Player2");
				GameObject Cam2 = GameObject.FindWithTag ("Cam2");
				GameObject Player3 = GameObject.FindWithTag ("Player3");
				GameObject Cam3 = GameObject.FindWithTag ("Cam3");
				GameObject Player4 = GameObject.FindWithTag ("Player4");
				GameObject Cam4 = GameObject.FindWithTag ("Cam4");

				PlayerCtrl Player2Ctrl = Player2.GetComponent<PlayerCtrl> ();
				PlayerCtrl Player3Ctrl = Player3.GetComponent<PlayerCtrl> ();
				PlayerCtrl Player4Ctrl = Player4.GetComponent<PlayerCtrl> ();
				Destroy (Player1);
				Destroy (Cam1);
				if (Player2 != null) {
					Player2.tag = "Player1";
					Player2Ctrl.numPlayer = "1";
				}
				if (Player3 != null) {
					Player3.tag = "Player2";
					Player3Ctrl.numPlayer = "2";
				}
				if (Player4 != null) {
					Player4.tag = "Player3";
					Player4Ctrl.numPlayer = "3";
				}
				if (Cam2 != null) {
					Cam2.tag = "Cam1";
					Cam2.GetComponent<MainCamera> ().numPlayer = "1";
				}
				if (Cam3 != null) {
					Cam3.tag = "Cam2";
					Cam3.GetComponent<MainCamera> ().numPlayer = "2";
				}
				if (Cam4 != null) {
					Cam4.tag = "Cam3";
					Cam4.GetComponent<MainCamera> ().numPlayer = "3";
				}
				// Three players remain, so the next Start4 press adds a player in slot 4 again.
				players--;
			}
		}
	}

}
