/*
 * Builds every object of a game scene in one constructor, starting from an emptied engine with two
 * named layers whose enemy collisions are turned off. Small static helpers stack on one another:
 * Make places a bare object, Shown adds a sprite named like it, and Sprite adds a body, a sound
 * source, an optional collider and optional scrolling. Enemy, PickUp and Effect build on those and
 * take the result out of the scene with Engine.Prefab, so it exists only to be copied. HitEffect
 * is made before the ships because Ship, the one instance helper, reads it.
 */
using System.Linq;
using System.Reflection;
using Camera;
using Enemies;
using Particles;
using Player;
using UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene in code, as the engine would load it: scene objects with their fields
/// set before their Awake, prefabs kept out of the scene.
/// </summary>
public class GameScene
{
    public const int HorizontalEdgeLayer = 8, EnemyLayer = 9;

    public readonly FireShipController FireShip;
    public readonly WaterShipController WaterShip;
    public readonly Toggle HintsToggle;
    public readonly GameObject HitEffect;
    public readonly DogCat DogCat;
    public readonly RockCloud RockCloud;
    public readonly Enemy SunMoon, Boss;
    public readonly GameObject[] PickUps;

    public GameScene()
    {
        // Resets the engine's shared static state first, so objects, timers and layer settings
        // left from an earlier build do not carry over.
        Engine.Clear();
        Engine.DeclareLayer(HorizontalEdgeLayer, "HorizontalEdge");
        Engine.DeclareLayer(EnemyLayer, "Enemies");
        // Enemy-layer objects pass through the HorizontalEdge layer and through each other; this
        // also covers the spawners, which are placed on the enemy layer.
        Physics2D.IgnoreLayerCollision(EnemyLayer, HorizontalEdgeLayer);
        Physics2D.IgnoreLayerCollision(EnemyLayer, EnemyLayer);

        var camera = Make("Main Camera", 0, 0);
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<UnityEngine.Camera>().orthographic = true;
        camera.AddComponent<PlayAreaCameraColliders>();

        // Must come before the Ship calls, which copy HitEffect into each shot prefab's hit field;
        // if it were made later, the shots would get null.
        HitEffect = Engine.Prefab(Effect("HitEffect", 1f));
        HitEffect.AddComponent<CFX_AutoRotate>().rotation = new Vector3(0, 0, 180);
        Make("GameController", 0, 0).AddComponent<GameController>().explosion = Engine.Prefab(Effect("Explosion", 2f));

        FireShip = Ship<FireShipController>("FireShip", 1, -4.4f);
        WaterShip = Ship<WaterShipController>("WaterShip", 2, 4.4f);
        FireShip.special = Enemy<Special>("FireSpecial");
        WaterShip.special = Enemy<Special>("WaterSpecial");

        RockCloud = Enemy<RockCloud>("RockCloud");
        var reversed = Enemy<RockCloud>("RockCloudReversed");
        reversed.reversed = true;
        SunMoon = Enemy<SunMoon>("SunMoon");
        Boss = Enemy<Boss>("Boss");
        // Example for FireShip at x = -4.4: its EnemySpawner sits at (-4.4, 4.9), its
        // CatDogSpawner at (-2.4, 4.9) with origin (-4.4, 4.9), and its hunter targets the name
        // FireShip.
        foreach (var ship in new ShipController[] { FireShip, WaterShip })
        {
            var x = ship.transform.position.x;
            var hunter = Enemy<DogCat>(ship.name + "DogCat");
            hunter.targetShip = ship.name;
            // Keeps the first hunter made, FireShip's, as the one exposed.
            DogCat ??= hunter;
            var spawner = Spawner(ship.name + "EnemySpawner", x).AddComponent<EnemySpawner>();
            (spawner.spawnRate, spawner.enemiesToSpawn, spawner.hardEnemiesToSpawn) = (3f, new[] { RockCloud, reversed, SunMoon }, new[] { Boss });
            var catDog = Spawner(ship.name + "CatDogSpawner", x + 2).AddComponent<CatDogSpawner>();
            (catDog.spawnRate, catDog.enemiesToSpawn, catDog.hardEnemiesToSpawn, catDog._origin) = (4f, new Enemy[] { hunter }, new[] { Boss }, new Vector2(x, 4.9f));
        }

        PickUps = new[] { PickUp<AddLifeUp>("AddLifeUp"), PickUp<ShieldUp>("ShieldUp"), PickUp<FireRateUp>("FireRateUp"), PickUp<SpeedUp>("SpeedUp") };
        // Index 3 is the SpeedUp prefab by the array order above; the private field is set by
        // reflection, so if it is renamed GetField gives null and SetValue throws.
        typeof(SpeedUp).GetField("_SpeedUp", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(PickUps[3].GetComponent<SpeedUp>(), 2f);
        var manager = Make("PowerUps", 0, 0).AddComponent<PowerupsSpawnerManager>();
        // Side -1 gives the fire spawner, with positions at x -1.5, -3.5, -5.5 and -7.5 and the
        // AddLifeUp and FireRateUp prefabs; side 1 mirrors the positions for the water spawner,
        // with ShieldUp and SpeedUp, all at y 4.
        manager.spawners = new[] { -1, 1 }.Select(side =>
        {
            var spawner = Make(side < 0 ? "FirePowerUpsSpawner" : "WaterPowerUpsSpawner", 0, 0).AddComponent<PowerUpsSpawner>();
            spawner.spawnPositions = new[] { 1.5f, 3.5f, 5.5f, 7.5f }.Select(x => Make("PowerUpPosition", side * x, 4f).transform).ToArray();
            spawner.powerUps = side < 0 ? new[] { PickUps[0], PickUps[2] } : new[] { PickUps[1], PickUps[3] };
            return spawner;
        }).ToArray();

        // Two tiles of length 10, at y 0 and y 10, both scrolling at speed 1.
        for (var i = 0; i < 2; i++)
        {
            var tile = Sprite("Background", 0, i * 10f, 1f);
            tile.AddComponent<RepeatingBackground>().groundVerticalLength = 10f;
        }

        Make("Preferences", 0, 0).AddComponent<PreferencesController>();
        var hints = Make("HintsToggle", 0, 0);
        HintsToggle = hints.AddComponent<Toggle>();
        hints.AddComponent<UIToggleController>();
    }

    /// <summary>
    /// The position is set before the parent, and assigning the parent keeps the world position, so
    /// x and y are world coordinates even under a parent.
    /// </summary>
    static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        var made = new GameObject(name);
        made.transform.position = new Vector3(x, y, 0);
        made.transform.parent = parent;
        return made;
    }

