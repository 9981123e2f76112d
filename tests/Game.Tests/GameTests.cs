using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Xunit;

// One class, as the stand-in is static; each test loads a fresh scene, as Play builds it.
public class GameTests
{
    static GameTests() => SceneManager.sceneLoaded += Play.Build;

    /// <summary>
    /// Up goes to every component of the player, and the placing tests below then expect SkeletonUp
    /// copies.
    /// </summary>
    static PlayerMotor Player(int souls)
    {
        SceneManager.LoadScene("SampleScene");
        var motor = GameObject.Find("Player").GetComponent<PlayerMotor>();
        motor.souls = souls;
        motor.gameObject.SendMessage("Up");
        return motor;
    }

    static void Click(string button, float x, float y)
    {
        Input.mousePosition = new Vector3(x, y);
        // There is one step on each side of the press; the second matters because Destroy only
        // flags objects, and they leave the live list at the end of a step.
        Play.Wait(0.02f);
        InputAction.Press("<Mouse>/" + button + "Button");
        Play.Wait(0.02f);
    }

    /// <summary>
    /// Only live objects count, so prefabs never match, and copies carry the (Clone) suffix.
    /// </summary>
    static GameObject[] Live(string name) => Engine.live.FindAll(g => g.name == name).ToArray();

    static (double, double) At(GameObject g) => (System.Math.Round(g.transform.position.x, 1), System.Math.Round(g.transform.position.y, 1));

    [Theory]
    [InlineData("StartGame", "SampleScene")]
    [InlineData("Credits", "Credits")]
    [InlineData("MainScene", "MainMenu")]
    [InlineData("Exit", "MainMenu")]
    public void MenuButtonPlaysTheClickThenActsAfterTheDelay(string button, string scene)
    {
        SceneManager.LoadScene("MainMenu");
        var click = GameObject.Find("Menu").GetComponent<AudioSource>();
        bool quit = false;
        Application.quitting += () => quit = true;
        click.gameObject.SendMessage(button);
        // Wait(0.1f) runs 5 steps and Wait(0.16f) runs 8 more, so the action must come after 0.1 s
        // but by 0.26 s.
        Play.Wait(0.1f);
        Assert.Equal(("MainMenu", false, true), (SceneManager.GetActiveScene().name, quit, click.isPlaying));
        Play.Wait(0.16f);
        Assert.Equal((scene, button == "Exit"), (SceneManager.GetActiveScene().name, quit));
    }

    [Fact]
    public void LeftPressSpendsASoulToPlaceTheChosenSkeletonAtTheCursor()
    {
        var motor = Player(0);
        Click("left", 3, 4);
        Assert.Empty(Live("SkeletonUp(Clone)"));
        motor.souls = 2;
        Click("left", 3, 4);
        var skeleton = Assert.Single(Live("SkeletonUp(Clone)"));
        // The camera sits at the origin, so the cursor at (3, 4) is the world point (3, 4).
        Assert.Equal((3, 4), At(skeleton));
        Assert.Same(motor.transform, skeleton.transform.parent);
        Assert.Equal(1, motor.souls);
    }

    [Fact]
    public void RightPressRemovesOnlyThePlacedSkeletonUnderTheCursor()
    {
        Player(2);
        Click("left", 3, 4);
        Click("left", -3, 4);
        // (0, 0) lies on the player's own collider and (0, -4) touches nothing, and neither click
        // may remove anything.
        Click("right", 0, -4);
        Click("right", 0, 0);
        Assert.Equal(2, Live("SkeletonUp(Clone)").Length);
        Click("right", 3, 4);
        Assert.Equal((-3, 4), At(Assert.Single(Live("SkeletonUp(Clone)"))));
        Assert.Single(Live("Player"));
    }

    [Fact]
    public void UpSkeletonFiresUpEveryPointSixSecondsAndItsShotExpires()
    {
        Player(1);
        Click("left", -3, 1);
        Play.Wait(0.5f);
        var shot = Assert.Single(Live("SkeletonShot(Clone)"));
        Assert.Equal((-3, 3.5), At(shot));
        Play.Wait(0.2f);
        Assert.Equal(2, Live("SkeletonShot(Clone)").Length);
        // This runs 470 more steps, 10.12 s after the press in all, by which time the first shot
        // must be gone.
        Play.Wait(9.4f);
        Assert.DoesNotContain(shot, Engine.live);
    }

    [Fact]
    public void AimedShotFliesTowardTheCursorAndIsDestroyedOnContact()
    {
        Player(0);
        GameObject.Find("Spawner").SendMessage("Fodder");
        Input.mousePosition = new Vector3(6, 4);
        // The shot has no Rigidbody2D, so its contact is reported only because the Fodder copy has
        // one.
        var shot = Object.Instantiate(Play.prefabs["Shot"], new Vector3(0, -4), Quaternion.identity);
        Play.Wait(1f);
        Assert.DoesNotContain(shot, Engine.live);
    }

    [Fact]
    public void SoulFliesToThePlayerAndIsGatheredWithItsSound()
    {
        var motor = Player(0);
        var sound = GameObject.Find("Soulsound").GetComponent<AudioSource>();
        // The player's body and the soul's trigger turn the touch into an OnTriggerEnter2D, and
        // the soul starts 6 units below the player.
        var soul = Object.Instantiate(Play.prefabs["Soul"], new Vector3(0, -6), Quaternion.identity);
        Play.Wait(1.5f);
        Assert.Equal((1, true), (motor.souls, sound.isPlaying));
        Assert.DoesNotContain(soul, Engine.live);
    }

    [Fact]
    public void SpawnerPutsEachEnemyItsOwnPrefabAtItsPosition()
    {
        Player(0);
        foreach (var enemy in new[] { "Fodder", "Tank", "Shield" })
        {
            GameObject.Find("Spawner").SendMessage(enemy);
            Assert.Equal((6, 4), At(Assert.Single(Live(enemy + "(Clone)"))));
        }
    }
}
