/*
 * Tests that drive the lobby, a stage and the main menu through World helpers, checking seat
 * bookkeeping, split-screen viewports, camera rig turning and following, and the end-of-stage
 * buttons that save a slot and load a scene. Each test first loads a scene or the menu through
 * World. It then presses buttons, sets input axes or calls manager methods, and runs frames.
 * Finally it asserts on tags, counts and component values, found by tag or by hierarchy path.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LobbyTests
{
    [Fact]
    public void PlayersJoinOneSeatPerPressAndMoveDownWhenPlayerOneLeaves()
    {
        World.Scene(1);
        World.Near(GameObject.Find("StartPositions/StartPos1").transform.position, GameObject.FindWithTag("Player1").transform.position);
        World.Near(GameObject.Find("StartPosCamera1").transform.position, GameObject.FindWithTag("Cam1").transform.position);
        Assert.NotNull(GameObject.Find("AndreaLobby"));
        Assert.Null(GameObject.Find("MagnusLobby"));
        // With only seat 1 filled, deleting player 1 still leaves the count at 1.
        LobbyManager.rt.DeletePlayer(1);
        Assert.Equal(1, LobbyManager.rt.players);
        // The same Start4 button fills the next free seat on each press, so seats 2, 3 and 4 come
        // from three presses of one button, and numPlayer holds the seat as a string.
        for (int seat = 2; seat <= 4; seat++)
        {
            World.Press("Start4");
            Assert.Equal(seat, LobbyManager.rt.players);
            Assert.Equal(seat.ToString(), GameObject.FindWithTag("Player" + seat).GetComponent<PlayerCtrl>().numPlayer);
            World.Near(GameObject.Find("StartPositions/StartPos" + seat).transform.position, GameObject.FindWithTag("Player" + seat).transform.position);
        }
        var second = GameObject.FindWithTag("Player2");
        var fourth = GameObject.FindWithTag("Player4");
        var cam2 = GameObject.FindWithTag("Cam2");
        // With four seated, removing player 1 moves every later seat down by one: Player2 becomes
        // Player1 and Player4 becomes Player3, and rig Cam2 is retagged Cam1 and keeps following
        // the former second player. Two frames run before these checks.
        LobbyManager.rt.DeletePlayer(1);
        World.Run(2);
        Assert.Equal(3, LobbyManager.rt.players);
        Assert.Equal("Player1", second.tag);
        Assert.Equal("1", second.GetComponent<PlayerCtrl>().numPlayer);
        Assert.Equal("Player3", fourth.tag);
        Assert.Equal("3", fourth.GetComponent<PlayerCtrl>().numPlayer);
        Assert.Equal("Cam1", cam2.tag);
        Assert.Same(second, cam2.GetComponent<MainCamera>().target);
        // Three players remain, so seats 1 and 3 get the top quarters, the same layout the
        // three-player case of the viewport test expects.
        Assert.Equal(new Rect(0, .5f, .5f, .5f), View(1));
        Assert.Equal(new Rect(.5f, .5f, .5f, .5f), View(3));
        Assert.Null(GameObject.FindWithTag("Player4"));
    }

    /// <summary>
    /// The Camera is looked up with GetComponentInChildren, so it may sit on the rig itself or on a
    /// child of it.
    /// </summary>
    static Rect View(int seat) => GameObject.FindWithTag("Cam" + seat).GetComponentInChildren<Camera>().rect;

    [Fact]
    public void SplitScreenViewportsTurnsAndFollowing()
    {
        World.Scene(1);
        // Rects are (x, y, width, height) in viewport units from the bottom left. One player gets
        // the full screen and two split top and bottom. With three, seats 1 and 3 share the top
        // and seat 2 keeps the bottom half. With four, each seat has a quarter: 1 top left, 2
        // bottom left, 3 top right, 4 bottom right.
        Assert.Equal(new Rect(0, 0, 1, 1), View(1));
        World.Press("Start2");
        Assert.Equal(new Rect(0, .5f, 1, .5f), View(1));
        Assert.Equal(new Rect(0, 0, 1, .5f), View(2));
        World.Press("Start3");
        Assert.Equal(new Rect(0, .5f, .5f, .5f), View(1));
        Assert.Equal(new Rect(0, 0, 1, .5f), View(2));
        Assert.Equal(new Rect(.5f, .5f, .5f, .5f), View(3));
        World.Press("Start4");
        Assert.Equal(new Rect(0, .5f, .5f, .5f), View(1));
        Assert.Equal(new Rect(0, 0, .5f, .5f), View(2));
        Assert.Equal(new Rect(.5f, .5f, .5f, .5f), View(3));
        Assert.Equal(new Rect(.5f, 0, .5f, .5f), View(4));

        var rig = GameObject.FindWithTag("Cam1").transform;
        // Two frames of RotateR1 at -1 give -3 degrees about Y. Four frames of RotateL1 at +1 then
        // end at +3, a 6 degree swing, which fits both axes turning the rig by the same 1.5
        // degrees per frame at full deflection.
        Input.SetAxis("RotateR1", -1);
        World.Run(2);
        Input.SetAxis("RotateR1", 0);
        World.Near(Quaternion.Euler(0, -3, 0) * new Vector3(0, 0, 1), rig.forward);
        Input.SetAxis("RotateL1", 1);
        World.Run(4);
        World.Near(Quaternion.Euler(0, 3, 0) * new Vector3(0, 0, 1), rig.forward);
        Input.SetAxis("RotateL1", 0);

        var hero = GameObject.FindWithTag("Player1");
        // After 150 frames the rig settles at the hero's position plus (0, 5, -8). Once the hero
        // is destroyed, it settles at the same offset from StartPosCamera1.
        hero.transform.position = new Vector3(10, 0, 0);
        World.Run(150);
        World.Near(new Vector3(10, 5, -8), rig.position);
        Object.Destroy(hero);
        World.Run(150);
        World.Near(GameObject.Find("StartPosCamera1").transform.position + new Vector3(0, 5, -8), rig.position);

        // In a stage the count comes from PlayerManager.
        World.Scene(2);
        foreach (var (players, view) in new[] { (2, new Rect(0, .5f, 1, .5f)), (3, new Rect(0, .5f, .5f, .5f)), (1, new Rect(0, 0, 1, 1)) })
        {
            // One frame is enough for the viewport to follow a new count. The order 2, 3, 1 also
            // checks that the view returns to full screen when the count falls.
            PlayerManager.rt.players = players;
            World.Run(1);
            Assert.Equal(view, View(1));
        }
    }

    [Fact]
    public void EndOfStageButtonsSaveAndLoadTheirScene()
    {
        World.Menu();
        // A new game in slot 1 named Ana starts in scene 1, and NextLevel then moves it to scene
        // 2.
        MainMenuManager.rt.Slot1Choosed();
        MainMenuManager.rt.inputField.text = "Ana";
        MainMenuManager.rt.GoNewGame();
        World.Run(2);
        World.Get<CanvasSceneManager>("CanvasSceneManager").NextLevel();
        World.Run(2);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        HeroesDatabase.rt.levelAndrea = 3;
        GameDatabase.rt.level1 = true;
        StageManager.rt.youWin.SetActive(true);
        StageManager.rt.youWin.GetComponent<CanvasSceneManager>().NextLevel();
        // The save text already holds the new values right after NextLevel returns, before any
        // frame runs, while the build index only changes after World.Run.
        Assert.Contains("\"levelAndrea\":3", World.Saved("Ana"));
        Assert.Contains("\"level1\":true", World.Saved("Ana"));
        World.Run(2);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(3, HeroesDatabase.rt.levelAndrea);
        Assert.True(GameDatabase.rt.level1);

        HeroesDatabase.rt.levelMagnus = 5;
        HeroManager.rt.timeOutMenu.SetActive(true);
        // Restart saves the slot and reloads the same scene index 3, and the changed level
        // survives the reload.
        HeroManager.rt.timeOutMenu.GetComponent<CanvasSceneManager>().Restart();
        Assert.Contains("\"levelMagnus\":5", World.Saved("Ana"));
        World.Run(2);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(5, HeroesDatabase.rt.levelMagnus);

        HeroesDatabase.rt.levelDante = 2;
        // The settings object is held here so the test can check that the same instance is still
        // current after returning to scene 0.
        var settings = SettingsDatabase.rt;
        HeroManager.rt.timeOutMenu.SetActive(true);
        HeroManager.rt.timeOutMenu.GetComponent<CanvasSceneManager>().GoToMenu();
        Assert.Contains("\"levelDante\":2", World.Saved("Ana"));
        World.Run(2);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(MainMenuManager.rt.buttonsMain);
        Assert.Equal(2, HeroesDatabase.rt.levelDante);
        Assert.Same(settings, SettingsDatabase.rt);

        // The next game's databases are kept in turn, and a copy made while they live is dropped.
        MainMenuManager.rt.Slot2Choosed();
        MainMenuManager.rt.inputField.text = "Bea";
        MainMenuManager.rt.GoNewGame();
        World.Run(2);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(HeroesDatabase.rt != null && GameDatabase.rt != null && SettingsDatabase.rt != null);
        // The second slot starts from fresh hero values (1), not Ana's saved 2.
        Assert.Equal(1, HeroesDatabase.rt.levelDante);
        HeroesDatabase.rt.levelDante = 4;
        GameDatabase.rt.level2 = true;
        // Values set on the live databases before copying survive one frame, and no clone of
        // GameDatabase remains to be found by name.
        foreach (var copy in new[] { "HeroesDatabase", "GameDatabase" })
            Object.Instantiate(Resources.Load("Savedata/" + copy, typeof(GameObject)));
        World.Run(1);
        Assert.Equal(4, HeroesDatabase.rt.levelDante);
        Assert.True(GameDatabase.rt.level2);
        Assert.Null(GameObject.Find("GameDatabase(Clone)"));
    }
}
