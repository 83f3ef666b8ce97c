// Does the engine's part of loading: builds in code what the game's scenes and prefabs would hold,
// with only the objects, names, tags, layers and Inspector values that the scripts look up or read.
// Art and sound are blank placeholders. The scene files themselves are not part of the project.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Scenes and prefabs are built only from GameObjects made by Make, with the components and field
/// values set here. Build makes a fresh set on each load, and RegisterPrefabs runs once before the
/// first load.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Order matters: index i picks the colour in RegisterPrefabs and the card slot in Stage, where
    /// cardsp1[0] to [3] become MyPlayer, Andrea, Magnus and Dante.
    /// </summary>
    public static readonly string[] heroNames = { "MyPlayer", "Andrea", "Magnus", "Dante" };

    /// <summary>Hands a loaded scene's build index to Build, as the engine would load that scene.</summary>
    public static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        Build(scene.buildIndex);
    }

    /// <summary>Registers every prefab that the scripts load from Resources.</summary>
    public static void RegisterPrefabs()
    {
        // One colour per hero, paired by index with heroNames; the first, (0.2, 0.4, 1, 1), goes
        // to MyPlayer.
        Color[] colors = { new Color(0.2f, 0.4f, 1, 1), Color.red, Color.green, Color.yellow };
        for (int i = 0; i < heroNames.Length; i++)
        {
            Resources.Add("Heroes/" + heroNames[i], Hero(heroNames[i], colors[i]));
            // Each capsule prefab is tagged Capsule and carries the same name in capsuleName, e.g.
            // "DanteCapsule", stored under the Resources path "Capsulas/DanteCapsule".
            var capsule = Make(heroNames[i] + "Capsule", null, 0, "Capsule");
            capsule.AddComponent<BoxCollider>();
            capsule.AddComponent<Capsule>().capsuleName = heroNames[i] + "Capsule";
            Resources.Add("Capsulas/" + heroNames[i] + "Capsule", capsule);
        }
        var rig = Make("MainCameraController");
        var mainCamera = rig.AddComponent<MainCamera>();
        mainCamera.numPlayer = "1";
        // MainCamera sits on the rig's root and the Camera on its child. The offset (0, 5, -8)
        // equals the gap between each lobby seat and its camera point, e.g. seat 2 at (3, 0, 0)
        // and camera 2 at (3, 5, -8).
        mainCamera.offset = new Vector3(0, 5, -8);
        Make("Camera", rig.transform).AddComponent<Camera>();
        Resources.Add("MainCameraController", rig);
        // The three ordinary projectiles share one setup and the Bullet script, each with its own
        // inactive Explosion child as ptexplosion; only the Resources key differs.
        foreach (var name in new[] { "Bullet", "Arrow", "MageRay" })
        {
            var bullet = Projectile(name, out var explosion);
            bullet.AddComponent<Bullet>().ptexplosion = explosion;
            Resources.Add(name, bullet);
        }
        var megaBullet = Projectile("MegaBullet", out var megaExplosion);
        megaBullet.AddComponent<MegaBullet>().ptexplosion = megaExplosion;
        Resources.Add("MegaBullet", megaBullet);
        var mageExplosion = Make("MageExplosion");
        mageExplosion.AddComponent<DestroyParticles>();
        Resources.Add("MageExplosion", mageExplosion);
        // The plain and the New database prefabs get identical values, so both start every hero at
        // level 1 with the same four stats, e.g. Magnus at health 90, power 85, speed 40 and
        // stamina 45.
        foreach (var name in new[] { "HeroesDatabase", "HeroesDatabaseNew" })
        {
            var database = Make(name, null, 0, "HeroesDatabase").AddComponent<HeroesDatabase>();
            database.levelMyPlayer = database.levelAndrea = database.levelMagnus = database.levelDante = 1;
            database.healthMyPlayer = 60; database.powerMyPlayer = 50; database.speedMyPlayer = 55; database.staminaMyPlayer = 60;
            database.healthAndrea = 50; database.powerAndrea = 70; database.speedAndrea = 75; database.staminaAndrea = 65;
            database.healthMagnus = 90; database.powerMagnus = 85; database.speedMagnus = 40; database.staminaMagnus = 45;
            database.healthDante = 70; database.powerDante = 60; database.speedDante = 60; database.staminaDante = 85;
            Resources.Add("Savedata/" + name, database.gameObject);
        }
        foreach (var name in new[] { "GameDatabase", "GameDatabaseNew" })
        {
            var database = Make(name, null, 0, "GameDatabase").AddComponent<GameDatabase>();
            database.menuLevel = 0;
            Resources.Add("Savedata/" + name, database.gameObject);
        }
    }

    /// <summary>
    /// Every object and component given to the hero script is a child or component of this prefab,
    /// so when Loop.Clone copies it, these references are remapped to the copy's own parts.
    /// </summary>
    static GameObject Hero(string name, Color color)
    {
        var hero = Make(name, null, 11);
        hero.AddComponent<BoxCollider>();
        var pc = hero.AddComponent<PlayerCtrl>();
        pc.heroName = name;
        pc.color = color;
        pc.anim = hero.AddComponent<Animator>();
        pc.rbody = hero.AddComponent<Rigidbody>();
        pc.staminaLossShoot = 10;
        pc.staminaLossMegaShoot = 30;
        pc.groundSensor = Make("GroundSensor", hero.transform);
        pc.groundSensor.AddComponent<GroundSensor>();
        // The sensor starts inactive, so its GroundSensor gets no Awake until the object is
        // activated.
        pc.groundSensor.SetActive(false);
        pc.weapon = Make("Weapon", hero.transform, 13);
        pc.weapon.AddComponent<BoxCollider>();
        // The weapon and every projectile sit on layer 13 and deal a damageOfWeapon of 10.
        pc.weapon.AddComponent<DamageControl>().damageOfWeapon = 10;
        // The weapon spawn point is 1 up and 1 forward of the hero, and the chosen-capsule point
        // is 1 left and 1 up.
        pc.weaponPos = Make("WeaponPos", hero.transform).transform;
        pc.weaponPos.localPosition = new Vector3(0, 1, 1);
        pc.capsuleStartPos = Make("CapsuleStartPos", hero.transform).transform;
        pc.capsuleChoosedPos = Make("CapsuleChoosedPos", hero.transform).transform;
        pc.capsuleChoosedPos.localPosition = new Vector3(-1, 1, 0);
        pc.psMegashoot = Make("PsMegashoot", hero.transform).AddComponent<ParticleSystem>();
        var body = Make("Body", hero.transform);
        // One Material object is assigned to both the renderer and MaterialColor.mat, so a colour
        // set through either one is the colour the renderer holds.
        body.AddComponent<MaterialColor>().mat = body.AddComponent<Renderer>().material = new Material(null);
        var killer = Make("HeroKiller", hero.transform).AddComponent<HeroKiller>();
        killer.col = killer.gameObject.AddComponent<BoxCollider>();
        killer.col2 = killer.gameObject.AddComponent<BoxCollider>();
        killer.col3 = killer.gameObject.AddComponent<BoxCollider>();
        return hero;
    }

    /// <summary>
    /// The Explosion child is handed back through the out parameter, so the caller can attach it to
    /// whichever projectile script it adds.
    /// </summary>
    static GameObject Projectile(string name, out GameObject explosion)
    {
        var bullet = Make(name, null, 13);
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<BoxCollider>();
        bullet.AddComponent<DamageControl>().damageOfWeapon = 10;
        explosion = Make("Explosion", bullet.transform);
        explosion.AddComponent<DestroyParticles>();
        // The explosion starts inactive, so its DestroyParticles gets no Awake or Start until it
        // is activated.
        explosion.SetActive(false);
        return bullet;
    }

    /// <summary>Builds the scene of a build index into the world: 0 the main menu, 1 the lobby, 2 to 4 the stages.</summary>
    public static void Build(int buildIndex)
    {
        // Every scene, the menu included, gets its own SaveAndLoad object before its other
        // contents.
        Make("SaveAndLoad").AddComponent<SaveAndLoad>();
        if (buildIndex == 0) Menu();
        else if (buildIndex == 1) Lobby();
        else Stage(buildIndex);
    }

    static void Menu()
    {
        Make("SettingsDatabase").AddComponent<SettingsDatabase>();
        var manager = Make("MainMenuManager").AddComponent<MainMenuManager>();
        var t = manager.transform;
        manager.audioSource = manager.gameObject.AddComponent<AudioSource>();
        manager.buttonSound = new AudioClip("ButtonSound");
        manager.buttonsMain = Make("ButtonsMain", t);
        var hover = Make("ButtonNewGame", manager.buttonsMain.transform).AddComponent<ButtonSoundHover>();
        // The hover sound component shares the manager's AudioSource instead of having its own.
        hover.audioSource = manager.audioSource;
        hover.hoverButtonSound = new AudioClip("HoverButtonSound");
        manager.menuSlotsNewGame = Make("MenuSlotsNewGame", t);
        var slots = manager.menuSlotsNewGame.transform;
        manager.txtSlot1 = Label("TxtSlot1", slots); manager.txtSlot2 = Label("TxtSlot2", slots); manager.txtSlot3 = Label("TxtSlot3", slots);
        manager.txtSlot4 = Label("TxtSlot4", slots); manager.txtSlot5 = Label("TxtSlot5", slots); manager.txtSlot6 = Label("TxtSlot6", slots);
        manager.menuSlotsLoadGame = Make("MenuSlotsLoadGame", t);
        slots = manager.menuSlotsLoadGame.transform;
        manager.txtLoadSlot1 = Label("TxtLoadSlot1", slots); manager.txtLoadSlot2 = Label("TxtLoadSlot2", slots); manager.txtLoadSlot3 = Label("TxtLoadSlot3", slots);
        manager.txtLoadSlot4 = Label("TxtLoadSlot4", slots); manager.txtLoadSlot5 = Label("TxtLoadSlot5", slots); manager.txtLoadSlot6 = Label("TxtLoadSlot6", slots);
        manager.menuEnterYourName = Make("MenuEnterYourName", t);
        // All twelve slot labels start as empty Text; the name field is a plain Text too, and the
        // example host sets its text as a player would type it.
        manager.inputField = Label("InputField", manager.menuEnterYourName.transform);
        manager.msgNameAlreadyExists = Make("MsgNameAlreadyExists", t);
        manager.msgMenuOverWrite = Make("MsgMenuOverWrite", t);
    }

    static void Lobby()
    {
        var heroManager = Make("HeroManager").AddComponent<HeroManager>();
        // The flag and the three inactive lobby figures are set only in the lobby; the stage's
        // HeroManager gets capsule counts and cards instead.
        heroManager.isInLobbyOrNot = true;
        heroManager.canvas1 = Make("Canvas1", null, 0, "Canvas1");
        heroManager.canvas1.SetActive(false);
        heroManager.andreaLobby = Make("AndreaLobby");
        heroManager.magnusLobby = Make("MagnusLobby");
        heroManager.danteLobby = Make("DanteLobby");
        heroManager.andreaLobby.SetActive(false);
        heroManager.magnusLobby.SetActive(false);
        heroManager.danteLobby.SetActive(false);
        heroManager.timeOutMenu = Make("TimeOutMenu");
        // The lobby has a StageManager too, numbered stage 1 with next stage 2 and marked by
        // thisIsLobby.
        var stage = StageManager(1, 2);
        stage.thisIsLobby = true;
        var lobby = Make("LobbyManager").AddComponent<LobbyManager>();
        var starts = Make("StartPositions").transform;
        Transform[] seats = new Transform[4], cams = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            seats[i] = Make("StartPos" + (i + 1), starts).transform;
            // Each seat sits 3 units right of the one before it, with its camera point 5 up and 8
            // back: seat 2 is at (3, 0, 0) and camera 2 at (3, 5, -8).
            seats[i].localPosition = new Vector3(i * 3, 0, 0);
            cams[i] = Make("StartPosCamera" + (i + 1)).transform;
            cams[i].localPosition = new Vector3(i * 3, 5, -8);
        }
        lobby.player1Pos = seats[0]; lobby.player2Pos = seats[1]; lobby.player3Pos = seats[2]; lobby.player4Pos = seats[3];
        lobby.cam1Pos = cams[0]; lobby.cam2Pos = cams[1]; lobby.cam3Pos = cams[2]; lobby.cam4Pos = cams[3];
        Make("Ground", null, 9).AddComponent<BoxCollider>();
        Make("ControlsZone").AddComponent<ControlsZone>();
        // The example host finds this object by name and calls NextLevel on it to leave the lobby.
        Make("CanvasSceneManager").AddComponent<CanvasSceneManager>();
    }

    static void Stage(int buildIndex)
    {
        var heroManager = Make("HeroManager").AddComponent<HeroManager>();
        // Both capsule counts start at 1, matching the single Capsule pickup placed below.
        heroManager.capsulesInThisStage = 1;
        heroManager.capsulesNow = 1;
        var canvas1 = heroManager.canvas1 = Make("Canvas1", null, 0, "Canvas1");
        canvas1.AddComponent<Canvas>();
        // Canvas1 and everything under it start inactive, so the card and health scripts get no
        // Awake until it is shown.
        canvas1.SetActive(false);
        Make("ArrowLeft", canvas1.transform);
        var cards = Make("CanvasFichas1", canvas1.transform, 0, "CanvasFichas1").AddComponent<CanvasManager>();
        var t = cards.transform;
        cards.areDead = Make("AreDead", t);
        cards.youWin = Make("YouWin", t);
        cards.fichasMenu = Make("FichasMenu", t);
        cards.txtLeft = Label("TxtLeft", t, "0"); cards.txtOut = Label("TxtOut", t, "0"); cards.txtLevel = Label("TxtLevel", t, "0");
        cards.txtHealth = Label("TxtHealth", t, "0"); cards.txtPower = Label("TxtPower", t, "0");
        cards.txtSpeed = Label("TxtSpeed", t, "0"); cards.txtStamina = Label("TxtStamina", t, "0");
        // Each card is named after its hero, and the example host reports the shown card by that
        // name.
        foreach (var name in heroNames) heroManager.cardsp1.Add(Make(name, cards.fichasMenu.transform));
        heroManager.MyPlayerCard = heroManager.cardsp1[0];
        heroManager.AndreaCard = heroManager.cardsp1[1];
        heroManager.MagnusCard = heroManager.cardsp1[2];
        heroManager.DanteCard = heroManager.cardsp1[3];
        var health = Make("CanvasHealth1", canvas1.transform, 0, "CanvasHealth1").AddComponent<CanvasHealthManager>();
        t = health.transform;
        health.myPlayerHealth = Make("MyPlayerHealth", t); health.andreaHealth = Make("AndreaHealth", t);
        health.magnusHealth = Make("MagnusHealth", t); health.danteHealth = Make("DanteHealth", t);
        health.txtheroesLeft = Label("TxtHeroesLeft", t); health.txtheroesOut = Label("TxtHeroesOut", t);
        health.imgHeroHealth = Make("ImgHeroHealth", t).AddComponent<Image>();
        health.imgHeroStamina = Make("ImgHeroStamina", t).AddComponent<Image>();
        health.imgHeroHealthMax = Make("ImgHeroHealthMax", t).AddComponent<Image>();
        health.imgHeroStaminaMax = Make("ImgHeroStaminaMax", t).AddComponent<Image>();
        heroManager.timeOutMenu = Make("TimeOutMenu");
        heroManager.timeOutMenu.AddComponent<CanvasSceneManager>();
        // The next stage is the following build index, except that stage 4 leads back to build
        // index 1, the lobby: 2 gives 3, 3 gives 4, 4 gives 1.
        var stage = StageManager(buildIndex, buildIndex == 4 ? 1 : buildIndex + 1);
        // The stage's YouWinMenu gets a CanvasSceneManager, which the example host calls to move
        // on after a win; the lobby's YouWinMenu has none.
        stage.youWin.AddComponent<CanvasSceneManager>();
        var players = Make("PlayerManager").AddComponent<PlayerManager>();
        // A stage holds one player, whose start point sits at the origin and whose camera point
        // sits at (0, 5, -8).
        players.players = 1;
        Make("EventSystem").AddComponent<EventSystem>();
        players.player1Pos = Make("StartPos1", Make("StartPositions").transform).transform;
        players.cam1Pos = Make("StartPosCamera1").transform;
        players.cam1Pos.localPosition = new Vector3(0, 5, -8);
        // Three crystals, at x = 4, 8 and 12 along z = 10, one for each of the crystalsMax of 3
        // set in StageManager.
        for (int i = 1; i <= 3; i++) Pickup<Crystal>("Crystal" + i, new Vector3(i * 4, 0, 10));
        Pickup<Kit>("Kit", new Vector3(-4, 0, 6));
        Pickup<Power>("Power", new Vector3(4, 0, 6));
        var capsule = Pickup<Capsule>("Capsule", new Vector3(0, 0, 20));
        capsule.capsuleName = "Capsule";
        capsule.tag = "Capsule";
        // Ground, Water, Finish and Wall differ only in name and layer: 9, 10, 12 and 14.
        Make("Ground", null, 9).AddComponent<BoxCollider>();
        Make("Water", null, 10).AddComponent<BoxCollider>();
        Make("Finish", null, 12).AddComponent<BoxCollider>();
        Make("Wall", null, 14).AddComponent<BoxCollider>();
        Zombie();
    }

    static StageManager StageManager(int thisStage, int nextStage)
    {
        var stage = Make("StageManager").AddComponent<StageManager>();
        stage.thisStageIs = thisStage;
        stage.nextStageIs = nextStage;
        // Each stage clock starts at 120, and every scene built here needs three crystals, the
        // lobby included.
        stage.timeStage = 120;
        stage.crystalsMax = 3;
        stage.txtTime = Label("TxtTime", stage.transform);
        stage.txtCrystalHave = Label("TxtCrystalHave", stage.transform);
        stage.timeFill = Make("TimeFill", stage.transform).AddComponent<Image>();
        stage.animClockEnding = stage.gameObject.AddComponent<Animator>();
        // YouWinMenu is a root object, separate from the card panel's YouWin child, and starts
        // hidden.
        stage.youWin = Make("YouWinMenu");
        stage.youWin.SetActive(false);
        return stage;
    }

    static void Zombie()
    {
        // The zombie starts at (0, 0, 30) on layer 15 with the Zombie tag. Its way points are root
        // objects 10 units to either side, so they stay put when it moves.
        var zombie = Make("Zombie", null, 15, "Zombie");
        zombie.transform.localPosition = new Vector3(0, 0, 30);
        zombie.AddComponent<BoxCollider>();
        var ctrl = zombie.AddComponent<ZombieCtrl>();
        ctrl.health = 50;
        zombie.AddComponent<Animator>();
        zombie.AddComponent<NavMeshAgent>().stoppingDistance = 0.5f;
        ctrl.blood = Make("Blood", zombie.transform).AddComponent<ParticleSystem>();
        ctrl.wayPoints = new[] { Make("WayPoint1").transform, Make("WayPoint2").transform };
        ctrl.wayPoints[0].localPosition = new Vector3(-10, 0, 30);
        ctrl.wayPoints[1].localPosition = new Vector3(10, 0, 30);
        ctrl.BonusObj = Make("Bonus", zombie.transform);
        var sounds = zombie.AddComponent<ZombieSounds>();
        sounds.audioSource = zombie.AddComponent<AudioSource>();
        sounds.attackSound = new AudioClip("AttackSound");
        sounds.hitSound = new AudioClip("HitSound");
        // Each zone script under the zombie gets the same ZombieCtrl, while ZombieHits is given
        // the ZombieKiller.
        var watch = Make("WatchZone", zombie.transform).AddComponent<WatchZone>();
        watch.zombieCtrl = ctrl;
        watch.audioSource = watch.gameObject.AddComponent<AudioSource>();
        watch.warningSound = new AudioClip("WarningSound");
        Make("AttackZone", zombie.transform).AddComponent<AttackZone>().zombieCtrl = ctrl;
        Make("DeadZombie", zombie.transform).AddComponent<DeadZombie>().zombieCtrl = ctrl;
        var killer = Make("ZombieKiller", zombie.transform).AddComponent<ZombieKiller>();
        killer.col = killer.gameObject.AddComponent<BoxCollider>();
        Make("ZombieHits", zombie.transform).AddComponent<ZombieHits>().zc = killer;
    }

    /// <summary>
    /// Each pickup is a root object with a BoxCollider and one T, placed by local position, which
    /// for a root object is also its world position.
    /// </summary>
    static T Pickup<T>(string name, Vector3 position) where T : Component, new()
    {
        var pickup = Make(name);
        pickup.transform.localPosition = position;
        pickup.AddComponent<BoxCollider>();
        return pickup.AddComponent<T>();
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        var label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject Make(string name, Transform parent = null, int layer = 0, string tag = "Untagged")
    {
        // Layer and tag go in the initializer, so a caller that passes neither gets layer 0 and
        // "Untagged"; a null parent leaves the object at the root.
        var g = new GameObject(name) { layer = layer, tag = tag };
        g.transform.parent = parent;
        return g;
    }
}
