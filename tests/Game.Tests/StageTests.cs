/*
 * Plays through a stage scene and the lobby by calling game handlers directly and feeding
 * collisions, input and time through the World helper. Most tests load scene 2 with World.Scene
 * and pick a hero with World.Cards and World.Choose. They then check the shared records
 * HeroesDatabase.rt and GameDatabase.rt, which change when heroes die, escape or take every
 * crystal. World.Run advances whole steps. The zombie moving 0.5 in one step at speed 5 shows a
 * step of 0.1 seconds unless a shorter one is passed, and the step counts below rest on that.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class StageTests
{
    [Fact]
    public void StageStartsWithCameraCanvasAndTheFirstUnlockedCard()
    {
        World.Scene(2);
        var pm = PlayerManager.rt;
        // The stage tags player one's camera Cam1 and points Canvas1 at the Camera under it.
        Assert.Equal("Cam1", pm.cam1.tag);
        Assert.Same(pm.cam1.GetComponentInChildren<Camera>(), GameObject.Find("Canvas1").GetComponent<Canvas>().worldCamera);
        // Keyboard and pad navigation starts on the left arrow of the card picker.
        Assert.Equal("ArrowLeft", World.Get<EventSystem>("EventSystem").firstSelectedGameObject.name);
        Assert.False(pm.canvasHealth1.activeSelf);
        var cards = World.Cards;
        // Of the four hero cards, only the first starts shown. Its stats read health 60 and speed
        // 55.
        Assert.Equal(new[] { true, false, false, false }, HeroManager.rt.cardsp1.ConvertAll(c => c.activeSelf));
        Assert.Equal("60", cards.txtHealth.text);
        Assert.Equal("55", cards.txtSpeed.text);

        HeroesDatabase.rt.ACTmagnusp1 = true;
        HeroesDatabase.rt.healthAndrea = 49;
        HeroesDatabase.rt.staminaAndrea = 80;
        // Right steps through active heroes only and wraps around. With Magnus now active and
        // Dante not, it goes Andrea, Magnus, MyPlayer, and then Left walks back.
        foreach (var (right, shown) in new[] { (true, "Andrea"), (true, "Magnus"), (true, "MyPlayer"), (false, "Magnus"), (false, "Andrea") })
        {
            if (right) cards.ChooseHeroCardRight();
            else cards.ChooseHeroCardLeft();
            Assert.Equal(new[] { shown }, HeroManager.rt.cardsp1.FindAll(c => c.activeSelf).ConvertAll(c => c.name));
        }
        // Stat colours are set a step later. Andrea's 49 health shows red and her 80 stamina
        // green, and MyPlayer's power of 50 shows yellow below.
        World.Run(1);
        Assert.Equal(Color.red, cards.txtHealth.color);
        Assert.Equal(Color.yellow, cards.txtPower.color);
        Assert.Equal(Color.green, cards.txtStamina.color);
        cards.ChooseHeroCardLeft();
        World.Run(1);
        Assert.Equal("50", cards.txtPower.text);
        Assert.Equal(Color.yellow, cards.txtPower.color);

        // When the picker comes back after a hero is gone, it starts again from the left.
        HeroesDatabase.rt.ACTdantep1 = true;
        // Two steps right from MyPlayer reach Magnus, who is then chosen and drowned in the Water
        // collider.
        cards.ChooseHeroCardRight();
        cards.ChooseHeroCardRight();
        var magnus = World.Choose("Magnus");
        World.Touch(magnus.groundSensor, World.Get<Collider>("Water"));
        World.Run(1);
        Assert.Equal(new[] { "MyPlayer" }, HeroManager.rt.cardsp1.FindAll(c => c.activeSelf).ConvertAll(c => c.name));
    }

    [Fact]
    public void ChoosingAHeroSpawnsItWithItsLevelledStats()
    {
        World.Scene(2);
        // Level 3 raises Andrea's stats. Health comes out 53, against 51 at level 1 in the later
        // tests, with power 73, speed 78 and maximum stamina 68.
        HeroesDatabase.rt.levelAndrea = 3;
        World.Cards.ChooseHeroCardRight();
        var hero = World.Choose("Andrea");
        // Choosing a hero clears its ACT flag and records its name in heroActive1.
        Assert.False(HeroesDatabase.rt.ACTandreap1);
        Assert.Equal("Andrea", HeroesDatabase.rt.heroActive1);
        Assert.Equal("Player1", hero.tag);
        // The hero spawns at StartPos1. The card canvas then hides and the health canvas shows.
        World.Near(GameObject.Find("StartPositions/StartPos1").transform.position, hero.transform.position);
        Assert.Equal(3, hero.level);
        Assert.Equal(53, hero.health);
        Assert.Equal(73, hero.power);
        Assert.Equal(78, hero.speed);
        Assert.Equal(68, hero.maxStamina);
        Assert.False(PlayerManager.rt.canvasFichas1.activeSelf);
        Assert.True(PlayerManager.rt.canvasHealth1.activeSelf);

        // Each stat is capped at 99; a name that is no hero leaves the earlier values.
        World.Scene(2);
        HeroesDatabase.rt.ACTdantep1 = true;
        HeroesDatabase.rt.powerDante = 95;
        HeroesDatabase.rt.levelDante = 6;
        hero = World.Choose("Dante");
        Assert.Equal(99, hero.power);
        // Dante's health of 76 at level 6 is under the cap, so only power is clamped.
        Assert.Equal(76, hero.health);
        HeroesDatabase.rt.LoadHero("Nobody", "");
        Assert.Equal(99, HeroesDatabase.rt.power);
        Assert.Equal(6, HeroesDatabase.rt.level);
    }

    [Fact]
    public void TheHerosBodyTakesItsColour()
    {
        World.Scene(2);
        World.Cards.ChooseHeroCardRight();
        var hero = World.Choose("Andrea");
        World.Run(1);
        // Andrea's body material turns red one step after she spawns.
        Assert.Equal(Color.red, hero.GetComponentInChildren<MaterialColor>().mat.color);
    }

    [Fact]
    public void HealthPanelShowsTheActiveHerosBars()
    {
        World.Scene(2);
        World.Cards.ChooseHeroCardRight();
        var hero = World.Choose("Andrea", 0.05f);
        var panel = World.Get<CanvasHealthManager>("Canvas1/CanvasHealth1");
        Assert.True(panel.andreaHealth.activeSelf);
        Assert.False(panel.myPlayerHealth.activeSelf || panel.magnusHealth.activeSelf || panel.danteHealth.activeSelf);
        // Only Andrea's row shows, and at spawn the counts read 2 heroes left and 0 out.
        Assert.Equal("2", panel.txtheroesLeft.text);
        Assert.Equal("0", panel.txtheroesOut.text);
        Assert.Equal(1, panel.imgHeroHealthMax.fillAmount);
        World.Run(1, 0.05f);
        // The max bars are the maximum over 100, so Andrea's 51 gives 0.51. The current bars also
        // divide by 100: 30 health gives 0.3, while the max bar stays put.
        Assert.Equal(0.51f, panel.imgHeroHealthMax.fillAmount, 3);
        Assert.Equal(panel.heroStamina / 100f, panel.imgHeroStaminaMax.fillAmount, 3);
        hero.health = 30;
        hero.stamina = 20;
        World.Run(1);
        Assert.Equal(0.3f, panel.imgHeroHealth.fillAmount, 3);
        // Stamina matches 0.2 only to two places because it regenerates during the step.
        Assert.Equal(0.2f, panel.imgHeroStamina.fillAmount, 2);
        Assert.Equal(0.51f, panel.imgHeroHealthMax.fillAmount, 3);
    }

    [Fact]
    public void TheControllerTurnsMovesAndActsTheHero()
    {
        World.Scene(2);
        var hero = World.Choose("MyPlayer");
        // The camera faces +x, so Horizontal 1 (camera right) turns the hero to face -z. The Speed
        // parameter reads 4.09 at full input.
        GameObject.FindWithTag("Cam1").transform.rotation = Quaternion.Euler(0, 90, 0);
        World.Touch(hero.groundSensor, World.Get<Collider>("Ground"));
        Input.SetAxis("Horizontal1", 1);
        World.Run(1);
        World.Near(new Vector3(0, 0, -1), hero.transform.forward);
        Assert.Equal(4.09f, hero.anim.GetFloat("Speed"), 3);
        Input.SetAxis("Horizontal1", 0);
        Input.SetAxis("Vertical1", 1);
        // Vertical 1 asks for the camera's forward, +x. After a 0.05 step the hero faces a yaw of
        // 135, halfway between the 180 of -z and the 90 of +x, so turning is gradual.
        World.Run(1, 0.05f);
        World.Near(Quaternion.Euler(0, 135, 0) * new Vector3(0, 0, 1), hero.transform.forward);
        Input.SetAxis("Vertical1", 0);
        World.Run(1);
        Assert.Equal(0, hero.anim.GetFloat("Speed"));

        // Jump, Action and SuperAction set the Jumping, Shoot and Megashoot parameters. Releasing
        // Action and SuperAction clears theirs and stops the megashot particles.
        Input.SetButton("Jump1", true);
        Input.SetButton("Action1", true);
        Input.SetButton("SuperAction1", true);
        World.Run(1);
        Assert.True(hero.anim.GetBool("Jumping"));
        Assert.True(hero.anim.GetBool("Shoot"));
        Assert.True(hero.anim.GetBool("Megashoot"));
        hero.psMegashoot.Play();
        Input.SetButton("Action1", false);
        Input.SetButton("SuperAction1", false);
        World.Run(1);
        Assert.False(hero.anim.GetBool("Shoot"));
        Assert.False(hero.anim.GetBool("Megashoot"));
        Assert.False(hero.psMegashoot.isPlaying);

        // Stamina regains 0.2 over two steps, which is one per second. Values above the maxima are
        // pulled back to maxStamina and maxHealth.
        hero.stamina = 20;
        World.Run(2);
        Assert.Equal(20.2f, hero.stamina, 3);
        hero.stamina = 200;
        hero.health = 200;
        World.Run(2);
        Assert.Equal(hero.maxStamina, hero.stamina);
        Assert.Equal(hero.maxHealth, hero.health);

        // In the lobby the hero only walks.
        World.Scene(1);
        // In scene 1, the lobby, Action sets no Shoot. The hero moves at the same 4.09 speed and
        // faces +x for Horizontal 1.
        hero = GameObject.FindWithTag("Player1").GetComponent<PlayerCtrl>();
        hero.grounded = true;
        Input.SetButton("Action1", true);
        Input.SetAxis("Horizontal1", 1);
        World.Run(1);
        Assert.False(hero.anim.GetBool("Shoot"));
        Assert.Equal(4.09f, hero.anim.GetFloat("Speed"), 3);
        World.Near(new Vector3(1, 0, 0), hero.transform.forward);
    }

    [Fact]
    public void AttackEventsSpendStaminaOnTheirShots()
    {
        World.Scene(2);
        var hero = World.Choose("MyPlayer");
        // With 5 stamina every attack event is refused: nothing is spent and no shot spawns.
        hero.stamina = 5;
        foreach (var attack in new[] { "Shoot", "Arrow", "MageShoot", "MegaShoot", "MageExplosion", "MegaKick" })
            hero.gameObject.SendMessage(attack, 1f);
        Assert.Equal(5, hero.stamina);
        Assert.Null(GameObject.Find("Bullet(Clone)"));
        Assert.Null(GameObject.Find("MageExplosion(Clone)"));

        hero.transform.position = new Vector3(2, 0, 0);
        // Light attacks cost 10 and heavy ones 30. Each spawns its shot at weaponPos, except
        // MageExplosion, which spawns at the hero, and MegaKick, which spawns nothing.
        foreach (var (attack, shot, cost) in new[] { ("Shoot", "Bullet", 10), ("Arrow", "Arrow", 10), ("MageShoot", "MageRay", 10), ("MegaShoot", "MegaBullet", 30), ("MageExplosion", "MageExplosion", 30), ("MegaKick", null, 30) })
        {
            hero.stamina = 100;
            hero.gameObject.SendMessage(attack, 1f);
            Assert.Equal(100 - cost, hero.stamina);
            if (shot != null)
                World.Near(shot == "MageExplosion" ? hero.transform.position : hero.weaponPos.position, GameObject.Find(shot + "(Clone)").transform.position);
        }
        // The chargeMegashoot event plays psMegashoot.
        hero.gameObject.SendMessage("chargeMegashoot");
        Assert.True(hero.psMegashoot.isPlaying);
    }

    [Fact]
    public void ShotsFlyExplodeOnHardLayersAndDealPowerDamage()
    {
        World.Scene(2);
        var hero = World.Choose("MyPlayer");
        hero.stamina = 100;
        foreach (var attack in new[] { "Shoot", "Arrow", "MageShoot", "MegaShoot" })
            hero.gameObject.SendMessage(attack, 1f);
        var bullet = GameObject.Find("Bullet(Clone)");
        var explosion = bullet.GetComponent<Bullet>().ptexplosion;
        World.Run(1);
        // The bullet moves 0.2 along z per step, which is 2 units per second.
        World.Near(hero.weaponPos.position + new Vector3(0, 0, 0.2f), bullet.transform.position);
        // Shot damage is the hero's power over 5 plus 10, so MyPlayer's 51 gives 20.2.
        Assert.Equal(51 / 5f + 10, bullet.GetComponent<DamageControl>().damage, 3);
        foreach (var (shot, layer) in new[] { ("Arrow", "Ground"), ("MageRay", "Zombie"), ("MegaBullet", "Wall") })
        {
            var flying = GameObject.Find(shot + "(Clone)");
            // Water leaves a shot flying, while the Ground, Zombie and Wall layers destroy it one
            // step after contact.
            World.Touch(flying, World.Get<Collider>("Water"));
            Assert.True(flying.activeSelf);
            World.Touch(flying, World.Get<Collider>(layer));
            World.Run(1);
            Assert.True(flying == null);
        }
        // An untouched bullet lasts 37 steps. Its explosion is then unparented and shown, and is
        // destroyed 21 steps later.
        World.Run(36);
        Assert.True(bullet != null);
        World.Run(1);
        Assert.True(bullet == null);
        Assert.True(explosion.activeSelf);
        Assert.Null(explosion.transform.parent);
        World.Run(20);
        Assert.True(explosion != null);
        World.Run(1);
        Assert.True(explosion == null);
    }

    [Fact]
    public void HeroesDieOfHitsWaterAndTimeLeavingTheirCapsule()
    {
        World.Scene(2);
        World.Cards.ChooseHeroCardRight();
        var hero = World.Choose("Andrea");
        // The hit takes 20 from Andrea's 51 and sets the Hit parameter.
        hero.Hit(20);
        Assert.Equal(31, hero.health);
        Assert.True(hero.anim.GetBool("Hit"));
        World.Touch(hero.groundSensor, World.Get<Collider>("Ground"));
        hero.transform.position = new Vector3(3, 0, 4);
        World.Run(1);
        World.Touch(hero.groundSensor, World.Get<Collider>("Water"));
        // Water takes health from 31 to -70 here, a loss of 101.
        Assert.Equal(-70, hero.health);
        // The generic Capsule object goes with the hero. Andrea's own capsule appears 5 above
        // where she drowned at (3, 0, 4).
        var generic = GameObject.Find("Capsule");
        World.Run(1);
        Assert.True(hero == null);
        Assert.True(generic == null);
        World.Near(new Vector3(3, 5, 4), GameObject.Find("AndreaCapsule(Clone)").transform.position);
        // The card canvas returns, the health canvas hides and one capsule is counted.
        Assert.True(PlayerManager.rt.canvasFichas1.activeSelf);
        Assert.False(PlayerManager.rt.canvasHealth1.activeSelf);
        Assert.Equal(1, HeroManager.rt.capsulesNow);

        World.Scene(2);
        hero = World.Choose("MyPlayer");
        // With 0.05 seconds left the clock runs out within two steps. That kills the hero and
        // leaves its capsule.
        StageManager.rt.timeStage = 0.05f;
        World.Run(2);
        Assert.True(hero == null);
        Assert.NotNull(GameObject.Find("MyPlayerCapsule(Clone)"));
        Assert.Null(GameObject.Find("Capsule"));

        // A hero dying as the last crystal is taken wins nothing; dying as time runs out leaves one capsule.
        foreach (var timeOut in new[] { false, true })
        {
            World.Scene(2);
            World.Cards.ChooseHeroCardRight();
            hero = World.Choose("Andrea");
            for (int i = 1; i <= (timeOut ? 0 : 3); i++) World.Touch("Crystal" + i, hero);
            if (timeOut) StageManager.rt.timeStage = 0.05f;
            hero.health = 0;
            World.Run(1);
            // In both cases Andrea is not marked out and stays at level 1. Destroying her capsule
            // clears it, and no second one appears.
            Assert.False(HeroesDatabase.rt.OUTandreap1);
            Assert.Equal(1, HeroesDatabase.rt.levelAndrea);
            Object.Destroy(GameObject.Find("AndreaCapsule(Clone)"));
            World.Run(1);
            Assert.Null(GameObject.Find("AndreaCapsule(Clone)"));
        }
    }

    [Fact]
    public void PickupsGiveCrystalsHealthAndStaminaToPlayersOnly()
    {
        World.Scene(2);
        var hero = World.Choose("MyPlayer");
        // Pickups ignore colliders that are not players, so Ground touching a crystal or kit
        // changes nothing.
        World.Touch("Crystal1", World.Get<Collider>("Ground"));
        World.Touch("Kit", World.Get<Collider>("Ground"));
        World.Run(1);
        Assert.Equal(0, StageManager.rt.crystalsHave);
        Assert.NotNull(GameObject.Find("Crystal1"));
        World.Touch("Crystal1", hero);
        // A crystal counts at once on contact, but its removal waits a step.
        Assert.Equal(1, StageManager.rt.crystalsHave);
        hero.health = 40;
        hero.stamina = 50;
        World.Touch("Kit", hero);
        World.Touch("Power", hero);
        // Kit adds 30 health and Power adds 30 stamina. After a step both are clamped down to the
        // hero's maxima.
        Assert.Equal(70, hero.health);
        Assert.Equal(80, hero.stamina);
        World.Run(1);
        Assert.Null(GameObject.Find("Crystal1"));
        Assert.Null(GameObject.Find("Kit"));
        Assert.Null(GameObject.Find("Power"));
        Assert.Equal(hero.maxHealth, hero.health);
        Assert.Equal(hero.maxStamina, hero.stamina);
    }

    [Fact]
    public void CapsulesAreCarriedByTheFirstPlayerAndHandedInAtTheFinish()
    {
        World.Scene(2);
        var hero = World.Choose("MyPlayer");
        var andrea = Object.Instantiate(Resources.Load("Capsulas/AndreaCapsule", typeof(GameObject))) as GameObject;
        var magnus = Object.Instantiate(Resources.Load("Capsulas/MagnusCapsule", typeof(GameObject))) as GameObject;
        magnus.transform.position = new Vector3(0, 0, 5);
        World.Run(1);
        // With the default records, Andrea's capsule hides itself after a step while Magnus's
        // stays.
        Assert.False(andrea.activeSelf);
        Assert.True(magnus.activeSelf);
        World.Touch(magnus, World.Get<Collider>("Ground"));
        // A Ground contact does not pick the capsule up. The first player to touch it keeps it, so
        // the later layer-11 object leaves it with the hero.
        Assert.False(magnus.GetComponent<Capsule>().isChoosed);
        World.Touch(magnus, hero);
        var other = new GameObject("Other") { layer = 11 };
        other.AddComponent<BoxCollider>();
        World.Touch(magnus, other.transform);
        Assert.Same(hero.gameObject, magnus.GetComponent<Capsule>().playerChoosen);
        Assert.Same(hero.transform, magnus.transform.parent);
        Assert.True(hero.haveCapsule);
        Assert.Equal("MagnusCapsule", hero.capsuleChoosedName);
        // While carried, it closes on capsuleChoosedPos by 1 over ten steps, which is 1 unit per
        // second.
        float before = (magnus.transform.position - hero.capsuleChoosedPos.position).magnitude;
        World.Run(10);
        Assert.Equal(before - 1, (magnus.transform.position - hero.capsuleChoosedPos.position).magnitude, 3);

        // Reaching Finish marks the hero and the carried capsule's hero as out, and empties the
        // capsule count.
        World.Touch(hero.groundSensor, World.Get<Collider>("Finish"));
        Assert.True(HeroesDatabase.rt.OUTmyplayerp1);
        Assert.True(HeroesDatabase.rt.OUTmagnusp1);
        Assert.Equal(0, HeroManager.rt.capsulesNow);
    }

    /// <summary>
    /// Takes all three crystals with the given hero, then lets one step pass so the stage can
    /// react.
    /// </summary>
    static void Win(PlayerCtrl hero)
    {
        for (int i = 1; i <= 3; i++) World.Touch("Crystal" + i, hero);
        World.Run(1);
    }

    [Fact]
    public void AllCrystalsLevelUpActiveAndEscapedHeroesAndSetTheStageFlag()
    {
        // Stages 2, 3 and 4 set level1, level2 and level3 of GameDatabase.rt in turn.
        for (int stage = 2; stage <= 4; stage++)
        {
            World.Scene(stage);
            var db = HeroesDatabase.rt;
            db.levelMagnus = 3;
            db.levelDante = 2;
            db.ACTdantep1 = true;
            db.OUTdantep1 = true;
            World.Cards.ChooseHeroCardRight();
            var hero = World.Choose("Andrea");
            Win(hero);
            Assert.True(hero == null);
            Assert.True(db.OUTandreap1);
            // After Andrea's win, MyPlayer and Andrea stay active and rise one level. Dante,
            // active and out, goes from 2 to 3, while inactive Magnus is reset from 3 to 1.
            Assert.Equal(new[] { 2, 2, 1, 3 }, new[] { db.levelMyPlayer, db.levelAndrea, db.levelMagnus, db.levelDante });
            Assert.Equal(new[] { true, true, false, true }, new[] { db.ACTmyplayerp1, db.ACTandreap1, db.ACTmagnusp1, db.ACTdantep1 });
            Assert.Equal(new[] { stage == 2, stage == 3, stage == 4 }, new[] { GameDatabase.rt.level1, GameDatabase.rt.level2, GameDatabase.rt.level3 });
            Assert.True(StageManager.rt.youWin.activeSelf);
        }

        // A capsule still carried when the last crystal is taken rescues its hero too.
        World.Scene(2);
        var carrier = World.Choose("MyPlayer");
        // The carrier touches Magnus's capsule before the crystals, so Magnus comes back active
        // and rises from 1 to 2.
        World.Touch(Object.Instantiate(Resources.Load("Capsulas/MagnusCapsule", typeof(GameObject))) as GameObject, carrier);
        Win(carrier);
        Assert.True(HeroesDatabase.rt.ACTmagnusp1);
        Assert.Equal(2, HeroesDatabase.rt.levelMagnus);
    }

    [Fact]
    public void TheLastHeroLosesByDyingAndWinsByEscaping()
    {
        foreach (var escape in new[] { false, true })
        {
            World.Scene(2);
            var db = HeroesDatabase.rt;
            // With MyPlayer inactive, Andrea is the last hero, and card 0 is chosen directly.
            db.ACTmyplayerp1 = false;
            db.levelAndrea = 4;
            db.levelMyPlayer = 3;
            World.Cards.ChooseHeroCard(0, true);
            var hero = World.Choose("Andrea");
            World.Touch(hero.groundSensor, World.Get<Collider>(escape ? "Finish" : "Water"));
            World.Run(1);
            Assert.True(hero == null);
            var cards = World.Cards;
            // Drowning shows areDead and resets Andrea from 4 to 1, inactive. Escaping shows
            // youWin and raises her from 4 to 5, still active. Either way MyPlayer comes back
            // active at level 1.
            Assert.Equal(!escape, cards.areDead.activeSelf);
            Assert.Equal(escape, cards.youWin.activeSelf);
            Assert.False(cards.fichasMenu.activeSelf);
            Assert.Equal(escape ? 5 : 1, db.levelAndrea);
            Assert.Equal(escape, db.ACTandreap1);
            Assert.True(db.ACTmyplayerp1);
            Assert.Equal(1, db.levelMyPlayer);
            // Calling HeroRecount and TakeAllCrystals after the stage has ended leaves her level
            // unchanged.
            HeroManager.rt.HeroRecount();
            HeroManager.rt.TakeAllCrystals();
            Assert.Equal(escape ? 5 : 1, db.levelAndrea);
        }
    }

    [Fact]
    public void TheStageClockCountsDownEndsTheStageAndStopsOnAWin()
    {
        World.Scene(2);
        var stage = StageManager.rt;
        World.Run(10);
        // After ten steps the text reads 119. The fill is the remaining time over the 120 second
        // stage, 118.9/120 at that point.
        Assert.Equal("119", stage.txtTime.text);
        Assert.Equal(118.9f / 120, stage.timeFill.fillAmount, 3);
        Assert.False(stage.animClockEnding.GetBool("Ending"));
        // One step from 10.05 seconds left starts the Ending animation.
        stage.timeStage = 10.05f;
        World.Run(1);
        Assert.True(stage.animClockEnding.GetBool("Ending"));
        HeroesDatabase.rt.levelAndrea = 3;
        HeroesDatabase.rt.ACTmagnusp1 = true;
        Assert.False(HeroManager.rt.timeOutMenu.activeSelf);
        // Time running out kills player one and opens the time-out menu. The records reset: only
        // MyPlayer stays active, and Andrea's level 3 goes back to 1.
        stage.timeStage = 0.05f;
        World.Run(2);
        Assert.Equal("0", stage.txtTime.text);
        Assert.Equal(0, stage.timeFill.fillAmount);
        Assert.True(HeroManager.rt.p1AreDead);
        Assert.True(HeroManager.rt.timeOutMenu.activeSelf);
        Assert.True(HeroesDatabase.rt.ACTmyplayerp1);
        Assert.False(HeroesDatabase.rt.ACTandreap1 || HeroesDatabase.rt.ACTmagnusp1);
        Assert.Equal(1, HeroesDatabase.rt.levelAndrea);

        World.Scene(2);
        Win(World.Choose("MyPlayer"));
        stage = StageManager.rt;
        // A win records the time and freezes the clock. timeStage equals timeStageRecord, and the
        // text stops changing.
        Assert.True(stage.isSetTimeRecord);
        string time = stage.txtTime.text;
        World.Run(20);
        Assert.Equal(time, stage.txtTime.text);
        Assert.Equal(stage.timeStageRecord, stage.timeStage);
    }

    [Fact]
    public void ZombiesPatrolChaseAndAttackPlayerOne()
    {
        World.Scene(2);
        var zombie = World.Get<ZombieCtrl>("Zombie");
        var agent = zombie.navMeshAgent;
        // Patrol speed is 5, so one step moves the zombie 0.5 toward its first point. Once it
        // arrives, the next point is 20 away.
        Assert.Equal(5, agent.speed);
        var first = agent.destination;
        var start = zombie.transform.position;
        World.Run(1);
        World.Near(Vector3.MoveTowards(start, first, 0.5f), zombie.transform.position);
        zombie.transform.position = first;
        World.Run(2);
        Assert.Equal(20, (agent.destination - first).magnitude, 3);

        var hero = World.Choose("MyPlayer");
        hero.transform.position = new Vector3(0, 0, 25);
        var watch = World.Get<WatchZone>("Zombie/WatchZone");
        World.Touch(watch.gameObject, hero);
        World.Run(1);
        // Player one in the watch zone raises the speed to 10, aims the agent at the hero and
        // plays the warning at scale 1.1. Leaving restores 5 and clears player.
        Assert.Equal(10, agent.speed);
        World.Near(hero.transform.position, agent.destination);
        Assert.Same(watch.warningSound, watch.audioSource.lastClip);
        Assert.Equal(1.1f, watch.audioSource.lastVolumeScale);
        World.Touch(watch.gameObject, hero, "OnTriggerExit");
        World.Run(1);
        Assert.Equal(5, agent.speed);
        Assert.Null(zombie.player);

        World.Touch("Zombie/AttackZone", hero);
        World.Run(1);
        // The attack zone stops the agent and sets Attack. After the hero leaves, the agent stays
        // stopped through 18 more steps and moves again by 20.
        Assert.True(agent.isStopped);
        Assert.True(zombie.GetComponent<Animator>().GetBool("Attack"));
        World.Touch("Zombie/AttackZone", hero, "OnTriggerExit");
        World.Run(18);
        Assert.True(agent.isStopped);
        World.Run(2);
        Assert.False(agent.isStopped);

        // Once dead it stays stopped, through the end of an attack and without a player.
        World.Touch("Zombie/AttackZone", hero);
        World.Run(5);
        zombie.health = 0;
        zombie.GetComponent<Animator>().ResetTrigger("Attack");
        World.Run(16);
        Assert.True(agent.isStopped);
        World.Run(1);
        Assert.False(zombie.GetComponent<Animator>().GetBool("Attack"));
        World.Touch("Zombie/WatchZone", hero, "OnTriggerExit");
        World.Run(1);
        Assert.True(agent.isStopped);
    }

    [Fact]
    public void ZombiesTakeWeaponDamageDieAndStrikeBack()
    {
        World.Scene(2);
        var hero = World.Choose("MyPlayer");
        var zombie = World.Get<ZombieCtrl>("Zombie");
        World.Touch("Zombie/DeadZombie", hero);
        // The hero's body does no damage, but a weapon collider takes power/5+10, which is 20.2,
        // and sets Hitted.
        Assert.Equal(50, zombie.health);
        World.Touch("Zombie/DeadZombie", hero.weapon.transform);
        Assert.Equal(50 - (51 / 5f + 10), zombie.health, 3);
        Assert.True(zombie.GetComponent<Animator>().GetBool("Hitted"));

        var killer = World.Get<ZombieKiller>("Zombie/ZombieKiller");
        // A strike takes 20 from MyPlayer, 61 to 41, and disables the killer collider until
        // KillAppears turns it back on. The exit contact then hits for another 20.
        World.Touch("Zombie/ZombieHits", hero);
        Assert.False(killer.col.enabled);
        Assert.Equal(41, hero.health);
        Assert.True(hero.anim.GetBool("Hit"));
        killer.gameObject.SendMessage("KillAppears");
        Assert.True(killer.col.enabled);
        World.Touch("Zombie/ZombieHits", hero, "OnTriggerExit");
        Assert.Equal(21, hero.health);
        var heroKiller = hero.GetComponentInChildren<HeroKiller>();
        // Each KillDisappear event disables one of the hero's three colliders, and the matching
        // KillAppears event enables it again.
        foreach (var (appear, col) in new[] { ("KillAppears", heroKiller.col), ("KillAppears2", heroKiller.col2), ("KillAppears3", heroKiller.col3) })
        {
            heroKiller.gameObject.SendMessage(appear.Replace("Appears", "Disappear"));
            Assert.False(col.enabled);
            heroKiller.gameObject.SendMessage(appear);
            Assert.True(col.enabled);
        }

        var sounds = zombie.GetComponent<ZombieSounds>();
        zombie.gameObject.SendMessage("PlayAttackSound");
        Assert.Same(sounds.attackSound, sounds.audioSource.lastClip);
        zombie.gameObject.SendMessage("PlayHitSound");
        Assert.Same(sounds.hitSound, sounds.audioSource.lastClip);
        // Zombie sounds play at volume scale 1.2.
        Assert.Equal(1.2f, sounds.audioSource.lastVolumeScale);

        World.Touch("Zombie/WatchZone", hero);
        // Two more weapon hits take health from 29.8 to below zero. The zombie dies, bleeds and
        // stops, and is destroyed 20 steps later, leaving its bonus active at the scene root.
        World.Touch("Zombie/DeadZombie", hero.weapon.transform);
        World.Touch("Zombie/DeadZombie", hero.weapon.transform);
        World.Run(1);
        Assert.True(zombie.death);
        Assert.True(zombie.blood.isPlaying);
        Assert.True(zombie.navMeshAgent.isStopped);
        var bonus = zombie.BonusObj;
        World.Run(19);
        Assert.True(zombie != null);
        World.Run(1);
        Assert.True(zombie == null);
        Assert.True(bonus.activeInHierarchy);
        Assert.Null(bonus.transform.parent);
    }

    [Fact]
    public void GroundCarriesTheHeroAndZonesFlagPlayers()
    {
        World.Scene(2);
        var hero = World.Choose("MyPlayer");
        var ground = GameObject.Find("Ground").transform;
        ground.position = new Vector3(0, 3, 0);
        // At y 3 the ground marks the hero grounded without parenting it. At y -1 a stay contact
        // parents the hero to the ground.
        World.Touch(hero.groundSensor, ground);
        Assert.True(hero.grounded);
        Assert.Null(hero.transform.parent);
        ground.position = new Vector3(0, -1, 0);
        World.Touch(hero.groundSensor, ground, "OnTriggerStay");
        Assert.Same(ground, hero.transform.parent);
        // The moving ground carries the parented hero to x 5, and leaving the ground unparents the
        // hero where it stands.
        ground.position = new Vector3(5, -1, 0);
        World.Near(new Vector3(5, 0, 0), hero.transform.position);
        World.Touch(hero.groundSensor, ground, "OnTriggerExit");
        Assert.False(hero.grounded);
        Assert.Null(hero.transform.parent);
        World.Near(new Vector3(5, 0, 0), hero.transform.position);

        World.Scene(1);
        var player = GameObject.FindWithTag("Player1").GetComponent<PlayerCtrl>();
        // ControlsZone sets isInControlsZone only for players and clears it on exit.
        World.Touch("ControlsZone", World.Get<Collider>("Ground"), "OnTriggerStay");
        World.Touch("ControlsZone", player, "OnTriggerStay");
        Assert.True(player.isInControlsZone);
        World.Touch("ControlsZone", player, "OnTriggerExit");
        Assert.False(player.isInControlsZone);
    }
}
