using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene, clock and input for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each thing the scripts do, then the rules they rest on, each on a fresh level played
// as the example plays it.
public class GameTests
{
    /// <summary>
    /// xUnit builds a new GameTests for each test, so each test gets a new Level and, with it, a
    /// cleared engine.
    /// </summary>
    readonly Level level = new Level();
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// Captures the sound lines that AudioSource.PlayOneShot writes; Debug.Log goes to standard
    /// error and is not counted.
    /// </summary>
    public GameTests() => Console.SetOut(output);

    void Play(params string[] lines) => Array.ForEach(lines, level.Play);
    /// <summary>
    /// Matching name + " (" keeps Seen(boot) from picking up Boot2 or Boot shot(Clone) lines.
    /// </summary>
    static string Seen(GameObject o) => Engine.Render().FirstOrDefault(l => l.StartsWith(o.name + " ("));
    /// <summary>
    /// The "(Clone)" right after the name means Count("Player shot 0") finds that shot's copies but
    /// not those of "Player shot 0 effect".
    /// </summary>
    static int Count(string name) => Engine.Render().Count(l => l.StartsWith(name + "(Clone)"));
    int Sounds(string clip) => output.ToString().Split('\n').Count(l => l == "sound: " + clip);

    [Fact]
    public void PlayerRuns()
    {
        Play("110 Horizontal=1");
        // 110 frames of 0.02 s make 2.2 s, so the range asks for about 11 units of travel from the
        // spawn x of -8.
        Assert.InRange(level.player.transform.position.x, 2.9f, 3.1f);
        Assert.Contains("right Speed=1", Seen(level.player));
        Assert.Equal(1, Sounds("run"));
        Play("1 Horizontal=-0.5");
        Assert.Contains("left Speed=0.5", Seen(level.player));
    }

    [Fact]
    public void PlayerJumpsAndLands()
    {
        Play("5", "1 Space", "20");
        Assert.True(level.player.transform.position.y > 1.5f);
        Assert.Contains("Jump=True", Seen(level.player));
        Play("60", "1 Jump=-1");
        Assert.Equal(2, Sounds("jump"));
        Play("60");
        Assert.Equal(0.5f, level.player.transform.position.y);
        Assert.Contains("Jump=False", Seen(level.player));
    }

    [Fact]
    public void PlayerUsesSkills()
    {
        Play("5", "1 Fire1");
        Assert.Contains("Attack=1", Seen(level.player));
        // The shot appears at -7.50, half a unit right of the player's spawn x of -8.
        Assert.Contains("Player shot 0(Clone) (-7.50, 0.50, 0.00) right", Engine.Render());
        Play("20");
        Assert.Contains("Attack=0", Seen(level.player));
        Play("1 Fire2");
        Assert.Equal(1, Count("Player shot 1"));
        level.player.GetComponent<PlayerController>().GetLevel(3);
        Play("1 Fire3");
        Assert.Equal(1, Count("Player shot 2"));
        Assert.Equal(3, Sounds("attack"));
    }

    [Fact]
    public void PlayerShotsHurtEnemies()
    {
        var hp = level.boot.GetComponent<SetHp>();
        Play("70 Horizontal=1", "1 Fire1");
        // The 30 maxHP set in Level.Enemy, less the 10 dame of Player shot 0.
        Assert.Equal(20, hp.Hp);
        Assert.Equal(1, Count("Player shot 0 effect"));
        Play("1 Fire2");
        // Shot 1 hits for 20, taking the remaining 20 to 0.
        Assert.Contains("Die=True", Seen(level.boot));
    }

    [Fact]
    public void EnemyPatrols()
    {
        Play("100");
        Assert.Equal(0, level.boot.transform.position.x);
        Play("110");
        Assert.InRange(level.boot.transform.position.x, 1.7f, 2f);
        Assert.Contains("left Speed=1", Seen(level.boot));
    }

    [Fact]
    public void EnemyShootsOnContact()
    {
        Play("70 Horizontal=1");
        Assert.Contains("Attack=True", Seen(level.boot));
        Assert.Equal(1, Count("Boot shot"));
        Assert.Contains("Boot shot(Clone) (0.50, 0.50, 0.00) right", Engine.Render());
        Play("100");
        Assert.Contains("Attack=False", Seen(level.boot));
    }

    [Fact]
    public void EnemyShotsHurtThePlayer()
    {
        Play("80 Horizontal=1");
        // 100 less the 20 dame of Boot shot; AddDame(80) below takes the rest.
        Assert.Contains("value=80/100", Seen(level.hpBar));
        Assert.Equal(0, Count("Boot shot"));
        Assert.Equal(1, Count("Boot shot effect"));
        level.player.GetComponent<SetHPPlayer>().AddDame(80);
        Assert.Contains("Die=True", Seen(level.player));
    }

    [Fact]
    public void PlayerDiesAtTheLineLimitAndRespawns()
    {
        level.player.GetComponent<SetHPPlayer>().Hp = 10;
        // Walking left takes the player past x -12.5, where its box stops overlapping the ground,
        // and it falls to the LineLimit trigger, whose top is at y -5.
        Play("80 Horizontal=-1", "60");
        Assert.Contains("Die=True", Seen(level.player));
        Play("40 Horizontal=1");
        Assert.Contains("left", Seen(level.player));
        Play("30");
        Assert.Contains("Player (-10.00, 0.50, 0.00) right Speed=0 Jump=False Die=False", Seen(level.player));
        Assert.Contains("value=100/100", Seen(level.hpBar));
    }

