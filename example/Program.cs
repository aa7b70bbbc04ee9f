// The host's part, which Unity's scene and player do for the game: builds in code the scene the
// scripts expect, runs its frames and turns typed lines into key presses and button clicks.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>
    {
        ["enter"] = KeyCode.Return, ["space"] = KeyCode.Space, ["escape"] = KeyCode.Escape
    };

    public static void Main()
    {
        var clock = Stopwatch.StartNew();
        LoadScene();
        string line = "";
        do
        {
            Step(line, (float)clock.Elapsed.TotalSeconds);
            foreach (var o in Engine.scene.Where(o => o.activeSelf))
            {
                var p = o.transform.position;
                var text = o.GetComponent<Text>();
                Console.WriteLine(o.name + (text != null ? ": " + text.text : "") + (o.GetComponent<ShipMovement>() != null ? $" ({p.x:0.##}, {p.y:0.##}, {p.z:0.##})" : ""));
            }
            Console.WriteLine();
        }
        while (!Engine.hasQuit && (line = Console.ReadLine()) != null);
    }

    public static void LoadScene()
    {
        SceneManager.LoadScene(typeof(PlayerController).Assembly, Build);
    }

    /// <summary>The scene as the Unity scene wires it; it has no EventSystem of its own.</summary>
    public static void Build()
    {
        var player = Add<PlayerController>("Player");
        player.incomingCode = Add<Text>("Incoming Code");
        player.referenceCode = Add<Text>("Reference Code");
        player.timeText = Add<Text>("Time");
        player.pointText = Add<Text>("Points");
        player.victoryText = Add<Text>("Successes");
        player.failureText = Add<Text>("Failures");
        player.gameOverText = Add<Text>("Game Over");
        player.acceptButton = Add<Button>("Accept");
        player.rejectButton = Add<Button>("Reject");
        player.destroyButton = Add<Button>("Destroy");
        var ship = Add<ShipMovement>("Ship");
        ship.Ship = player.ship1 = ship.gameObject;
        var credits = Add<ActivateComponents>("Credits");
        credits.CreditSpace = new GameObject("CreditSpace");
        credits.CreditSpace.AddComponent<Animator>().enabled = false;
        credits.CreditBackground = new GameObject("CreditBackground");
        Add<SpawnShips>("SpawnShips");
    }

    /// <summary>One frame at the given game time for a typed line: a key, a button's click, or neither.</summary>
    public static void Step(string line, float time)
    {
        Engine.Frame(time, keys.TryGetValue(line, out var key) ? new[] { key } : new KeyCode[0]);
        var button = Engine.scene.Find(o => o.name.ToLower() == line)?.GetComponent<Button>();
        if (button != null)
        {
            Engine.Click(button);
        }
    }

    static T Add<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }
}