    static GameObject Shown(GameObject made)
    {
        made.AddComponent<SpriteRenderer>().sprite = Named<UnityEngine.Sprite>(made.name);
        return made;
    }

    /// <summary>
    /// An engine object that carries only a name, used here for sprites and audio clips.
    /// </summary>
    static T Named<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    /// <summary>
    /// A body with a sprite, a circle collider and sounds; a positive scroll speed makes it fall.
    /// </summary>
    static GameObject Sprite(string name, float x, float y, float scrollSpeed = 0f, float radius = 0f)
    {
        var made = Shown(Make(name, x, y));
        made.AddComponent<Rigidbody2D>();
        made.AddComponent<AudioSource>();
        if (radius > 0)
        {
            made.AddComponent<CircleCollider2D>().radius = radius;
        }
        if (scrollSpeed != 0)
        {
            made.AddComponent<ScrollingObject>().scrollSpeed = scrollSpeed;
        }
        return made;
    }

    static GameObject Effect(string name, float duration)
    {
        var effect = Shown(Make(name, 0, 0));
        effect.AddComponent<ParticleSystem>().duration = duration;
        effect.AddComponent<CFX_AutoDestructShuriken>();
        return effect;
    }

    /// <summary>
    /// Each enemy gets a 0.4 collider on the enemy layer, the shared Hit clip and a clip named
    /// after it; the returned script belongs to a prefab, not a scene object.
    /// </summary>
    static T Enemy<T>(string name) where T : Enemy, new()
    {
        var enemy = Sprite(name, 0, 0, 0, 0.4f);
        enemy.layer = EnemyLayer;
        var script = enemy.AddComponent<T>();
        (script.hit, script.destroy) = (Named<AudioClip>("Hit"), Named<AudioClip>(name + "Destroyed"));
        Engine.Prefab(enemy);
        return script;
    }

