// The scenes that the editor would hold, built in code from the real scripts with the field values a
// scene would have: the main menu with its shop panel, and the game. Sprites and sounds are blank
// placeholders with names.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Names and Prices are read in step by index, so Names[i] costs Prices[i]: Kiwi costs 0 and
    /// Berry 15. Both arrays must keep the same length, and Names.Length also sets how many
    /// character sprites are made.
    /// </summary>
    public static readonly string[] Names = { "Kiwi", "Mango", "Melon", "Berry" };
    public static readonly int[] Prices = { 0, 3, 8, 15 };

    /// <summary>
    /// Gives count blank sprites named by suffixing the index, for example Sprites("char", 4) gives
    /// char0 to char3.
    /// </summary>
    static Sprite[] Sprites(string name, int count) => Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();

    /// <summary>
    /// Makes a named object under parent at local x, y. SetParent is called with worldPositionStays
    /// false before the position is set, so x and y stay relative to the parent, and active is
    /// applied last.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged", bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y);
        g.SetActive(active);
        return g;
    }

    static Text Label(string name, Transform parent) => Obj(name, parent).AddComponent<Text>();

    /// <summary>
    /// Adds a circle of radius 0.4, so two such circles meet when their centres are under 0.8
    /// apart; a trigger on either side makes the contact send OnTriggerEnter2D rather than
    /// OnCollisionEnter2D.
    /// </summary>
    static GameObject Circle(GameObject g, bool trigger)
    {
        var c = g.AddComponent<CircleCollider2D>();
        (c.isTrigger, c.radius) = (trigger, 0.4f);
        return g;
    }

    /// <summary>
    /// Adds a particle system; a looped one stays alive until stopped, and a one-shot one stays
    /// alive for duration seconds after it is enabled.
    /// </summary>
    static void Effect(GameObject g, bool loop, float duration = 1)
    {
        var p = g.AddComponent<ParticleSystem>();
        (p.loop, p.duration) = (loop, duration);
    }

    // Each scene has its own sound player, with the sounds suara[0] to suara[9].
    static void Sounds()
    {
        var g = Obj("Music_Singleton");
        g.AddComponent<AudioSource>();
        g.AddComponent<Music_Singleton>().suara = Enumerable.Range(0, 10).Select(i => new AudioClip { name = "sound" + i }).ToArray();
    }

    /// <summary>
    /// The MainCamera tag lets Camera.main find this camera while it is live.
    /// </summary>
    static GameObject Camera(float z)
    {
        var cam = Obj("Main Camera", tag: "MainCamera");
        cam.transform.localPosition = new Vector3(0, 0, z);
        cam.AddComponent<Camera>();
        return cam;
    }

    /// <summary>
    /// Everything is built inside Host.Load, so all fields below are set before any script gets
    /// Awake or OnEnable.
    /// </summary>
    public static MainMenuSystem Menu() => Host.Load(() =>
    {
        Sounds();
        // The camera's rotationCenter is an empty object at the origin.
        Camera(-10).AddComponent<CFX_Demo_RotateCamera>().rotationCenter = Obj("Menu Centre").transform;
        var comet = Obj("Comet", null, -3, 3);
        Effect(comet, true);
        comet.AddComponent<CFX_AutoStopLoopedEffect>();
        var fly = comet.AddComponent<CFX_Demo_Translate>();
        (fly.speed, fly.axis) = (2, Vector3.right);
        comet.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
        var ui = Obj("Canvas").transform;
        var menu = Obj("MainMenuSystem").AddComponent<MainMenuSystem>();
        menu.teksscore = Label("Best Score", ui);
        var play = Obj("Play Button", ui);
        play.AddComponent<Animation>();
        play.AddComponent<anim_call>();
        // Guinya holds the GDPR, shop and credits panels in that order, so the shop is index 1.
        menu.Guinya = new[] { Obj("GDPR Panel", ui), Shop(ui).gameObject, Obj("Credits Panel", ui) };
        return menu;
    });

    /// <summary>
    /// Builds the shop panel under parent and returns its Shop_System, which sits on the same
    /// object as the Char_Shop_System set up here.
    /// </summary>
    public static Shop_System Shop(Transform parent)
    {
        var panel = Obj("Shop Panel", parent);
        // The player look is a prefab, so it gets no messages or physics; its Char_Select carries
        // one sprite per name, char0 to char3.
        var look = Host.Prefab(Obj("Player Prefab"));
        look.AddComponent<Char_Select>().List_Player = Sprites("char", Names.Length);
        var shop = panel.AddComponent<Char_Shop_System>();
        shop.Char_UI = Obj("Character", panel.transform);
        shop.Char_UI.AddComponent<Image>();
        (shop.Text_Char_Name, shop.Text_Char_Price, shop.Text_Fruits) = (Label("Name", panel.transform), Label("Price", panel.transform), Label("Fruits", panel.transform));
        // Button_Lock is set through Host.Set, which reaches non-public fields that a plain
        // assignment could not.
        Host.Set(shop, "Button_Lock", Obj("Lock", panel.transform));
        (shop.Char_Name, shop.Char_Price, shop.Char_Refrence, shop.Button_Image) = (Names, Prices, look, Sprites("button", 3));
        shop.Button_Buy = Obj("Buy Button", panel.transform);
        shop.Button_Buy.AddComponent<Image>();
        return panel.AddComponent<Shop_System>();
    }

    /// <summary>
    /// Built inside Host.Load like the menu, so all fields are set before Awake and OnEnable run.
    /// </summary>
    public static GameSystem Game() => Host.Load(() =>
    {
        Sounds();
        var gs = Obj("GameSystem").AddComponent<GameSystem>();
        // BgMusic is the GameSystem's own object, which also carries the AudioSource with the clip
        // named music.
        gs.BgMusic = gs.gameObject;
        gs.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "music" };
        var ui = Obj("Canvas").transform;
        (gs.UI_Score, gs.UI_Fruits) = (Label("Score", ui), Label("Fruits", ui));
        // The pause panel, the game over panel and the best score banner start inactive, so they
        // get no Awake or OnEnable at load until SetActive(true) wakes them.
        gs.GUI_Paused = Obj("Pause Panel", ui, active: false);
        gs.GUI_GameFinish = Obj("Game Over Panel", ui, active: false);
        gs.UI_GameFinish_Score = Label("Final Score", gs.GUI_GameFinish.transform);
        gs.UI_GameFinish_Highscores = Label("Final Best", gs.GUI_GameFinish.transform);
        gs.GUI_Best = Obj("Best Score Banner", ui, active: false);
        gs.GUI_Best.AddComponent<Animation>();
        (gs.MusicOnImage, gs.MusicOffImage) = (Obj("Music On", ui), Obj("Music Off", ui, active: false));

        // The player is a solid circle with a body: gravityScale 2 makes it gain 2 × 9.81 × 0.02 ≈
        // 0.39 units per second of downward speed each frame in Host physics. Its body is also
        // what lets the trigger circles of the sections register it.
        var player = Obj("Player", tag: "Player");
        var select = player.AddComponent<Char_Select>();
        (select.List_Player, select.Player) = (Sprites("char", Names.Length), player.AddComponent<SpriteRenderer>());
        player.AddComponent<Rigidbody2D>().gravityScale = 2;
        Circle(player, false);
        player.AddComponent<Player_Control>().CharJumpHigh = 10;
        var cam = Camera(-10);
        cam.AddComponent<Animation>();
        var follow = cam.AddComponent<camerafollow>();
        follow.offset = new Vector3(0, 0, -10);
        // cha_1 is not public, so the player transform reaches it through Host.Set; the offset
        // keeps the camera 10 units back on z.
        Host.Set(follow, "cha_1", player.transform);

        // The spawn objects are prefabs, kept out of the scene until Instantiate copies them.
        gs.Spawn_Bomb = Host.Prefab(Obj("Flying Bomb"));
        gs.Spawn_Bomb.AddComponent<SpriteRenderer>();
        gs.Spawn_Bomb.AddComponent<Rigidbody2D>();
        gs.Spawn_Player = Host.Prefab(Obj("Falling Player"));
        gs.Spawn_Player.AddComponent<Rigidbody2D>();
        Obj("Look", gs.Spawn_Player.transform).AddComponent<SpriteRenderer>();
        gs.Spawn_Particle = Host.Prefab(Obj("Explosion"));
        Effect(gs.Spawn_Particle, false);
        gs.Spawn_Particle.AddComponent<CFX_AutoDestructShuriken>();
        // facing gets min zero and max 360 on z. The Sparks child has its own 0.8 s effect, with a
        // CFX_Demo_RandomDirectionTranslate set to speed 3 with gravity.
        var facing = gs.Spawn_Particle.AddComponent<CFX_Demo_RandomDir>();
        (facing.min, facing.max) = (Vector3.zero, new Vector3(0, 0, 360));
        var sparks = Obj("Sparks", gs.Spawn_Particle.transform);
        Effect(sparks, false, 0.8f);
        var scatter = sparks.AddComponent<CFX_Demo_RandomDirectionTranslate>();
        (scatter.speed, scatter.axis, scatter.gravity) = (3, new Vector3(1, 1, 0), true);
        var flame = Host.Prefab(Obj("Flame"));
        Effect(flame, true);
        flame.AddComponent<CFX_AutoRotate>().rotation = new Vector3(0, 0, 180);
        var glow = Host.Prefab(Obj("Flame Glow"));
        Effect(glow, true);
        glow.AddComponent<Animation>();
        // Spawn_Particle_Player holds the looped Flame and Flame Glow prefabs at index 0 and 1.
        gs.Spawn_Particle_Player = new[] { flame, glow };

        // Three section prefabs, types 0, 1 and 2, with their bomb at x 0, for GameSystem to copy.
        gs.Enemy_Spawn_List = new[] { 0, 1, 2 }.Select(type => Host.Prefab(Section(type, 0))).ToArray();
        // The first section is live in the scene rather than a prefab. It is moved down to y -1.5
        // with its bomb at x 1.6, and its two Turbo triggers and the solid Block are parented to
        // it, so they sit at world y 3 and 9.
        var first = Section(0, 1.6f);
        first.transform.localPosition = new Vector3(0, -1.5f);
        Circle(Obj("Turbo", first.transform, 0, 4.5f, "Turbo"), true);
        Circle(Obj("Turbo2", first.transform, -1.6f, 4.5f, "Turbo"), true);
        Circle(Obj("Block", first.transform, 0, 10.5f, "Tile"), false);
        return gs;
    });

    // A section of the column: a tile at its foot, the spawner, fruit up the middle, a bomb near the
    // top, and decor. It is 11.5, 17.5 or 23.5 units tall by type, so the next one meets its top.
    static GameObject Section(int type, float bombX)
    {
        // Example: type 1 gives height 17.5, fruit at y 3.5, 5.5 up to 13.5 (six of them, as the
        // loop stops below 14.5) and the bomb at 15.5; type 0 gives three fruit and type 2 gives
        // nine.
        float height = 11.5f + 6 * type;
        var s = Obj("Section " + type);
        // Destroy_BG is given the section's type.
        s.AddComponent<Destroy_BG>().type = type;
        // The Tile at the foot and the Spawner 2 units up are both triggers.
        Circle(Obj("Tile", s.transform, 0, 0, "Tile"), true);
        Circle(Obj("Spawner", s.transform, 0, 2, "Spawner"), true);
        for (float y = 3.5f; y < height - 3; y += 2)
            Circle(Obj("Fruit", s.transform, 0, y, "Fruits"), true).AddComponent<Rigidbody2D>().gravityScale = 0;
        Circle(Obj("Bomb", s.transform, bombX, height - 2, "Enemy"), true);
        // Star and Gear sit at half the height, 2 units left and right of the centre line.
        var star = Obj("Star", s.transform, -2, height / 2);
        star.AddComponent<SpriteRenderer>();
        star.AddComponent<Sprite_Randomizer>().SpriteList = Sprites("star", 3);
        var gear = Obj("Gear", s.transform, 2, height / 2);
        var spin = gear.AddComponent<r_rotation>();
        (spin.nilai, spin.arah, spin.random) = (90, "z", true);
        // The Gear Arrow is a child 0.5 above the gear, so any rotation of the gear carries it
        // round.
        Obj("Gear Arrow", gear.transform, 0, 0.5f).AddComponent<Check_Rotation>();
        // The Glow is tagged Particle and gets r_rotation with nilai 45 on arah z.
        var twirl = Obj("Glow", s.transform, -2.5f, 1, "Particle").AddComponent<r_rotation>();
        (twirl.nilai, twirl.arah) = (45, "z");
        return s;
    }
}
