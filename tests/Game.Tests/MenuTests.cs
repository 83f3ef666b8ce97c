/*
 * Drives the main menu through its public button handlers and checks the files it writes, the
 * panels it toggles and the scene it loads. Each test starts from World.Menu(), reaches the menu
 * through MainMenuManager.rt, seeds or reads saves with World.Write and World.Saved, and advances
 * time with World.Run. Order matters here: a slot must be chosen before GoNewGame, and the scene
 * change only shows after a later step, not inside the handler call.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Settings JSON with only slot 3 used, by "Bob", and no slot selected. Later asserts compare
    /// it character for character, so a refused action must leave the settings file exactly like
    /// this.
    /// </summary>
    const string slotThreeIsBob = "{\"slot1\":\"\",\"slot2\":\"\",\"slot3\":\"Bob\",\"slot4\":\"\",\"slot5\":\"\",\"slot6\":\"\",\"slotSelected\":0}";

    [Fact]
    public void NewGameWritesTheSaveAndSettingsAndLoadsTheLobby()
    {
        World.Menu();
        var menu = MainMenuManager.rt;
        menu.MenuSlotsActive();
        // Choosing a free slot opens the name panel straight away, while a used slot asks about
        // overwriting first (see Slot3Choosed below).
        menu.Slot2Choosed();
        Assert.True(menu.menuEnterYourName.activeSelf);
        menu.inputField.text = "Ana";
        menu.GoNewGame();
        // A new save starts from default hero values, such as Andrea at 50 health and active for
        // player one.
        Assert.Contains("\"healthAndrea\":50", World.Saved("Ana"));
        Assert.Contains("\"ACTandreap1\":true", World.Saved("Ana"));
        Assert.Contains("\"slot2\":\"Ana\"", World.Saved("settings"));
        Assert.Contains("\"slotSelected\":2", World.Saved("settings"));
        // The lobby is build index 1, and the load is only visible after one step.
        World.Run(1);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(GameObject.Find("LobbyManager"));
    }

    [Fact]
    public void TakenOrEmptyNamesAndUsedSlotsAreRefused()
    {
        World.Menu();
        World.Write("settings", slotThreeIsBob);
        World.Write("Bob", "{}");
        var menu = MainMenuManager.rt;
        menu.MenuSlotsActive();
        menu.Slot1Choosed();
        // An empty name and the name of an existing save are refused in the same way.
        foreach (var name in new[] { "", "Bob" })
        {
            menu.inputField.text = name;
            menu.GoNewGame();
            Assert.True(menu.msgNameAlreadyExists.activeSelf);
            Assert.False(menu.menuEnterYourName.activeSelf);
            // The warning stays up for about 20 steps. After 19 the name panel is still hidden,
            // and after 21 it is back and the warning is gone.
            World.Run(19);
            Assert.False(menu.menuEnterYourName.activeSelf);
            World.Run(2);
            Assert.True(menu.menuEnterYourName.activeSelf);
            Assert.False(menu.msgNameAlreadyExists.activeSelf);
        }
        // Neither refused attempt may change Bob's save or the settings.
        Assert.Equal("{}", World.Saved("Bob"));
        Assert.Equal(slotThreeIsBob, World.Saved("settings"));
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        menu.MenuSlotsActive();
        menu.Slot3Choosed();
        // Slot 3 holds Bob, so choosing it asks for confirmation instead of opening the name
        // panel.
        Assert.True(menu.msgMenuOverWrite.activeSelf);
        Assert.False(menu.menuSlotsNewGame.activeSelf);
        menu.BackSureOverwrite();
        Assert.False(menu.msgMenuOverWrite.activeSelf);
        Assert.True(menu.menuSlotsNewGame.activeSelf);
        menu.Slot3Choosed();
        menu.SureOverwrite();
        Assert.False(menu.msgMenuOverWrite.activeSelf);
        Assert.True(menu.menuEnterYourName.activeSelf);
    }

    [Fact]
    public void LoadGameReadsTheSlotsSaveAndLoadsTheLobby()
    {
        World.Menu();
        World.Write("settings", slotThreeIsBob);
        // Bob's save leaves out many fields, such as ACTandreap1 and powerAndrea.
        World.Write("Bob",
            "{\"levelAndrea\":4,\"healthAndrea\":70,\"ACTmyplayerp1\":true,\"ACTmagnusp1\":true,\"level2\":true}");
        var menu = MainMenuManager.rt;
        menu.MenuSlotsLoadActive();
        Assert.Equal("Bob", menu.txtLoadSlot3.text);
        menu.Slot3LoadChoosed();
        Assert.Equal(4, HeroesDatabase.rt.levelAndrea);
        Assert.Equal(70, HeroesDatabase.rt.healthAndrea);
        Assert.True(HeroesDatabase.rt.ACTmagnusp1);
        // A loaded file replaces the whole record. Fields absent from the file come out as false
        // or zero rather than the prefab's values, and the rewritten save then lists them, as
        // powerAndrea 0 shows.
        Assert.False(HeroesDatabase.rt.ACTandreap1);
        Assert.True(GameDatabase.rt.level2);
        Assert.Contains("\"levelAndrea\":4,\"healthAndrea\":70,\"powerAndrea\":0", World.Saved("Bob"));
        Assert.Contains("\"slotSelected\":3", World.Saved("settings"));
        World.Run(1);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

        // A slot whose save file is missing keeps the prefab's values.
        World.Menu();
        World.Write("settings", slotThreeIsBob);
        MainMenuManager.rt.MenuSlotsLoadActive();
        MainMenuManager.rt.Slot3LoadChoosed();
        Assert.Equal(1, HeroesDatabase.rt.levelAndrea);
        Assert.Equal(50, HeroesDatabase.rt.healthAndrea);
        Assert.True(HeroesDatabase.rt.ACTandreap1);
    }

    [Fact]
    public void MenuPanelsQuitAndButtonSounds()
    {
        World.Menu();
        var menu = MainMenuManager.rt;
        var hover = World.Get<ButtonSoundHover>("ButtonNewGame");
        menu.MenuSlotsLoadActive();
        Assert.False(menu.buttonsMain.activeSelf);
        Assert.True(menu.menuSlotsLoadGame.activeSelf);
        menu.BackMenuSlotsActive();
        Assert.True(menu.buttonsMain.activeSelf);
        Assert.False(menu.menuSlotsLoadGame.activeSelf);
        menu.MenuSlotsActive();
        Assert.True(menu.menuSlotsNewGame.activeSelf);
        menu.MenuEnterYourNameActive();
        Assert.False(menu.menuSlotsNewGame.activeSelf);
        menu.BackMenuEnterYourNameActive();
        Assert.True(menu.menuSlotsNewGame.activeSelf);
        Assert.False(menu.menuEnterYourName.activeSelf);

        // Quit is checked through the Application.quitting event.
        bool quit = false;
        Application.quitting += () => quit = true;
        menu.Quit();
        Assert.True(quit);

        // Click and hover sounds both go through the menu's audio source at volume scale 0.7. The
        // hover component on ButtonNewGame plays its own clip there.
        menu.PlayButtonSound();
        Assert.Same(menu.buttonSound, menu.audioSource.lastClip);
        Assert.Equal(0.7f, menu.audioSource.lastVolumeScale);
        hover.OnPointerEnter(new PointerEventData(null));
        Assert.Same(hover.hoverButtonSound, menu.audioSource.lastClip);
        Assert.Equal(0.7f, menu.audioSource.lastVolumeScale);
    }
}
