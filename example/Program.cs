using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The host's part: builds the level, then plays it from typed lines such as "W Space 0.5,0 30":
// the keys held, the mouse motion a frame, and how many frames to run (1 when left out).
UnityEngine.Random.InitState(1);
DungeonGenerator dungeon = Level.Dungeon(6, null);
GameObject player = Level.Player(new Vector3(0f, 0.9f, 0f));
CharacterStats[] enemies =
{
    Level.Enemy(EnemyType.Normal, new Vector3(-3f, 0.9f, 4f)),
    Level.Enemy(EnemyType.Heavy, new Vector3(0f, 0.9f, -6f)),
    Level.Enemy(EnemyType.Ranged, new Vector3(4f, 0.9f, 9f)),
};
EnemyHealth dummy = Level.Dummy(new Vector3(2f, 0.9f, -2f));
Level.Pause();

string line;
while ((line = Console.ReadLine()) != null)
{
    int frames = 1;
    var keys = new List<KeyCode>();
    Input.SetMouse(0f, 0f);
    foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
    {
        string[] mouse = word.Split(',');
        if (int.TryParse(word, out int count)) frames = count;
        else if (mouse.Length == 2) Input.SetMouse(float.Parse(mouse[0]), float.Parse(mouse[1]));
        else keys.Add(Enum.Parse<KeyCode>(word, true));
    }
    Input.SetKeys(keys.ToArray());
    for (int i = 0; i < frames; i++) Engine.Frame();

    string health = string.Join(" ", enemies.Select(e => e == null ? "dead" : e.currentHealth.ToString("0")));
    Console.WriteLine($"player {player.transform.position} {player.GetComponent<PlayerMovement>().state}"
        + $" | enemies {health} | dummy {(dummy == null ? "down" : "stands")}"
        + $" | rooms {dungeon.spawnedRooms.Count} | {(Time.timeScale == 0f ? "paused" : "playing")}");
}
