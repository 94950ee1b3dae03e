/*
 * Drives the game one frame at a time. Each test resets the engine and builds a fresh Level. It
 * then holds keys or places the mouse, steps frames, and checks positions, angles, lights, troll
 * speeds, sounds, screens and scenes. Run is the only way frames advance, and Mouse and
 * ShowsTheEnd build on it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;

// The scene and the scripts' flags are static, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly Level level;

    public GameTests()
    {
        // Reset comes before the Level is built so each test starts from an emptied scene;
        // lightBlocked is static and would otherwise keep whatever an earlier test left.
        Engine.Reset();
        trollScript.lightBlocked = true; // as at the program's start
        level = new Level();
    }

    static void Run(int frames, params KeyCode[] keys)
    {
        // The held set is replaced, not added to, so keys from an earlier Run are released, and
        // Run with no keys holds nothing.
        Input.held.Clear();
        Input.held.UnionWith(keys);
        for (int i = 0; i < frames; i++) Engine.Frame();
    }

    static void Mouse(float x, float y, int frames = 2)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Run(frames);
    }

    /// <summary>
    /// The whole difference vector must be shorter than 0.01, not each axis on its own.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True((expected - actual).magnitude < 0.01f, $"expected {expected}, got {actual}");

    // The player's sound and screen, then the main menu 3 s after.
    void ShowsTheEnd(string sound, string screen)
    {
        var source = level.player.GetComponent<AudioSource>();
        Assert.True(source.isPlaying && source.clip.name == sound);
        Assert.True(level.screen.enabled && level.screen.sprite.name == screen);
        // With the caller's own frame, 1 + 148 frames leave no scene loaded, and the 150th loads
        // scene 0, the 3 s mark.
        Run(148);
        Assert.Null(SceneManager.loadedScene);
        Run(1);
        Assert.Equal(0, SceneManager.loadedScene);
    }

    static float Speed(GameObject troll) => troll.GetComponent<NavMeshAgent>().speed;
    static bool Walking(GameObject troll) => troll.GetComponentInChildren<Animation>().isPlaying;

    [Fact]
    public void KeysWalkThePlayer()
    {
        // One frame of W moves the player 0.15 along z. W with D adds 0.1125 on both x and z, and
        // A with D cancel, leaving the player in place.
        Run(1, KeyCode.W);
        Near(new Vector3(0, 1, 0.15f), level.player.transform.position);
        Run(1, KeyCode.W, KeyCode.D);
        Near(new Vector3(0.1125f, 1, 0.2625f), level.player.transform.position);
        Run(1, KeyCode.A, KeyCode.D);
        Near(new Vector3(0.1125f, 1, 0.2625f), level.player.transform.position);
    }

    [Fact]
    public void KeysTurnTheHead()
    {
        var turns = new (string keys, Vector3 angles)[]
        {
            ("WA", new Vector3(-135, 90, -90)), ("WD", new Vector3(-45, 90, -90)), ("W", new Vector3(-90, 0, 0)),
            ("SA", new Vector3(135, 90, -90)), ("SD", new Vector3(45, 90, -90)), ("S", new Vector3(90, 90, -90)),
            ("A", new Vector3(180, 90, -90)), ("D", new Vector3(0, 90, -90)),
        };
        // Each entry is held for a single frame, so every pose must be reached within one frame,
        // whatever the pose before it.
        foreach (var (keys, angles) in turns)
        {
            Run(1, keys.Select(key => Enum.Parse<KeyCode>(key.ToString())).ToArray());
            Near(angles, level.head.transform.localEulerAngles);
        }
        Run(1);
        Near(new Vector3(0, 90, -90), level.head.transform.localEulerAngles);
    }

    [Fact]
    public void TheFlashlightFollowsTheMouseOnTheFloor()
    {
        Mouse(5, 0);
        Near(new Vector3(5, 0, 0), level.follower.transform.position);
        Near(new Vector3(11.31f, 90, 0), level.flashLight.transform.localEulerAngles);
        Near(new Vector3(2.45f, 0.51f, 0), level.cone.transform.position);
        // A point at x = 500 leaves the follower at (5, 0, 0), so it moves only for points on the
        // floor.
        Mouse(500, 0);
        Near(new Vector3(5, 0, 0), level.follower.transform.position);
    }

    [Fact]
    public void WallsBlockTheLight()
    {
        Mouse(5, 0);
        Assert.False(trollScript.lightBlocked);
        Mouse(0, 3);
        Assert.True(trollScript.lightBlocked);
    }

    [Fact]
    public void TheLightLightsTheChest()
    {
        Mouse(-5, 0);
        Assert.True(level.chest.GetComponent<Light>().enabled);
        Mouse(5, 0);
        Assert.False(level.chest.GetComponent<Light>().enabled);
    }

    [Fact]
    public void TheUnblockedLightOnThePrismStopsEveryTroll()
    {
        var prismLight = level.prism.GetComponent<Light>();
        // Three frames with the light on the prism, but blocked by the wall, leave the prism dark
        // and every troll at speed 3.5.
        Mouse(-2, -4, 3); // on the prism and on the wall beside it
        Assert.False(prismLight.enabled);
        Assert.All(level.trolls, troll => Assert.Equal(3.5f, Speed(troll)));
        // The light passes through (5, 0), an unblocked point as WallsBlockTheLight shows, before
        // it reaches the prism at (0, -5).
        Mouse(5, 0);
        Mouse(0, -5);
        Assert.True(prismLight.enabled);
        Assert.All(level.trolls, troll => Assert.True(Speed(troll) == 0 && !Walking(troll)));
        Mouse(5, 0);
        Assert.False(prismLight.enabled);
        Run(100);
        Assert.All(level.trolls, troll => Assert.True(Speed(troll) == 3.5f && Walking(troll)));
    }

    [Fact]
    public void TrollsWander()
    {
        var agent = level.trolls[0].GetComponent<NavMeshAgent>();
        Run(1);
        var first = agent.destination;
        Run(1);
        Assert.NotEqual(first, agent.destination);
        // The destination must differ from the troll's own position but lie within 100 units of
        // it.
        Assert.InRange((agent.destination - level.trolls[0].transform.position).magnitude, 0.001f, 100);
    }

    [Fact]
    public void ATrollOnThePlayersRightNoticesAndChases()
    {
        var troll = level.trolls[0];
        var sound = troll.GetComponent<AudioSource>();
        // With one troll at x = 6 and the other at x = -6, only the one on the player's right
        // notices.
        troll.transform.position = new Vector3(6, 1, 0);
        level.trolls[1].transform.position = new Vector3(-6, 1, 0);
        Run(1);
        Assert.True(troll.GetComponent<trollScript>().playerNoticed && sound.isPlaying);
        Assert.False(level.trolls[1].GetComponent<trollScript>().playerNoticed);
        // Clearing the clip checks that the chase sets no new sound over the next 10 frames, which
        // carry the troll from x = 6 to 5.3.
        sound.clip = null;
        Run(10);
        Assert.Null(sound.clip);
        Near(level.player.transform.position, troll.GetComponent<NavMeshAgent>().destination);
        Near(new Vector3(5.3f, 1, 0), troll.transform.position);
    }

    [Fact]
    public void TheLightFreezesATroll()
    {
        var troll = level.trolls[0];
        Mouse(5, 0);
        // The troll is set where the cone is while the light points at (5, 0).
        troll.transform.position = level.cone.transform.position;
        Run(2);
        Assert.True(troll.GetComponent<trollScript>().playerNoticed);
        Assert.Equal(0, Speed(troll));
        troll.transform.position = new Vector3(30, 1, 30);
        // Once out of the light, the troll stays frozen for 13 frames and walks at 3.5 again after
        // 12 more.
        Run(13);
        Assert.True(Speed(troll) == 0 && !Walking(troll));
        Run(12);
        Assert.True(Speed(troll) == 3.5f && Walking(troll));
    }

    [Fact]
    public void TheIntroIsHiddenAfterThreeSeconds()
    {
        Run(149);
        Assert.True(level.screen.enabled);
        Run(1);
        Assert.False(level.screen.enabled);
    }

    [Fact]
    public void ACaughtPlayerDies()
    {
        level.trolls[0].transform.position = level.player.transform.position;
        Run(1);
        ShowsTheEnd("death", "death");
    }

    [Fact]
    public void WalkingIntoTheChestWins()
    {
        // Holding A for 14 frames walks the player into the chest, and every troll has stopped by
        // then.
        Run(14, KeyCode.A);
        Assert.All(level.trolls, troll => Assert.Equal(0, Speed(troll)));
        ShowsTheEnd("win", "victory");
    }

    [Fact]
    public void EscapeQuits()
    {
        // A frame without Escape must not quit.
        Run(1);
        Assert.False(Application.hasQuit);
        Run(1, KeyCode.Escape);
        Assert.True(Application.hasQuit);
    }
}
