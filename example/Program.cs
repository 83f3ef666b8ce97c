// Starts the game in the engine stand-in and plays one short session through the game's own
// scripts, printing after each step what a player would see. The engine's part is done here:
// buttons call the scripts' public methods, the input field's Text is set, a controller sets Input,
// and trigger contacts and animation events are sent with SendMessage.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // The name is entered in the new-game field and also names the save file read after the
        // stage is won, as name plus ".Extension".
        string playerName = args.Length > 0 ? args[0] : "Player";
        // A fresh save folder, so the session can start a new game under the same name each run.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
        // Prefabs go into Resources before any scene loads, so the first scene's scripts can
        // already find them there.
        Scenes.RegisterPrefabs();
        // Subscribed before the first load, since Scenes.Build only runs from this handler.
        SceneManager.sceneLoaded += Scenes.OnSceneLoaded;
        SceneManager.LoadSceneAsync(0);
        // Loop.Frame carries out a pending load at the end of a frame, after Start and Update, so
        // the new scene's scripts cannot start before the second frame.
        Run(2);

        Console.WriteLine("== Main menu (saves in " + Application.persistentDataPath + ")");
        var menu = MainMenuManager.rt;
        menu.MenuSlotsActive();
        // Each label is bracketed, so an empty slot prints as [].
        Console.WriteLine("New Game slots: " + string.Join(" | ", new[] { menu.txtSlot1, menu.txtSlot2, menu.txtSlot3, menu.txtSlot4, menu.txtSlot5, menu.txtSlot6 }.Select(t => "[" + t.text + "]")));
        menu.Slot1Choosed();
        Console.WriteLine("Slot 1 chosen; name entry shown: " + menu.menuEnterYourName.activeSelf);
        menu.inputField.text = "";
        menu.GoNewGame();
        Console.WriteLine("Go with an empty name; 'name already exists' shown: " + menu.msgNameAlreadyExists.activeSelf + ", name entry shown: " + menu.menuEnterYourName.activeSelf);
        // 21 frames of 0.1 s make 2.1 s, just past the two seconds the next line reports, with
        // room for float rounding.
        Run(21);
        Console.WriteLine("2 seconds later; 'name already exists' shown: " + menu.msgNameAlreadyExists.activeSelf + ", name entry shown: " + menu.menuEnterYourName.activeSelf);
        menu.inputField.text = playerName;
        menu.GoNewGame();
        // Sorted because Directory.GetFiles promises no order, which keeps the printout the same
        // from run to run.
        foreach (var file in Directory.GetFiles(Application.persistentDataPath).OrderBy(f => f))
            Console.WriteLine("Saved " + Path.GetFileName(file) + ": " + File.ReadAllText(file));
        Run(2);

        Console.WriteLine("== Lobby (scene " + SceneManager.GetActiveScene().buildIndex + ")");
        Console.WriteLine("Player 1 at " + GameObject.FindWithTag("Player1").transform.position + ", Cam1 at " + GameObject.FindWithTag("Cam1").transform.position);
        // Start2 is held for one frame and released in the next, like a short tap.
        Input.SetButton("Start2", true);
        Run(1);
        Input.SetButton("Start2", false);
        Run(1);
        Console.WriteLine("Start2 pressed; players: " + LobbyManager.rt.players + ", Player2 at " + GameObject.FindWithTag("Player2").transform.position);
        for (int i = 1; i <= 2; i++)
            Console.WriteLine("Cam" + i + " viewport: " + GameObject.FindWithTag("Cam" + i).GetComponentInChildren<Camera>().rect);
        GameObject.Find("CanvasSceneManager").GetComponent<CanvasSceneManager>().NextLevel();
        Run(2);

        Console.WriteLine("== Stage (scene " + SceneManager.GetActiveScene().buildIndex + ")");
        var cards = GameObject.FindWithTag("CanvasFichas1").GetComponent<CanvasManager>();
        PrintCard(cards);
        cards.ChooseHeroCardRight();
        // One frame runs before the next printout, giving the scripts an Update after the choice.
        Run(1);
        PrintCard(cards);
        cards.AndreaGo();
        Run(2);
        var hero = GameObject.FindWithTag("Player1").GetComponent<PlayerCtrl>();
        Console.WriteLine(hero.heroName + " appears at " + hero.transform.position + ": level " + hero.level + ", health " + hero.health + ", power " + hero.power + ", speed " + hero.speed + ", stamina " + hero.stamina);
        var healthPanel = GameObject.FindWithTag("CanvasHealth1").GetComponent<CanvasHealthManager>();
        Console.WriteLine("Health panel: heroes left " + healthPanel.txtheroesLeft.text + ", out " + healthPanel.txtheroesOut.text + ", health bar " + healthPanel.imgHeroHealth.fillAmount + ", max bar " + healthPanel.imgHeroHealthMax.fillAmount);
        hero.groundSensor.SendMessage("OnTriggerEnter", GameObject.Find("Ground").GetComponent<Collider>());
        Input.SetAxis("Horizontal1", 1);
        Run(3);
        Input.SetAxis("Horizontal1", 0);
        Console.WriteLine("Stick right: facing " + hero.transform.forward + ", Speed " + hero.anim.GetFloat("Speed"));
        Input.SetButton("Action1", true);
        Run(1);
        Console.WriteLine("Action1: Shoot " + hero.anim.GetBool("Shoot"));
        float stamina = hero.stamina;
        // No animation clips play, so the clip's Shoot event is sent by hand; Scenes gives each
        // hero a staminaLossShoot of 10 to compare with the stamina printout.
        hero.gameObject.SendMessage("Shoot", 1f);
        Console.WriteLine("Animation event Shoot: bullet fired: " + (GameObject.Find("Bullet(Clone)") != null) + ", stamina " + stamina + " -> " + hero.stamina);
        Input.SetButton("Action1", false);
        var heroCollider = hero.GetComponent<Collider>();
        for (int i = 1; i <= 3; i++)
        {
            // The three crystals match the crystalsMax of 3 that Scenes sets, and the hero's
            // collider touches each one in turn.
            GameObject.Find("Crystal" + i).SendMessage("OnTriggerEnter", heroCollider);
            Run(1);
            Console.WriteLine("Crystal " + i + " taken; crystals: " + StageManager.rt.txtCrystalHave.text);
        }
        Run(1);
        var database = HeroesDatabase.rt;
        Console.WriteLine("Stage won: " + HeroManager.rt.p1Win + ", win panel shown: " + StageManager.rt.youWin.activeSelf + ", hero gone: " + (GameObject.FindWithTag("Player1") == null));
        Console.WriteLine("Levels: MyPlayer " + database.levelMyPlayer + ", Andrea " + database.levelAndrea + ", Magnus " + database.levelMagnus + ", Dante " + database.levelDante + "; level1 " + GameDatabase.rt.level1);
        string time = StageManager.rt.txtTime.text;
        // Five frames add 0.5 s, so the two clock texts show whether the clock still runs after
        // the win.
        Run(5);
        Console.WriteLine("Clock: " + time + " then " + StageManager.rt.txtTime.text + " (record " + StageManager.rt.timeStageRecord.ToString("0.0") + ")");
        StageManager.rt.youWin.GetComponent<CanvasSceneManager>().NextLevel();
        // Read before any further frame runs, so this is the file as it stands right after
        // NextLevel.
        Console.WriteLine("Saved " + playerName + ".Extension: " + File.ReadAllText(Path.Combine(Application.persistentDataPath, playerName + ".Extension")));
        Run(2);
        Console.WriteLine("== Next stage (scene " + SceneManager.GetActiveScene().buildIndex + ")");
        // Looked up again, because the earlier reference belongs to the stage that was just
        // unloaded.
        PrintCard(cards = GameObject.FindWithTag("CanvasFichas1").GetComponent<CanvasManager>());
    }

    static void PrintCard(CanvasManager cards)
    {
        var card = HeroManager.rt.cardsp1.First(c => c.activeSelf);
        Console.WriteLine("Card " + card.name + ": level " + cards.txtLevel.text + ", health " + Stat(cards.txtHealth) + ", power " + Stat(cards.txtPower) + ", speed " + Stat(cards.txtSpeed) + ", stamina " + Stat(cards.txtStamina));
    }

    /// <summary>
    /// No green reads as red, else no red reads as green, else yellow: (1, 0, 0) gives " (red)",
    /// (0, 1, 0) gives " (green)" and white (1, 1, 1) gives " (yellow)".
    /// </summary>
    static string Stat(Text text) => text.text + (text.color.g == 0 ? " (red)" : text.color.r == 0 ? " (green)" : " (yellow)");

    static void Run(int frames)
    {
        // Every frame lasts 0.1 s of game time, so Run(10) advances timers and Invoke delays by
        // one second.
        for (int i = 0; i < frames; i++) Loop.Frame(0.1f);
    }
}
