using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void EscapePausesAndUnpausesAndResumeUnpauses()
    {
        Game.Load(2);
        Game.Run(1);
        PauseMenu pause = Game.Find<PauseMenu>("PauseMenu");
        Game.Run(1, KeyCode.Escape);
        Assert.Equal((true, true, 0f), (pause.menu.activeSelf, manager.gameIsPaused, Time.timeScale));
        // An idle frame releases Escape, so the next frame that holds it is a fresh press.
        Game.Run(1);
        Game.Run(1, KeyCode.Escape);
        Assert.Equal((false, false, 1f), (pause.menu.activeSelf, manager.gameIsPaused, Time.timeScale));
        Game.Run(1);
        Game.Run(1, KeyCode.Escape);
        // Escape reopens the menu, then Resume closes it and restores the pause flag and time
        // scale 1 without a key.
        pause.Resume();
        Assert.Equal((false, false, 1f), (pause.menu.activeSelf, manager.gameIsPaused, Time.timeScale));
    }

    [Fact]
    public void InventoryShowsTheWeaponsPartsAndFreezesTheGameUntilIClosesIt()
    {
        Game.Load(2);
        Game.Run(1);
        Weapon weapon = Game.Find<Weapon>("Weapon");
        GameObject holder = Game.Find<InventoryMenu>("Inventory").transform.Find("Menu Holder").gameObject;
        Game.Run(1, KeyCode.I);
        Assert.Equal((true, 0f), (holder.activeSelf, Time.timeScale));
        foreach (var (slot, sprite, description) in new[] {
            ("Circuit", weapon.circuitObject.sprite, weapon.circuit.description),
            ("Prism", weapon.prismObject.sprite, weapon.prism.description),
            ("Core", weapon.coreObject.sprite, weapon.core.description) })
        {
            // Each slot under 2x3 shows the same Sprite instance as the weapon's part renderer,
            // and its tooltip text is that part's description.
            Assert.Same(sprite, Game.Child<Image>(holder.transform, "2x3/" + slot).sprite);
            Assert.Equal(description, Game.Child<MouseOverText>(holder.transform, "2x3/" + slot).text);
        }
        Game.Run(1);
        Game.Run(1, KeyCode.I);
        Assert.Equal((false, 1f), (holder.activeSelf, Time.timeScale));
    }

    [Fact]
    public void EscapeClosesTheInventoryAndPausesOnlyOnALaterPress()
    {
        Game.Load(2);
        Game.Run(1);
        GameObject holder = Game.Find<InventoryMenu>("Inventory").transform.Find("Menu Holder").gameObject;
        GameObject menu = Game.Find<PauseMenu>("PauseMenu").menu;
        Game.Run(1, KeyCode.I);
        Game.Run(1);
        Game.Run(1, KeyCode.Escape);
        // Escape with the inventory open closes it, does not pause, and leaves time running.
        Assert.Equal((false, false, 1f), (holder.activeSelf, menu.activeSelf, Time.timeScale));
        Game.Run(1);
        Game.Run(1, KeyCode.Escape);
        // A press two frames later still does not pause. One pressed after ten idle frames does.
        Assert.False(menu.activeSelf);
        Game.Run(10);
        Game.Run(1, KeyCode.Escape);
        Assert.True(menu.activeSelf);
        Game.Run(1);
        Game.Run(1, KeyCode.I);
        Assert.False(holder.activeSelf);
    }

    [Fact]
    public void TooltipShowsTheSlotsTextBesideThePointerUntilItLeaves()
    {
        Game.Load(2);
        Game.Run(1);
        Game.Run(1, KeyCode.I);
        Game.Run(1);
        MouseOverText slot = Game.Find<MouseOverText>("2x3/Core");
        GameObject box = GameObject.Find("MouseManager").transform.Find("MouseBox").gameObject;
        Input.mousePosition = new Vector3(100f, 200f, 0f);
        // Calls the slot's pointer-enter handler during a frame, with the pointer at (100, 200).
        Engine.Frame(() => ((IPointerEnterHandler)slot).OnPointerEnter(new PointerEventData()));
        Assert.Equal(slot.text, Game.Find<TextMeshProUGUI>("MouseBox/MouseText").text);
        // The box is placed at the pointer plus 1.2 times (160, 60), which is (292, 272).
        Assert.Equal((100f + 1.2f * 160f, 200f + 1.2f * 60f), (box.transform.position.x, box.transform.position.y));
        Engine.Frame(() => ((IPointerExitHandler)slot).OnPointerExit(new PointerEventData()));
        Assert.False(box.activeSelf);
    }

    [Fact]
    public void SceneButtonsLoadTheirScenesUnpauseForTheMainMenuAndQuit()
    {
        Game.Load(0);
        Game.Find<Scenes>("Menu").NextLevel();
        Game.Run(1);
        Assert.Equal(1, Game.Scene);
        Game.Find<Scenes>("Menu").NextLevel();
        Game.Run(1);
        Game.Find<Scenes>("Menu").BackToSoulspace();
        Game.Run(1);
        Assert.Equal(1, Game.Scene);
        // MoveXScenes adds its argument to the current index (1 + 2 = 3), and NextLevel then adds
        // one (4).
        ManageScenes.MoveXScenes(2);
        Game.Run(1);
        Assert.Equal(3, Game.Scene);
        ManageScenes.NextLevel();
        Game.Run(1);
        Assert.Equal(4, Game.Scene);
        ManageScenes.BackToSoulspace();
        Game.Run(1);
        Assert.Equal(1, Game.Scene);
        // Freezing first shows that returning to the main menu also restores time scale 1 and
        // clears the pause flag.
        manager.FreezeGame();
        ManageScenes.BackToMainMenu();
        Game.Run(1);
        Assert.Equal((0, 1f, false), (Game.Scene, Time.timeScale, manager.gameIsPaused));
        Game.Find<Scenes>("Menu").ExitGame();
        Assert.True(Engine.quitRequested);
        // Clearing the flag makes the next check prove that ManageScenes.ExitGame sets it as well.
        Engine.quitRequested = false;
        ManageScenes.ExitGame();
        Assert.True(Engine.quitRequested);
    }
}
