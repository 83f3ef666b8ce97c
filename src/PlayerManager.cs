/*
 * Sets up the single local player outside the lobby: Start creates the camera, links the Canvas1
 * canvas and the event system to it, and finds the hero-choice and health canvases. ChooseHero
 * then spawns the picked hero and swaps the hero-choice canvas for the health one, and
 * CanvasAppear swaps them back.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class PlayerManager : MonoBehaviour {

	public static PlayerManager rt;
	public int players;
	public int numHeroChoosed;
	public string numPlayerChoosedHero;
	public EventSystem eventSystem;

	public GameObject player1;
	public Transform player1Pos;
	public GameObject cam1;
	public Transform cam1Pos;
	public GameObject canvas1;
	public GameObject canvasFichas1;
	public GameObject canvasHealth1;
	public Canvas canvasCam1;
	public Camera mainCamera1;
	public bool Player1IsChoosen;
	public ArrayList heroesP1;

	// Use this for initialization
	public void Start () {
		rt = this;
		// Nothing is set up while HeroManager reports the lobby, so in that case ChooseHero finds
		// no canvases to swap.
		if (!HeroManager.rt.isInLobbyOrNot) {			


			cam1 = Instantiate (Resources.Load ("MainCameraController", typeof(GameObject))) as GameObject;
			cam1.transform.localPosition = cam1Pos.position;
			cam1.transform.localRotation = cam1Pos.rotation;
			cam1.tag = "Cam1";

			canvas1 = GameObject.FindGameObjectWithTag ("Canvas1");
			canvas1.transform.position = new Vector3 (0, 0, 0);
			canvas1.tag = "Canvas1";
			// The name must be Canvas1 for the path lookup of ArrowLeft below.
			canvas1.name = "Canvas1";
			canvasCam1 = canvas1.GetComponent<Canvas>();
			mainCamera1 = cam1.GetComponentInChildren<Camera> ();
			canvasCam1.worldCamera = mainCamera1;

			eventSystem = GameObject.Find("EventSystem").GetComponent<EventSystem>();
			eventSystem.firstSelectedGameObject = GameObject.Find("Canvas1/ArrowLeft");

			canvasFichas1 = GameObject.FindGameObjectWithTag ("CanvasFichas1");
			// Found while still active, since tag lookups skip inactive objects; it is hidden only
			// afterwards.
			canvasHealth1 = GameObject.FindGameObjectWithTag ("CanvasHealth1");
			canvasHealth1.SetActive (false);
		}
	}

	public void ChooseHero (int hero) {
		numHeroChoosed = hero;
		numPlayerChoosedHero = "1";
		NewPlayer (1);
	}

	public void NewPlayer (int numPlayer) {
		if (numPlayer == 1) {
			// numHeroChoosed indexes HeroManager.rt.heroesp1 directly, so it must be a valid index
			// into that list.
			player1 = Instantiate(HeroManager.rt.heroesp1[numHeroChoosed]);
			player1.transform.localPosition = player1Pos.position;
			player1.transform.localRotation = player1Pos.rotation;
			player1.tag = "Player" + numPlayer.ToString();

			Player1IsChoosen = true;
			canvasFichas1.SetActive (false);
			canvasHealth1.SetActive (true);
		}
	}
	public void CanvasAppear () {
		canvasFichas1.SetActive (true);
		canvasHealth1.SetActive (false);
	}
}
