/*
 * Checks the scene-level scripts: the splash fading into the menu, the sheep's trigger responses,
 * the win screen's Escape and the sheep's own movement. Each test runs frames through the stub and
 * reads alpha values, positions or the active scene, which changes only at the end of the frame
 * after a load.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneTests : GameTest{
    [Fact]
    public void SplashFadesInHoldsFadesOutThenShowsTheMenu(){
        ImageManager splash = new GameObject("splash").AddComponent<ImageManager>();
        splash.craftsmansheep = new GameObject("craftsmansheep");
        splash.menu = new GameObject("menu");
        splash.menu.SetActive(false);
        Image logo = splash.craftsmansheep.AddComponent<Image>();
        TextMeshProUGUI title = splash.craftsmansheep.AddComponent<TextMeshProUGUI>();
        splash.Images.Add(logo);
        splash.TextFields.Add(title);
        splash.Speed = 10;      // with SpeedScaler 100: a one-second fade
        splash.TimeToWaitForReverse = 1;

        // Eleven frames of 0.1 reach 1.1 seconds, past the one-second fade in, and the text's
        // alpha tracks the image's.
        Steps(11, 0.1f);
        Assert.True(logo.color.a >= 1f && title.color.a == logo.color.a);
        Steps(9, 0.1f);
        Assert.True(logo.color.a > 1.5f);       // held: no fade out before TimeToWaitForReverse
        // At 3.5 seconds the fade out is under way with the menu hidden; at 4.5 it is done, the
        // menu shows and the logo object is off.
        Steps(15, 0.1f);
        Assert.True(logo.color.a is > 0f and < 1f && !splash.menu.activeSelf);
        Steps(10, 0.1f);
        Assert.True(title.color.a <= 0f && splash.menu.activeSelf && !splash.craftsmansheep.activeSelf);
    }

    [Fact]
    public void SheepTriggersRespawnOnBiteLoadWinSceneOnWinAndIgnoreOthers(){
        playerController sheep = Sheep(0, 0, 0);
        sheep.gameObject.AddComponent<playerCollision>();
        Frame.Step(0.1f);
        sheep.transform.position = new Vector3(3, 0, 0);

        sheep.gameObject.SendMessage("OnTriggerEnter", Trigger("Untagged"));
        // An untagged trigger neither moves the sheep nor loads a scene, so the active scene keeps
        // its null name.
        Frame.Step(0.1f);
        Assert.Equal(new Vector3(3, 0, 0), sheep.transform.position);
        Assert.Null(SceneManager.GetActiveScene().name);

        sheep.gameObject.SendMessage("OnTriggerEnter", Trigger("bite"));
        // The bite respawns at once inside OnTriggerEnter, with no frame run.
        Assert.Equal(new Vector3(0, 0, 0), sheep.transform.position);
        sheep.gameObject.SendMessage("OnTriggerEnter", Trigger("Win"));
        // The Win load takes effect only at the end of this frame.
        Frame.Step(0.1f);
        Assert.Equal("WinScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WinScreenLoadsSceneZeroOnEscapeOnly(){
        SceneManager.LoadScene("WinScene");
        Frame.Step(0.1f);
        new GameObject("winscreen").AddComponent<winscreenscript>();
        Frame.Step(0.1f);
        Assert.Equal("WinScene", SceneManager.GetActiveScene().name);

        Input.held.Add(KeyCode.Escape);
        Frame.Step(0.1f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void SheepMovesByTheAxesStaysWhenFrozenAndRespawnsWithControlBack(){
        playerController sheep = Sheep(1, 0, 1);
        Input.axes["Horizontal"] = 1;
        Input.axes["Vertical"] = -0.5f;
        Frame.Step(0.5f);
        // From (1, 0, 1), axes (1, -0.5) times moveSpeed 2 times 0.5 seconds add (1, 0, -0.5),
        // giving (2, 0, 0.5).
        Assert.Equal(new Vector3(2, 0, 0.5f), sheep.transform.position);

        sheep.SetActive(false);
        Frame.Step(0.5f);
        Assert.Equal(new Vector3(2, 0, 0.5f), sheep.transform.position);

        // Respawn returns to the Start position with control back, so the next frame repeats the
        // same step.
        sheep.PlayerRespawn();
        Assert.Equal(new Vector3(1, 0, 1), sheep.transform.position);
        Frame.Step(0.5f);
        Assert.Equal(new Vector3(2, 0, 0.5f), sheep.transform.position);
    }

    private static Collider Trigger(string tag) => new GameObject(tag) { tag = tag }.AddComponent<BoxCollider>();
}
