using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static: one class, so the tests run one at a time, each from a fresh scene.
public class GameTests
{
    static void Run(float seconds)
    {
        for (int frame = 0; frame < seconds / 0.02f; frame++)
        {
            Engine.Step(0.02f);
        }
    }

    static void Click(string button, float x, float y)
    {
        Input.mousePosition = new Vector3(x, y);
        Run(0.02f);
        InputAction.Press("<Mouse>/" + button + "Button");
        Run(0.02f);
    }

    static GameObject[] Live(string name) => Engine.live.Where(g => g.name == name).ToArray();

    static (double, double) At(GameObject g) => (System.Math.Round(g.transform.position.x, 1), System.Math.Round(g.transform.position.y, 1));

    static PlayerMotor Player(int souls)
    {
        SceneManager.LoadScene("Test");
        new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Collider2D>();
        player.AddComponent<PlayerMotor>().souls = souls;
        var placer = player.AddComponent<SkeletonPlacer>();
        placer.placed = player.AddComponent<AudioSource>();
        placer.skeletonUp = Skeleton();
        placer.Up();
        return player.GetComponent<PlayerMotor>();
    }

    static GameObject Skeleton()
    {
        var skeleton = new GameObject("Skeleton", true);
        skeleton.AddComponent<Collider2D>();
        var shooter = skeleton.AddComponent<ShootingSkeleton>();
        shooter.skeleNum = 2;
        shooter.shot = new GameObject("Shot", true);
        shooter.shot.AddComponent<Collider2D>().radius = 0.1f;
        shooter.shot.AddComponent<ShotScript2>().speed = 5;
        return skeleton;
    }

    [Theory]
    [InlineData("StartGame", "SampleScene")]
    [InlineData("Credits", "Credits")]
    [InlineData("MainScene", "MainMenu")]
    [InlineData("Exit", "Menu")]
    public void MenuButtonPlaysTheClickThenActsAfterTheDelay(string button, string scene)
    {
        SceneManager.LoadScene("Menu");
        var menu = new GameObject("Menu").AddComponent<SceneChange>();
        menu.Button = menu.gameObject.AddComponent<AudioSource>();
        bool quit = false;
        Application.quitting += () => quit = true;
        menu.gameObject.SendMessage(button);
        Assert.True(menu.Button.isPlaying);
        Run(0.1f);
        Assert.Equal(("Menu", false), (SceneManager.GetActiveScene().name, quit));
        Run(0.15f);
        Assert.Equal((scene, button == "Exit"), (SceneManager.GetActiveScene().name, quit));
    }

    [Fact]
    public void LeftPressSpendsASoulToPlaceTheChosenSkeletonAtTheCursor()
    {
        var motor = Player(0);
        Click("left", 3, 4);
        Assert.Empty(Live("Skeleton(Clone)"));
        motor.souls = 2;
        Click("left", 3, 4);
        var skeleton = Assert.Single(Live("Skeleton(Clone)"));
        Assert.Equal((3, 4), At(skeleton));
        Assert.Same(motor.transform, skeleton.transform.parent);
        Assert.Equal(1, motor.souls);
        Assert.True(motor.gameObject.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void RightPressRemovesOnlyThePlacedSkeletonUnderTheCursor()
    {
        Player(2);
        Click("left", 3, 4);
        Click("left", -3, 4);
        Click("right", 0, -4);
        Click("right", 0, 0);
        Assert.Equal(2, Live("Skeleton(Clone)").Length);
        Click("right", 3, 4);
        Assert.Equal((-3, 4), At(Assert.Single(Live("Skeleton(Clone)"))));
        Assert.Single(Live("Player"));
    }

    [Fact]
    public void UpSkeletonFiresUpEveryPointSixSecondsAndItsShotExpires()
    {
        SceneManager.LoadScene("Test");
        Object.Instantiate(Skeleton(), new Vector3(1, 1), Quaternion.identity);
        Run(0.5f);
        var shot = Assert.Single(Live("Shot(Clone)"));
        Assert.Equal((1, 3.4), At(shot));
        Assert.Equal(1, shot.transform.right.y, 3);
        Run(0.2f);
        Assert.Equal(2, Live("Shot(Clone)").Length);
        Run(9.4f);
        Assert.DoesNotContain(shot, Engine.live);
    }

    [Fact]
    public void AimedShotFliesTowardTheCursorAndIsDestroyedOnContact()
    {
        Player(0);
        Input.mousePosition = new Vector3(6, 12);
        var enemy = new GameObject("Enemy");
        enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<Collider2D>();
        enemy.transform.position = Input.mousePosition;
        var prefab = new GameObject("Shot", true);
        prefab.AddComponent<Collider2D>().radius = 0.1f;
        prefab.AddComponent<ShotScript>().speed = 10;
        var shot = Object.Instantiate(prefab, new Vector3(0, 4), Quaternion.identity);
        Run(0.5f);
        Assert.Equal((3, 8), At(shot));
        Run(0.5f);
        Assert.DoesNotContain(shot, Engine.live);
    }

    [Fact]
    public void SoulFliesToThePlayerAndIsGatheredWithItsSound()
    {
        var motor = Player(0);
        var sound = new GameObject("Soulsound") { tag = "Soulsound" }.AddComponent<AudioSource>();
        var prefab = new GameObject("Soul", true);
        prefab.AddComponent<Collider2D>().isTrigger = true;
        prefab.AddComponent<SoulScript>().speed = 4;
        var soul = Object.Instantiate(prefab, new Vector3(0, -6), Quaternion.identity);
        Run(0.5f);
        Assert.Equal((0, -4), At(soul));
        Assert.Equal((0, false), (motor.souls, sound.isPlaying));
        Run(1f);
        Assert.Equal((1, true), (motor.souls, sound.isPlaying));
        Assert.DoesNotContain(soul, Engine.live);
    }

    [Theory]
    [InlineData("Fodder")]
    [InlineData("Tank")]
    [InlineData("Shield")]
    public void SpawnerPutsTheChosenEnemyAtItsPosition(string enemy)
    {
        SceneManager.LoadScene("Test");
        var spawner = new GameObject("Spawner").AddComponent<SpawnerScript>();
        spawner.transform.position = new Vector3(5, 1);
        spawner.FodderEnemy = new GameObject("Fodder", true);
        spawner.TankEnemy = new GameObject("Tank", true);
        spawner.ShieldEnemy = new GameObject("Shield", true);
        spawner.gameObject.SendMessage(enemy);
        var spawned = Assert.Single(Engine.live, g => g.name.EndsWith("(Clone)"));
        Assert.Equal((enemy + "(Clone)", (5.0, 1.0)), (spawned.name, At(spawned)));
    }
}
