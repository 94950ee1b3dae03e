/*
 * Builds the level as game objects in the running scene and exposes the key ones as fields. A
 * camera hangs 20 units above a flat floor, which the mouse follower is given as its plane. The
 * player carries its head, flashlight and trigger light cone as children, and two walls, the
 * prism, the chest and two trolls stand around it. Each script gets its references, sprites and
 * clips right after it is added. Every box is a child object with a cube collider, made by Box
 * through Child.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Lays out the level in the stand-in's scene, as the engine's scene would: the player at the
/// centre of an open floor, seen from above, with a wall in the light, the prism, the chest and two
/// trolls around. Named placeholders stand in for the art and the sounds.
/// </summary>
public class Level
{
    public readonly GameObject player, head, flashLight, cone, follower, prism, chest;
    public readonly GameObject[] trolls;
    public readonly Image screen;

    public Level()
    {
        new GameObject("camera").AddComponent<Camera>().transform.position = new Vector3(0, 20, 0);
        var floor = Box("floor", new Vector3(0, 0, 0));
        // Zero height keeps the floor out of every contact: boxes at height 1 reach down 0.5, or
        // exactly 1 at size 2, and the overlap test is strict.
        floor.size = new Vector3(100, 0, 100);
        var canvas = new GameObject("canvas").AddComponent<Canvas>();
        screen = Child("screen", canvas.gameObject).AddComponent<Image>();
        screen.sprite = new Sprite { name = "intro" };
        follower = new GameObject("mouseFollower");
        follower.AddComponent<mouseFollower>().plane = floor;
        // The camera looks straight down, so this screen point lies above world x 0, z 3, where
        // the first wall stands.
        Input.mousePosition = new Vector3(0, 3, 0);

        player = Box("player", new Vector3(0, 1, 0)).gameObject;
        player.transform.localEulerAngles = new Vector3(90, 0, 0);
        var move = player.AddComponent<PlayerMove>();
        move.canvas = canvas;
        move.victoryScreen = new Sprite { name = "victory" };
        move.deathScreen = new Sprite { name = "death" };
        move.audioSrc = player.AddComponent<AudioSource>();
        move.playerSounds = new[] { new AudioClip { name = "win" }, new AudioClip { name = "death" } };
        head = Child("head", player);
        head.AddComponent<PlayerHeadMove>();
        flashLight = Child("flashlight", player);
        var look = flashLight.AddComponent<flashLightLook>();
        look.flashLight = flashLight;
        look.mouseFollower = follower.transform;
        // The cone sits 2.5 ahead along the flashlight's Z and is turned only by the flashlight's
        // angles. It starts at (0, 1, 2.5), already overlapping the wall at (0, 1, 3).
        var light = Box("lightcone001", new Vector3(0, 0, 2.5f), 2, flashLight);
        light.isTrigger = true;
        cone = light.gameObject;
        cone.AddComponent<flashlight>();

        Box("wall", new Vector3(0, 1, 3), 2).gameObject.tag = "Wall";
        Box("wall", new Vector3(-2.2f, 1, -3.5f), 2).gameObject.tag = "Wall";
        var prismBox = Box("prism", new Vector3(0, 1, -3));
        prismBox.isTrigger = true;
        prism = prismBox.gameObject;
        prism.AddComponent<prismScript>();
        prism.AddComponent<Light>().enabled = false;
        chest = Box("treasureChest01", new Vector3(-3, 1, 0)).gameObject;
        chest.AddComponent<Light>().enabled = false;
        // Troll reads the player field, so the trolls must be made after the player.
        trolls = new[] { Troll(new Vector3(8, 1, 6)), Troll(new Vector3(-8, 1, -6)) };
    }

    GameObject Troll(Vector3 at)
    {
        var troll = Box("troll", at).gameObject;
        troll.tag = "Troll";
        var script = troll.AddComponent<trollScript>();
        script.player = player;
        script.audioSrc = troll.AddComponent<AudioSource>();
        script.trollSounds = new[] { new AudioClip { name = "roar" }, new AudioClip { name = "growl" } };
        troll.AddComponent<NavMeshAgent>();
        Child("body", troll).AddComponent<Animation>().Play();
        return troll;
    }

    static Collider Box(string name, Vector3 at, float size = 1, GameObject parent = null)
    {
        var box = Child(name, parent).AddComponent<Collider>();
        box.transform.localPosition = at;
        box.size = new Vector3(size, size, size);
        return box;
    }

    static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        // A null parent leaves the object at the root.
        child.transform.parent = parent?.transform;
        return child;
    }
}