    /// <summary>
    /// Spawners stay in the scene, unlike the prefabs.
    /// </summary>
    static GameObject Spawner(string name, float x)
    {
        var spawner = Make(name, x, 4.9f);
        spawner.layer = EnemyLayer;
        spawner.AddComponent<Rigidbody2D>();
        spawner.AddComponent<CircleCollider2D>().radius = 0.3f;
        return spawner;
    }

    static GameObject PickUp<T>(string name) where T : MonoBehaviour, new()
    {
        // Pick-ups fall at 1.5 with a 0.3 collider; the prefab object is returned, not the
        // component.
        var pickUp = Sprite(name, 0, 0, 1.5f, 0.3f);
        pickUp.AddComponent<T>();
        return Engine.Prefab(pickUp);
    }

    /// <summary>
    /// A ship low in its half, with fire points, shield, ready particle, energy bar, lives HUD and
    /// sounds; its special's fire point lies in the other half.
    /// </summary>
    T Ship<T>(string name, int player, float x) where T : ShipController, new()
    {
        // Example for FireShip at x = -4.4: the ship sits at (-4.4, -3.2), its fire points lie at
        // x -4.4, -4.7 and -4.1 at y -2.5, and its special fire point is at (4.4, 4.9); that point
        // has no parent, so it stays put when the ship moves.
        var ship = Sprite(name, x, -3.2f, 0, 0.5f).AddComponent<T>();
        (ship.player, ship.speed) = (player, 5f);
        ship.firePoint = Make("FirePoint", x, -2.5f, ship.transform).transform;
        ship.firepointPowerUp1 = Make("FirePointPowerUp1", x - 0.3f, -2.5f, ship.transform).transform;
        ship.firepointPowerUp2 = Make("FirePointPowerUp2", x + 0.3f, -2.5f, ship.transform).transform;
        ship.specialFirePoint = Make(name + "SpecialFirePoint", -x, 4.9f).transform;
        ship.shield = Shown(Make(name + "Shield", x, -3.2f, ship.transform));
        ship.shield.SetActive(false);
        ship.specialParticle = Shown(Make(name + "Ready", x, -3.2f, ship.transform));
        ship.specialParticle.SetActive(false);
        (ship.fire, ship.crash, ship.explosion, ship.specialReady) =
            (Named<AudioClip>("Fire"), Named<AudioClip>("Crash"), Named<AudioClip>("Explosion"), Named<AudioClip>("SpecialReady"));

        // The shot's scroll speed has the opposite sign to the falling bodies, and its collider is
        // a trigger.
        var shot = Sprite(name + "Shot", 0, 0, -10f, 0.15f);
        shot.GetComponent<CircleCollider2D>().isTrigger = true;
        ship.bullet = shot.AddComponent<Shot>();
        ship.bullet.hit = HitEffect;
        Engine.Prefab(shot);

        var bar = Make(name + "EnergyBar", 0, 0);
        ship.energyBar = bar.AddComponent<EnergyBar>();
        ship.energyBar.slider = bar.AddComponent<Slider>();
        ship.energyBar.slider.maxValue = 5;

        ship.hud = Make(name + "Lives", 0, 0).AddComponent<HudLifes>();
        (ship.hud.ship, ship.hud.outline) = (Named<UnityEngine.Sprite>("Ship"), Named<UnityEngine.Sprite>("Outline"));
        // Three life images under the HUD, each starting with the Ship sprite.
        ship.hud.lives = new Image[3];
        for (var i = 0; i < 3; i++)
        {
            ship.hud.lives[i] = Make(name + "Life" + (i + 1), 0, 0, ship.hud.transform).AddComponent<Image>();
            ship.hud.lives[i].sprite = ship.hud.ship;
        }
        return ship;
    }
}
