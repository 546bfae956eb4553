/*
 * Puts each UI component on a bare object with plain Image segments and calls its methods directly
 * to check colours, fill amounts and active flags. The pause and game-manager tests drive Escape
 * through Press and check time scale, cursor state and the scene last loaded.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class UITests : SceneTest
{
    /// <summary>
    /// Each image gets its own object, so activeSelf can be checked for each icon separately.
    /// </summary>
    static Image[] Images(int count) => Enumerable.Range(0, count).Select(i => new GameObject("Image " + i).AddComponent<Image>()).ToArray();

    [Fact]
    public void AmmoLightsTheSegmentsBelowTheCount()
    {
        AmmoUI ammo = new GameObject("Ammo").AddComponent<AmmoUI>();
        ammo.segments = Images(4);
        ammo.Init(4);
        // Init(4) lights all four segments cyan; SetAmmo(1) then leaves only segment 0 lit and
        // turns the other three black.
        Assert.All(ammo.segments, s => Assert.Equal(Color.cyan, s.color));
        ammo.SetAmmo(1);
        Assert.Equal(new[] { Color.cyan, Color.black, Color.black, Color.black }, ammo.segments.Select(s => s.color));
    }

    [Fact]
    public void BatteryFillsTheSegmentsBelowHealthAndLogsWithoutSegments()
    {
        BatteryHealthUI battery = new GameObject("Battery").AddComponent<BatteryHealthUI>();
        battery.segments = Images(3);
        battery.SetHealth(2);
        // With health 2 across three segments, indices 0 and 1 turn red and index 2 takes the
        // empty colour.
        Assert.Equal(new[] { Color.red, Color.red, battery.emptyColor }, battery.segments.Select(s => s.color));

        // Standard output is captured in a StringWriter so the message for an empty segment array
        // can be read, and it is restored before asserting.
        TextWriter stdout = System.Console.Out;
        var log = new StringWriter();
        System.Console.SetOut(log);
        battery.segments = new Image[0];
        battery.SetHealth(1);
        System.Console.SetOut(stdout);
        Assert.Contains("No segments assigned", log.ToString());
    }

    [Fact]
    public void MaskShowsOneIconAndFadesWhileCooling()
    {
        GameObject go = new GameObject("Mask UI");
        // The icons are assigned while the object is inactive, so they are already in place when
        // it activates; after activation all three are hidden.
        go.SetActive(false);
        MaskUI ui = go.AddComponent<MaskUI>();
        Image[] icons = Images(3);
        (ui.howlMask, ui.slamMask, ui.poisonMask) = (icons[0], icons[1], icons[2]);
        go.SetActive(true);
        Assert.All(icons, i => Assert.False(i.gameObject.activeSelf));

        ui.SetMask(PlayerSkillController.MaskType.GroundSlamMask);
        Assert.Equal(new[] { false, true, false }, icons.Select(i => i.gameObject.activeSelf));
        Assert.Equal(1f, ui.slamMask.color.a);
        ui.UpdateCooldown(0.5f);
        Assert.Equal(0.5f, ui.slamMask.fillAmount);
        // Half cooled, the icon is half filled and its alpha drops from 1 to 0.65.
        Assert.Equal(0.65f, ui.slamMask.color.a, 3);

        ui.SetMask(PlayerSkillController.MaskType.PoisonMask);
        Assert.Equal(new[] { false, false, true }, icons.Select(i => i.gameObject.activeSelf));
        // Switching masks shows the new icon at full fill.
        Assert.Equal(1f, ui.poisonMask.fillAmount);
    }

    [Fact]
    public void DoorIsHiddenUntilLocked()
    {
        Door door = new GameObject("Door").AddComponent<Door>();
        // The door hides itself as soon as it is added.
        Assert.False(door.gameObject.activeSelf);
        door.SetLocked(true);
        Assert.True(door.gameObject.activeSelf);
        door.SetLocked(false);
        Assert.False(door.gameObject.activeSelf);
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        PauseMenu menu = Level.Pause();
        Cursor.lockState = CursorLockMode.Locked;
        Press(KeyCode.Escape);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);
        Assert.True(menu.pauseMenuUI.activeSelf);
        // A frame with Escape released between the two presses makes the second one a fresh press.
        Engine.Frame();
        Press(KeyCode.Escape);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(menu.pauseMenuUI.activeSelf);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void GameManagerReturnsToTheMenuOnEscapeAndDeath()
    {
        // Pass 0 leaves through Escape and pass 1 through OnPlayerDied; each pass starts from a
        // reset engine with time stopped and the cursor locked and hidden, and must end in Main
        // Menu with time running and the cursor free and visible.
        for (int way = 0; way < 2; way++)
        {
            Engine.Reset();
            GameManager manager = new GameObject("Game Manager").AddComponent<GameManager>();
            Time.timeScale = 0f;
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            if (way == 0) Press(KeyCode.Escape);
            else manager.OnPlayerDied();
            Assert.Equal("Main Menu", SceneManager.loadedScene);
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(CursorLockMode.None, Cursor.lockState);
            Assert.True(Cursor.visible);
        }
    }
}
