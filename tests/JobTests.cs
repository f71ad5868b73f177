using System;
using System.IO;
using System.Linq;
using Enemies;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of shared/JOBS.md, then the rules they rest on, each through the example's
/// scene. Spawners and the pick-up manager are kept off unless a test turns them on.
/// </summary>
public class JobTests
{
    readonly GameScene _scene;
    readonly GameObject[] _spawners;

    public JobTests()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
        _scene = new GameScene();
        _spawners = Engine.Objects.Where(g => g.name.EndsWith("Spawner") || g.name == "PowerUps").ToArray();
        Array.ForEach(_spawners, spawner => spawner.SetActive(false));
    }

    static void Seconds(double seconds) => Engine.Run((int)Math.Round(seconds / Engine.FrameTime));

    static T Place<T>(T prefab, float x, float y) where T : Object =>
        Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);

    static GameObject[] Named(string name) => Engine.Objects.Where(g => g.name == name).ToArray();

    [Fact]
    public void AxesMoveEachShipAtItsSpeedUntilTheDividerOrAWallStopsIt()
    {
        Input.SetAxis("Horizontal1", 1);
        Input.SetAxis("Horizontal2", 1);
        Seconds(0.5);
        Assert.Equal(-4.4f + 5 * 0.5f, _scene.FireShip.transform.position.x, 2);
        Seconds(2);
        Assert.InRange(_scene.FireShip.transform.position.x, -0.65f, -0.54f);
        Assert.InRange(_scene.WaterShip.transform.position.x, 8.2f, 8.35f);
    }

    [Fact]
    public void FireSendsAShotUpThatIsRemovedOnceOutOfView()
    {
        Input.Press("Fire1");
        Engine.Run(1);
        var shot = Assert.Single(Named("FireShipShot(Clone)"));
        Assert.Contains("Fire", Engine.Sounds);
        Seconds(0.3);
        Assert.Equal(-2.5f + 10 * 0.3f, shot.transform.position.y, 1);
        Seconds(0.8);
        Assert.False(shot);
    }

    [Fact]
    public void ThreeShotsKillAnEnemyThatIsRemovedLaterAndGiveTheShooterEnergy()
    {
        var enemy = Place(_scene.DogCat, -4.4f, 3);
        for (var i = 0; i < 3; i++)
        {
            Input.Press("Fire1");
            Engine.Run(1);
        }
        Seconds(0.6);
        Assert.Equal(3, Engine.Sounds.Count(sound => sound == "Hit"));
        Assert.Contains("FireShipDogCatDestroyed", Engine.Sounds);
        Assert.Equal(enemy.transform, Named("HitEffect(Clone)")[0].transform.parent);
        Assert.False(enemy.GetComponent<SpriteRenderer>().enabled);
        Assert.False(enemy.GetComponent<Collider2D>().enabled);
        Assert.Equal(1, _scene.FireShip.energyBar.slider.value);
        Assert.True(enemy);
        Seconds(1.4);
        Assert.False(enemy);
    }

    [Fact]
    public void AFullBarMakesTheSpecialReadyAndFireAltSendsItIntoTheOtherHalf()
    {
        var ship = _scene.FireShip;
        Engine.Run(1);
        for (var i = 0; i < 4; i++)
        {
            ship.addEnergy();
        }
        Input.Press("FireAlt1");
        Engine.Run(1);
        Assert.Empty(Named("FireSpecial(Clone)"));
        Assert.DoesNotContain("SpecialReady", Engine.Sounds);

        ship.addEnergy();
        Assert.Equal(5, ship.energyBar.slider.value);
        Assert.Contains("SpecialReady", Engine.Sounds);
        Assert.True(ship.specialParticle.activeSelf);
        Input.Press("FireAlt1");
        Engine.Run(1);
        var special = Assert.Single(Named("FireSpecial(Clone)"));
        Assert.True(special.transform.position.x > 0);
        Assert.Equal(0, ship.energyBar.slider.value);
        Assert.False(ship.specialParticle.activeSelf);
    }

    [Fact]
    public void AnEnemyThatTouchesAShipTakesALifeAndTheShipIsHalfTransparentForThreeSeconds()
    {
        var ship = _scene.FireShip;
        var enemy = Place(_scene.DogCat, -4.4f, -2);
        Seconds(0.2);
        Assert.Equal(2, ship.lives);
        Assert.Contains("Crash", Engine.Sounds);
        Assert.Equal(new[] { "Ship", "Ship", "Outline" }, ship.hud.lives.Select(image => image.sprite.name));
        Assert.Equal(0.5f, ship.GetComponent<Renderer>().material.color.a);
        Assert.False(enemy);
        Seconds(3);
        Assert.Equal(1f, ship.GetComponent<Renderer>().material.color.a);
    }

    [Fact]
    public void HitsWhileHalfTransparentAreIgnoredAndAShieldTakesOneHit()
    {
        var ship = _scene.FireShip;
        Engine.Run(1);
        ship.Damage();
        ship.Damage();
        Assert.Equal(2, ship.lives);
        Seconds(3.1);
        ship.ShieldUp();
        ship.Damage();
        Assert.Equal(2, ship.lives);
        Assert.False(ship.shield.activeSelf);
        ship.Damage();
        Assert.Equal(1, ship.lives);
    }

    [Fact]
    public void TheLastLifeExplodesTheShipAndTheOtherPlayerWins()
    {
        var ship = _scene.FireShip;
        ship.lives = 1;
        var log = new StringWriter();
        var console = Console.Out;
        Console.SetOut(log);
        try
        {
            Place(_scene.DogCat, -4.4f, -2);
            Seconds(0.3);
            Place(_scene.DogCat, -4.4f, -3.2f);
            Input.Press("Fire1");
            Engine.Run(1);
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Single(log.ToString().Split("Game over").Skip(1));
        Assert.Contains("Game over: player 2 wins", log.ToString());
        Assert.Equal(0, ship.lives);
        Assert.Single(Engine.Sounds, sound => sound == "Explosion");
        Assert.Equal(ship.transform, Assert.Single(Named("Explosion(Clone)")).transform.parent);
        Assert.False(ship.GetComponent<SpriteRenderer>().enabled);
        Assert.Empty(Named("FireShipDogCat(Clone)"));
        Assert.Empty(Named("FireShipShot(Clone)"));
        Seconds(4.5);
        Assert.True(ship);
        Seconds(0.5);
        Assert.False(ship);
    }

    [Fact]
    public void EnemiesMoveEachInTheirOwnWay()
    {
        _scene.WaterShip.gameObject.SetActive(false);
        var dogCat = Place(_scene.DogCat, -1.5f, 4);
        var rockCloud = Place(_scene.RockCloud, 7.5f, 3);
        var reversed = Place(_scene.RockCloud, -7.5f, 3);
        reversed.reversed = true;
        var sunMoon = Place(_scene.SunMoon, -7.2f, 4);
        var boss = Place(_scene.Boss, 4, 0);
        var lost = Place(_scene.DogCat, 2, 4);
        lost.targetShip = "Nobody";
        Engine.Run(1);
        Assert.True(rockCloud.GetComponent<Rigidbody2D>().velocity.x >= 3);
        Assert.True(reversed.GetComponent<Rigidbody2D>().velocity.x <= -3);
        Assert.True(sunMoon.GetComponent<Rigidbody2D>().velocity.x > 0);
        Seconds(0.5);
        Assert.InRange(dogCat.transform.position.x, -4.4f, -1.6f);
        Assert.Equal(2, dogCat.transform.position.y, 0);
        foreach (var (rock, direction) in new[] { (rockCloud, -1), (reversed, 1) })
        {
            var velocity = rock.GetComponent<Rigidbody2D>().velocity;
            Assert.True(velocity.x * direction >= 2 && velocity.y > 0);
        }
        Assert.True(sunMoon.GetComponent<Rigidbody2D>().velocity.x < 0);
        float lowest = 0, highest = 0;
        for (var i = 0; i < 300; i++)
        {
            Engine.Run(1);
            (lowest, highest) = (Math.Min(lowest, boss.transform.position.y), Math.Max(highest, boss.transform.position.y));
        }
        Assert.InRange(lowest, -3.7f, -3.5f);
        Assert.InRange(highest, 3.5f, 3.7f);
        Assert.False(sunMoon);
        Assert.False(lost);
    }

    [Fact]
    public void EnemySpawnersDriftBounceAndSpawnAtTheirRate()
    {
        var spawner = Activate("FireShipEnemySpawner")[0];
        Engine.Run(1);
        var body = spawner.GetComponent<Rigidbody2D>();
        var drift = body.velocity.x;
        Assert.Contains(Math.Abs(drift), new[] { 3f, 4f });
        body.velocity = new Vector2(1, 0);
        Engine.Run(149);
        Assert.Equal(-drift, body.velocity.x);
        Assert.DoesNotContain(Engine.Objects, g => g.GetComponent<Enemy>());
        Engine.Run(1);
        Assert.Single(Engine.Objects, g => g.GetComponent<Enemy>());

        spawner.SetActive(false);
        var catDog = Activate("FireShipCatDogSpawner")[0].GetComponent<CatDogSpawner>();
        catDog.spawnRate = 0.1f;
        var atOrigin = 0;
        for (var i = 0; i < 150; i++)
        {
            Engine.Run(1);
            atOrigin += Named("Boss(Clone)").Count(g => ((Vector2)g.transform.position - catDog._origin).magnitude < 0.001f);
        }
        Assert.NotEqual(0, atOrigin);
        Assert.NotEqual(0, catDog.GetComponent<Rigidbody2D>().velocity.x);
        Assert.True(Named("FireShipDogCat(Clone)").Length > atOrigin);
    }

    [Fact]
    public void EveryTwoToFourSecondsEachPickUpSpawnerPlacesTheSameChoice()
    {
        Activate("PowerUps");
        Seconds(1.9);
        Assert.Empty(PickUps());
        Seconds(2.1);
        var placed = PickUps();
        Assert.Equal(2, placed.Length);
        Assert.Equal(-placed[0].transform.position.x, placed[1].transform.position.x);
        Assert.Equal(placed[0].transform.position.y, placed[1].transform.position.y);
        Assert.Contains(string.Join(" ", placed.Select(g => g.name)), new[] { "AddLifeUp(Clone) ShieldUp(Clone)", "FireRateUp(Clone) SpeedUp(Clone)" });
    }

    GameObject[] Activate(string part)
    {
        var parts = _spawners.Where(g => g.name.Contains(part)).ToArray();
        Array.ForEach(parts, g => g.SetActive(true));
        return parts;
    }

    static GameObject[] PickUps() => Engine.Objects.Where(g => g.name.EndsWith("Up(Clone)")).ToArray();

    [Fact]
    public void PickUpsTakeEffectOnTheShipTheyTouchAndGoAwayAtAnEdge()
    {
        var ship = _scene.FireShip;
        Engine.Run(1);
        ship.Damage();
        Seconds(3.1);
        for (var i = 0; i < 2; i++)
        {
            Touch(_scene.PickUps[0]);
            Assert.Equal(3, ship.lives);
            Assert.All(ship.hud.lives, image => Assert.Equal("Ship", image.sprite.name));
        }
        Touch(_scene.PickUps[1]);
        Assert.True(ship.shield.activeSelf);
        Touch(_scene.PickUps[2]);
        Input.Press("Fire1");
        Engine.Run(1);
        Assert.Equal(2, Named("FireShipShot(Clone)").Length);
        Seconds(10);
        Input.Press("Fire1");
        Engine.Run(1);
        Assert.Single(Named("FireShipShot(Clone)"));
        Touch(_scene.PickUps[3]);
        Input.SetAxis("Horizontal1", 1);
        Seconds(0.2);
        Assert.Equal(-4.4f + 7 * 0.2f, ship.transform.position.x, 2);
        var missed = Place(_scene.PickUps[3], -2, -3);
        Seconds(1);
        Assert.False(missed);
    }

    static void Touch(GameObject pickUp)
    {
        var copy = Place(pickUp, -4.4f, -2.3f);
        Seconds(0.3);
        Assert.False(copy);
    }

    [Fact]
    public void TheCameraBuildsSixWallsWithTheTopAndBottomOnTheHorizontalEdgeLayer()
    {
        Engine.Run(1);
        var walls = Engine.Objects.Where(g => g.CompareTag("Edge")).ToArray();
        Assert.Equal(new[] { "LeftEdge", "TopEdge", "RightEdge", "BottomEdge", "MiddleRightEdge", "MiddleLeftEdge" }, walls.Select(g => g.name));
        Assert.Equal(new[] { 0, 8, 0, 8, 0, 0 }, walls.Select(g => g.layer));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void NoWallsAreBuiltWithoutAMainOrthographicCamera(bool perspective)
    {
        var camera = Engine.Objects.Single(g => g.CompareTag("MainCamera"));
        if (perspective)
        {
            camera.GetComponent<UnityEngine.Camera>().orthographic = false;
        }
        else
        {
            camera.tag = "Untagged";
        }
        Engine.Run(1);
        Assert.DoesNotContain(Engine.Objects, g => g.CompareTag("Edge"));
    }

    [Fact]
    public void TwoBackgroundTilesScrollDownWithoutEnd()
    {
        var tiles = Named("Background");
        Seconds(10.1);
        Assert.Equal(new[] { 9.9, -0.1 }, tiles.Select(tile => Math.Round(tile.transform.position.y, 1)));
    }

    [Fact]
    public void HintsStartOnAndTheToggleSavesAChoiceThatTheNextRunKeeps()
    {
        Engine.Run(1);
        Assert.Equal(1, PlayerPrefs.GetInt("Hints"));
        Assert.True(_scene.HintsToggle.isOn);
        _scene.HintsToggle.isOn = false;
        Assert.Equal("0", GameObject.Find("Preferences").GetComponent<PreferencesController>().GetPlayerPref("Hints"));
        var next = new GameScene();
        Engine.Run(1);
        Assert.False(next.HintsToggle.isOn);
        Assert.Equal(0, PlayerPrefs.GetInt("Hints"));
    }

    [Fact]
    public void EffectsTurnAndGoAwayOnceTheirParticlesAreGone()
    {
        var effect = Place(_scene.HitEffect, 0, 0);
        var kept = Place(_scene.HitEffect, 1, 0);
        kept.GetComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
        Seconds(0.5);
        Assert.Equal(Math.Sqrt(0.5), effect.transform.rotation.z, 3);
        Assert.Equal(Math.Sqrt(0.5), effect.transform.rotation.w, 3);
        Assert.True(effect);
        Seconds(1);
        Assert.False(effect);
        Assert.True(kept);
        Assert.False(kept.activeSelf);
    }
}
