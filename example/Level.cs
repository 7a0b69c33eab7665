// The host's part: the level that a Unity scene would hold, every script placed and wired in code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Level
{
    public readonly GameObject ground, lineLimit, map2, hpBar, player, boot, bootTag, boot2, chest, door1, door2, camera, background;

    /// <summary>
    /// Engine.Clear comes first so each Level starts on an empty scene, with the clock at 0 and no
    /// input. AddComponent sends Awake at once, so fields set after it are still unset in Awake but
    /// are in place when Start runs on the first Step.
    /// </summary>
    public Level()
    {
        Engine.Clear();
        // The ground box spans x -12 to 14 with its top at y 0, so a body 1 unit tall rests at y
        // 0.5, the height given to Player and the enemies.
        ground = Box("Ground", "Ground", 1, -0.5f, 26, 1, false);
        // A trigger spanning x -90 to 110 with its top at -60 + 110 / 2 = -5, which anything that
        // falls off the ground reaches.
        lineLimit = Box("LineLimit", "LineLimit", 10, -60, 200, 110, true);
        map2 = Box("Map2", "Ground", 23, -0.5f, 18, 1, false);
        // While inactive, the second map is left out of physics, Render and messages.
        map2.SetActive(false);

        hpBar = new GameObject("HP bar");
        player = Box("Player", "Player", -8, 0.5f, 1, 1, false);
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody2D>();
        var controller = player.AddComponent<PlayerController>();
        controller.toa_do_nv = new[] { -8f, 0.5f, 0f };
        controller.aus = player.AddComponent<AudioSource>();
        controller.nhac = new[] { "start", "run", "jump", "attack" }.Select(n => new AudioClip { name = n }).ToArray();
        // Slot i gets a prefab shot with dame 10 × (i + 1): 10, 20 and 30 for the first three.
        for (int i = 0; i < controller.dan.Length; i++) controller.dan[i] = Shot<AttackHitPlayer>("Player shot " + i, 10 * (i + 1));
        var hp = player.AddComponent<SetHPPlayer>();
        hp.maxHP = 100;
        hp.player = hpBar.AddComponent<Slider>();

        boot = Enemy<BootController>("Boot", 0);
        bootTag = new GameObject("Boot name tag");
        boot.AddComponent<An>().an = bootTag;
        boot2 = Enemy<Boot2Controller>("Boot2", 8);

        door1 = new GameObject("Door1");
        door2 = new GameObject("Door2");
        chest = Box("Chest", "Untagged", 12, 0.5f, 1, 1, true);
        chest.AddComponent<Animator>();
        var ruong = chest.AddComponent<RuongBau>();
        (ruong.cua1, ruong.cua2, ruong.map2) = (door1, door2, map2);

        camera = new GameObject("Camera");
        camera.transform.position = new Vector3(-8, 1, -10);
        var follow = camera.AddComponent<CameraFollow>();
        (follow.nhanVat, follow.map2, follow.delay, follow.toaDox, follow.toaDoy) = (player.transform, map2, 3, 20, 1);
        background = new GameObject("Background");
        var hien = background.AddComponent<Hien>();
        hien.camera = camera;
        for (int i = 0; i < hien.doi_tuong.Length; i++) hien.doi_tuong[i] = new GameObject("Scenery " + i);
    }

    static GameObject Box(string name, string tag, float x, float y, float width, float height, bool trigger, bool prefab = false)
    {
        var o = new GameObject(name, prefab) { tag = tag };
        o.transform.position = new Vector3(x, y, 0);
        var box = o.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return o;
    }

    static GameObject Shot<T>(string name, float dame) where T : MonoBehaviour, new()
    {
        var shot = Box(name, "Untagged", 0, 0, 1, 1, true, true);
        // dynamic is used because the constraint exposes neither dame nor effect; a T without them
        // fails at run time rather than at compile time.
        dynamic hit = shot.AddComponent<T>();
        hit.dame = dame;
        // Instantiate copies components field by field, so values set on these prefabs, aLiveTime
        // included, carry over to every clone.
        hit.effect = new GameObject(name + " effect", true);
        hit.effect.AddComponent<Destroy>().aLiveTime = 0.3f;
        shot.AddComponent<Destroy>().aLiveTime = 1;
        return shot;
    }

    static GameObject Enemy<T>(string name, float x) where T : MonoBehaviour, new()
    {
        var enemy = Box(name, "Finish", x, 0.5f, 1, 1, false);
        enemy.AddComponent<Animator>();
        enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<SpriteRenderer>();
        dynamic boot = enemy.AddComponent<T>();
        (boot.toaDo, boot.maxX, boot.speed, boot.gun) = (new[] { x, 0.5f, 0f }, 2, 1, enemy);
        boot.dan = Shot<AttackHit>(name + " shot", 20);
        enemy.AddComponent<SetHp>().maxHP = 30;
        return enemy;
    }

    // One line of input: a frame count, then axes as Name=value (a bare name holds 1) and keys, which
    // are pressed on the line's first frame.
    public void Play(string line)
    {
        var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return;
        // Axes hold only for this line: one not named reads 0, so a bare count such as "5" plays
        // frames with no input.
        Input.axes.Clear();
        var keys = new List<KeyCode>();
        foreach (var held in parts.Skip(1).Select(p => p.Split('=')))
        {
            // Only KeyCode names become keys; any other token is an axis, so "Jump=-1" sets Jump
            // to -1 and a bare "Fire1" sets Fire1 to 1.
            if (Enum.TryParse(held[0], out KeyCode key)) keys.Add(key);
            else Input.axes[held[0]] = held.Length > 1 ? float.Parse(held[1], CultureInfo.InvariantCulture) : 1;
        }
        // A first token that is not an integer makes int.Parse throw; a count of 0 or less plays
        // no frame and presses no key.
        for (int i = 0; i < int.Parse(parts[0]); i++)
        {
            // Step clears keysDown after each frame, so a key is down on the line's first frame
            // only.
            if (i == 0) keys.ForEach(k => Input.keysDown.Add(k));
            Engine.Step();
        }
    }
}