    [Fact]
    public void EnemyDiesHidesAndRespawns()
    {
        Play("150");
        var hp = level.boot.GetComponent<SetHp>();
        hp.AddDame(30);
        Play("90");
        var x = level.boot.transform.position.x;
        Play("5");
        Assert.Equal(x, level.boot.transform.position.x);
        Assert.NotNull(Seen(level.boot));
        Play("10");
        Assert.Null(Seen(level.boot));
        Play("395");
        Assert.Null(Seen(level.boot));
        Play("1");
        Assert.Contains("Boot (0.02, 0.51, 0.00) right Speed=1 Die=False", Seen(level.boot));
        Assert.Equal(30, hp.Hp);
    }

    [Fact]
    public void SleepingEnemyWakesOnTouch()
    {
        Play("250");
        // After 250 frames without contact, boot2 is still at its spawn x of 8.
        Assert.Equal(8, level.boot2.transform.position.x);
        Play("150 Horizontal=1");
        Assert.Contains("Tinh=True", Seen(level.boot2));
        Assert.Equal(0, Count("Boot2 shot"));
        Play("50");
        Assert.NotEqual(8, level.boot2.transform.position.x);
        level.boot2.GetComponent<SetHp>().AddDame(30);
        Play("501");
        Assert.StartsWith("Boot2 (8.00, 0.50, 0.00) right", Seen(level.boot2));
        Assert.Contains("Die=False", Seen(level.boot2));
    }

    [Fact]
    public void ShotsAreRemovedAfterTheirTime()
    {
        Play("1 Fire1", "45");
        Assert.Equal(1, Count("Player shot 0"));
        Play("10");
        Assert.Equal(0, Count("Player shot 0"));
    }

    [Fact]
    public void CameraFollowsAndShowsMap2()
    {
        Play("1");
        Assert.Equal(-7, level.camera.transform.position.x);
        Play("50 Horizontal=1", "49");
        Assert.InRange(level.camera.transform.position.x, -3.5f, -3f);
        Play("145 Horizontal=1");
        // 20 is the toaDox given to CameraFollow in Level.
        Assert.Contains("Camera (20.00, 1.20, -10.00)", Seen(level.camera));
        Play("90");
        Assert.Contains("Camera (20.00, 1.20, -10.00)", Seen(level.camera));
        Play("150 Horizontal=1");
        Assert.InRange(level.camera.transform.position.x, 24f, 29f);
    }

    [Fact]
    public void ChestOpensTheSecondMap()
    {
        Play("1");
        Assert.True(level.door1.activeSelf);
        Assert.False(level.door2.activeSelf || level.map2.activeSelf);
        Play("195 Horizontal=1");
        Assert.Contains("Mo=True", Seen(level.chest));
        Assert.False(level.door1.activeSelf);
        Assert.True(level.door2.activeSelf && level.map2.activeSelf);
    }

    [Fact]
    public void BackgroundHidesItsObjectsAndFollowsTheCamera()
    {
        Play("50 Horizontal=1");
        Assert.DoesNotContain(Engine.Render(), l => l.StartsWith("Scenery"));
        var camera = level.camera.transform.position;
        // The background's x and y follow the camera while z stays at 20.
        Assert.Equal(new Vector3(camera.x, camera.y, 20), level.background.transform.position);
    }

    [Fact]
    public void NameTagHidesOnDeath()
    {
        Play("1");
        level.boot.GetComponent<SetHp>().AddDame(30);
        // AddDame runs outside the frame loop, so the tag goes inactive only once the next Step
        // has run the scripts.
        Assert.True(level.bootTag.activeSelf);
        Play("1");
        Assert.False(level.bootTag.activeSelf);
    }

    [Fact]
    public void SkillsWaitForTheirLevelAndCooldown()
    {
        Play("1 Fire2", "1 Fire3");
        // Neither Fire2 nor Fire3 plays an attack sound on a fresh level, and Fire1 pressed on two
        // frames in a row plays once.
        Assert.Equal(0, Sounds("attack"));
        Play("1 Fire1", "1 Fire1", "1 Fire3");
        Assert.Equal(1, Sounds("attack"));
        Assert.Equal(1, Count("Player shot 0"));
    }

    [Fact]
    public void NoJumpInMidAir()
    {
        Play("1 Space", "10", "1 Space", "1 Jump=-1");
        Assert.Equal(1, Sounds("jump"));
    }

    [Fact]
    public void WrongTagsDoNothing()
    {
        Play("1 Fire1");
        // Shot 0's clone touches the player (0.5 apart, within Touch's reach of 1.02), yet no
        // effect clone appears and the player shows no Die parameter.
        Assert.Equal(0, Count("Player shot 0 effect"));
        Assert.DoesNotContain("Die", Seen(level.player));
        Play("70 Horizontal=1");
        Assert.Equal(1, Count("Boot shot"));
        Assert.Equal(30, level.boot.GetComponent<SetHp>().Hp);
    }

    [Fact]
    public void EnemyWaitsForItsCooldown()
    {
        Play("70 Horizontal=1", "5 Horizontal=-1", "5 Horizontal=1");
        // Backing off and returning touches the boot again within ten frames, but brings no second
        // shot.
        Assert.Equal(1, Count("Boot shot"));
        Play("100", "250");
        // Over the longer run the bar stays at 80, a single 20-point hit.
        Assert.Contains("value=80/100", Seen(level.hpBar));
    }
}
