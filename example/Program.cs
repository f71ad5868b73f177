// The example host: builds the game's scene, then reads standard input to its end. Each line is
// one step: an optional count of frames (default 1), then tokens: Name presses button Name in the
// first frame, Name=value holds axis Name at value, HintsToggle clicks the hints toggle. After
// each step it prints the screen as text. An optional argument seeds Random.
using System;
using System.Globalization;
using System.Linq;
using Player;
using UnityEngine;

if (args.Length > 0)
{
    UnityEngine.Random.InitState(int.Parse(args[0]));
}
var scene = new GameScene();
string line;
while ((line = Console.ReadLine()) != null)
{
    var tokens = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
    var frames = 1;
    if (tokens.Count > 0 && int.TryParse(tokens[0], out var count))
    {
        frames = count;
        tokens.RemoveAt(0);
    }
    foreach (var token in tokens)
    {
        var axis = token.Split('=');
        if (axis.Length == 2)
        {
            Input.SetAxis(axis[0], float.Parse(axis[1], CultureInfo.InvariantCulture));
        }
        else if (token == "HintsToggle")
        {
            scene.HintsToggle.isOn = !scene.HintsToggle.isOn;
        }
        else
        {
            Input.Press(token);
        }
    }
    Engine.Run(frames);
    Console.WriteLine($"== t={Time.time:0.00}s");
    foreach (var ship in new ShipController[] { scene.FireShip, scene.WaterShip })
    {
        Console.WriteLine($"P{ship.player} {ship.name}{(ship ? "" : " (removed)")}: lives [{string.Join(" ", ship.hud.lives.Select(i => i.sprite.name))}]"
            + $" energy {ship.energyBar.slider.value}/{ship.energyBar.slider.maxValue} shield {(ship.shield.activeSelf ? "on" : "off")}"
            + $" ready {(ship.specialParticle.activeSelf ? "on" : "off")} speed {ship.speed}");
    }
    Console.WriteLine($"hints {(scene.HintsToggle.isOn ? "on" : "off")}");
    foreach (var shown in Engine.Objects.Where(g => g.GetComponent<Renderer>()?.isVisible == true))
    {
        Console.WriteLine($"  {shown.name} {(Vector2)shown.transform.position}");
    }
    Console.WriteLine("sounds: " + string.Join(", ", Engine.Sounds));
    Engine.Sounds.Clear();
}
