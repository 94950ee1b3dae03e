// Plays the level from standard input. Each line names the keys held (W A S D Escape), may hold
// "mouse X Y" (the screen point) and may end with a number of frames (1 when left out); an empty
// line is one frame with no key held. After each line a status line is printed, or how it ended.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
var level = new Level();
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    int frames = 1;
    Input.held.Clear();
    for (int i = 0; i < words.Length; i++)
    {
        if (words[i] == "mouse" && i + 2 < words.Length)
            Input.mousePosition = new Vector3(float.Parse(words[++i]), float.Parse(words[++i]), 0);
        else if (i == words.Length - 1 && int.TryParse(words[i], out int count)) frames = count;
        else if (Enum.TryParse(words[i], true, out KeyCode key) && Enum.IsDefined(key)) Input.held.Add(key);
        else Console.WriteLine($"not a key: {words[i]}");
    }
    for (int i = 0; i < frames && !Application.hasQuit && SceneManager.loadedScene == null; i++) Engine.Frame();
    // The objects of an unloaded scene are gone.
    if (Application.hasQuit || SceneManager.loadedScene != null)
    {
        Console.WriteLine(Application.hasQuit ? "quit" : $"main menu (scene {SceneManager.loadedScene}) loaded");
        break;
    }
    Console.WriteLine($"t={Engine.time:F2} player={level.player.transform.position} " +
        $"head={level.head.transform.localEulerAngles} follower={level.follower.transform.position} " +
        $"light={level.flashLight.transform.localEulerAngles} blocked={trollScript.lightBlocked} " +
        $"prism={level.prism.GetComponent<Light>().enabled} chest={level.chest.GetComponent<Light>().enabled} " +
        $"screen={(level.screen.enabled ? level.screen.sprite.name : "off")} " +
        $"sound={Sound(level.player.GetComponent<AudioSource>())}" + string.Concat(level.trolls.Select(troll =>
            $" | troll {troll.transform.position} noticed={troll.GetComponent<trollScript>().playerNoticed} " +
            $"speed={troll.GetComponent<NavMeshAgent>().speed} " +
            $"walking={troll.GetComponentInChildren<Animation>().isPlaying} sound={Sound(troll.GetComponent<AudioSource>())}")));
}

static string Sound(AudioSource source) => source.isPlaying ? source.clip.name : "-";
