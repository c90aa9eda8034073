/*
 * Exercises the example game's menu, shop and play scenes end to end: each test loads a scene
 * through Scenes, advances time with Host.Frame or Host.Run, drives the scripts through their
 * public buttons or by moving the player onto a named object, then asserts on UI text,
 * PlayerPrefs, Data fields and the lines Host.Log records. Every test starts from the
 * constructor's reset, and the tests inside that call Host.Clear again start a fresh scene
 * mid-test. Timing assertions bracket an event between two Host.Run calls, so the exact delays are
 * part of what is checked.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts share static state (the scene, PlayerPrefs, Data, Shop_System): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test for each job the scripts offer a player, through the example's scenes, then the rules they rest on.</summary>
public class JobTests
{
    public JobTests()
    {
        Host.Clear();
        // Each test gets its own prefs file under the temp folder, so values one test saves never
        // reach another.
        Host.PrefsFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        (Data.Char_Id, Data.Fruits_save, CFX_Demo_RotateCamera.rotating) = (0, 0, true);
        // The rate-us test expects this identifier inside the store URL it hears.
        Application.identifier = "com.example.jump";
    }

    static bool Heard(string line) => Host.Log.Contains(line);
    /// <summary>
    /// Looked up by tag on every use, so after Host.Clear and a new scene it finds the new player
    /// rather than a destroyed one.
    /// </summary>
    static GameObject Player => GameObject.FindGameObjectWithTag("Player");
    static Rigidbody2D Body => Player.GetComponent<Rigidbody2D>();

    static GameSystem Play()
    {
        // One frame after loading lets the scene's scripts initialise before any test reads or
        // moves anything.
        var game = Scenes.Game();
        Host.Frame();
        return game;
    }

    // Puts the player on an object of the scene; the next frame's physics sees the touch.
    static GameObject Touch(string name)
    {
        var target = GameObject.Find(name);
        Player.transform.position = target.transform.position;
        Host.Frame();
        return target;
    }

    static (Shop_System, Char_Shop_System) OpenShop()
    {
        var menu = Scenes.Menu();
        Host.Frame();
        // Panel 1 of Guinya is the shop; the frame after opening it lets the shop scripts fill in
        // their texts before the test reads them.
        menu.btn_show_ui(1);
        Host.Frame();
        return (menu.Guinya[1].GetComponent<Shop_System>(), menu.Guinya[1].GetComponent<Char_Shop_System>());
    }

    [Fact]
    public void Main_menu_opens_with_saved_values_and_the_GDPR_panel_on_first_launch_only()
    {
        PlayerPrefs.SetInt("score", 12);
        PlayerPrefs.SetInt("fruit", 5);
        var menu = Scenes.Menu();
        Host.Frame();
        Assert.Equal("12", menu.teksscore.text);
        Assert.Equal(5, Data.Fruits_save);
        // A first launch marks character 0 with the value 2 and records GDPR as 1, which the
        // second launch below relies on.
        Assert.Equal(2, PlayerPrefs.GetInt("char_0"));
        Assert.Equal(1, PlayerPrefs.GetInt("GDPR"));
        Assert.All(menu.Guinya, panel => Assert.False(panel.active));
        // The GDPR panel appears between 1.1 s and 1.3 s after launch, so it is still hidden at
        // 1.1 s and shown at 1.3 s.
        Host.Run(1.1f);
        Assert.False(menu.Guinya[0].active);
        Host.Run(0.2f);
        Assert.True(menu.Guinya[0].active);

        // The prefs file from the constructor is kept, so this second menu finds GDPR already set
        // and keeps panel 0 hidden even after 2 s.
        Host.Clear();
        menu = Scenes.Menu();
        Host.Run(2);
        Assert.False(menu.Guinya[0].active);
    }

    [Fact]
    public void Menu_buttons_open_a_panel_and_the_store_page()
    {
        var menu = Scenes.Menu();
        Host.Frame();
        menu.btn_show_ui(2);
        Assert.True(menu.Guinya[2].active);
        Assert.True(Heard("play sound0"));
        menu.btn_rateus();
        Assert.True(Heard("open URL market://details?id=com.example.jump"));
    }

    [Fact]
    public void Shop_browsing_wraps_and_shows_owned_and_locked_characters()
    {
        PlayerPrefs.SetInt("fruit", 4);
        PlayerPrefs.SetInt("char_2", 1);
        var (shop, look) = OpenShop();
        void Shows(string name, string price, int image, bool locked)
        {
            Assert.Equal((name, price, "X 4"), (look.Text_Char_Name.text, look.Text_Char_Price.text, look.Text_Fruits.text));
            Assert.Equal("char" + Shop_System.ID, look.Char_UI.GetComponent<Image>().sprite.name);
            Assert.Equal("button" + image, look.Button_Buy.GetComponent<Image>().sprite.name);
            Assert.Equal(locked, GameObject.Find("Lock") != null);
        }
        // Starts on character 0 (Kiwi), already selected, with fruit showing as X 4 on every
        // screen.
        Shows("Kiwi", "已选择", 0, false);
        // Going back from the first character wraps to the last one, Berry, which is not owned:
        // price 15, buy button image 2 and the Lock object present.
        shop.btn_prev();
        Shows("Berry", "15", 2, true);
        shop.btn_next();
        Shows("Kiwi", "已选择", 0, false);
        shop.btn_prev();
        // Two steps back from Kiwi reach Melon, owned through char_2 = 1, so it shows the plain
        // select label and button image 1 with no lock.
        shop.btn_prev();
        Shows("Melon", "选择", 1, false);
    }

    [Fact]
    public void Buying_a_locked_character_spends_fruit_and_selects_it()
    {
        PlayerPrefs.SetInt("fruit", 4);
        var (shop, look) = OpenShop();
        shop.btn_next();
        shop.btn_buy();
        // Mango, one step after Kiwi, costs 3: the 4 fruit drop to 1 both in Data and in
        // PlayerPrefs, and it becomes the selected character.
        Assert.Equal((1, 1, 1, "Mango"), (Data.Fruits_save, PlayerPrefs.GetInt("fruit"), Data.Char_Id, Data.charname));
        Assert.Equal(1, PlayerPrefs.GetInt("char_1"));
        Assert.True(Heard("play sound7"));
        Assert.Equal(("X 1", "已选择"), (look.Text_Fruits.text, look.Text_Char_Price.text));
    }

    [Fact]
    public void Shop_charges_only_for_a_locked_character_it_can_pay_for()
    {
        PlayerPrefs.SetInt("fruit", 4);
        var (shop, look) = OpenShop();
        shop.btn_next();
        shop.btn_next();
        // Melon costs 8 and only 4 fruit are held, so the purchase is refused with sound 6 and
        // nothing changes.
        shop.btn_buy();
        Assert.True(Heard("play sound6"));
        Assert.Equal((4, 0, 0), (PlayerPrefs.GetInt("fruit"), PlayerPrefs.GetInt("char_2"), Data.Char_Id));
        Assert.Equal("8", look.Text_Char_Price.text);

        // Once char_2 marks Melon as owned, buying selects it without spending fruit.
        PlayerPrefs.SetInt("char_2", 1);
        shop.btn_buy();
        Assert.Equal((4, 2, "Melon"), (Data.Fruits_save, Data.Char_Id, Data.charname));
        Assert.Equal("已选择", look.Text_Char_Price.text);

        shop.btn_next();
        // After moving to character 3, ceksss leaves Char_Id at 3 while fruit stays at 4 and
        // char_3 stays unset.
        shop.ceksss();
        Assert.Equal((3, 4, 0), (Data.Char_Id, Data.Fruits_save, PlayerPrefs.GetInt("char_3")));
    }

    [Fact]
    public void A_run_starts_with_the_saved_values_and_the_selected_character()
    {
        PlayerPrefs.SetInt("fruit", 7);
        PlayerPrefs.SetInt("score", 9);
        Data.Char_Id = 2;
        var game = Play();
        // Score starts at 0 while the fruit counter and the game-over high score show the saved
        // values.
        Assert.Equal((0, "0", "x 7", "9"), (game.Score, game.UI_Score.text, game.UI_Fruits.text, game.UI_GameFinish_Highscores.text));
        Assert.Equal("char2", Player.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Player.GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void A_tap_below_the_top_sixth_jumps_and_the_body_freezes_when_play_stops()
    {
        var game = Play();
        // The tap at y 1700 lies in the top sixth named by the test and must not jump; the one at
        // 1500 jumps to a vertical speed of 10 with sound 4.
        Host.Tap(540, 1700);
        Host.Frame();
        Assert.NotEqual(10, Body.velocity.y);
        Assert.False(Heard("play sound4"));
        Host.Tap(540, 1500);
        Host.Frame();
        Assert.Equal(10, Body.velocity.y);
        Assert.True(Heard("play sound4"));

        // Stopping play freezes every axis of the body, so half a second later the player has not
        // moved.
        game.GameActive = false;
        Host.Frame();
        var at = Player.transform.position;
        Host.Run(0.5f);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, Body.constraints);
        Assert.Equal(at, Player.transform.position);
    }

    [Fact]
    public void A_tile_trigger_jumps_and_a_tile_collision_pushes_up()
    {
        Play();
        Touch("Tile");
        Assert.Equal(10, Body.velocity.y);
        Assert.True(Heard("loncat tanah"));
        Body.velocity = new Vector2(0, 0);
        Host.Log.Clear();
        Touch("Block");
        // One step of a push of 400 minus gravity scaled by 2: for a step of 0.02 that is 8 minus
        // 0.3924, about 7.608.
        Assert.Equal(400 * Host.Step - 9.81f * 2 * Host.Step, Body.velocity.y, 3);
        Assert.True(Heard("play sound4"));
    }

    [Fact]
    public void Passing_a_spawner_places_any_section_of_the_list_above_it_by_its_type()
    {
        Play();
        Assert.NotNull(GameObject.Find("Spawner"));
        var seen = new System.Collections.Generic.HashSet<int>();
        for (int i = 0; i < 30; i++)
        {
            float y = GameObject.Find("Spawner").transform.position.y;
            Touch("Spawner");
            var type = Data.Data_Spawner;
            // The spawner rises by 9.5 plus 6 per type plus 2: 11.5 for type 0, 17.5 for type 1
            // and 23.5 for type 2.
            Assert.Equal(y + 9.5f + 6 * type + 2, GameObject.Find("Spawner").transform.position.y, 3);
            seen.Add(GameObject.Find("Spawner").GetComponentInParent<Destroy_BG>().type);
        }
        // Thirty passes are expected to place sections of all three types at least once.
        Assert.Equal(3, seen.Count);
    }

    [Fact]
    public void Sections_fall_out_8_16_or_24_units_below_the_player_by_type()
    {
        var game = Play();
        game.GameActive = false;
        Host.Frame();
        float y = Player.transform.position.y;
        foreach (var (type, below) in new[] { (0, 8), (1, 16), (2, 24) })
        {
            var section = UnityEngine.Object.Instantiate(game.Enemy_Spawn_List[type]);
            // A section 0.1 above its limit survives 0.1 s; placed exactly at its limit it is gone
            // after one frame.
            section.transform.position = new Vector3(10, y - below + 0.1f);
            Host.Run(0.1f);
            Assert.True(section != null);
            section.transform.position = new Vector3(10, y - below);
            Host.Frame();
            Assert.True(section == null);
        }
    }

    [Fact]
    public void Picking_fruit_scores_saves_and_sends_the_fruit_flying()
    {
        var game = Play();
        var fruit = Touch("Fruit");
        Assert.Equal((1, 1, 1), (game.Score, Data.Fruits_save, PlayerPrefs.GetInt("fruit")));
        Assert.Equal(("1", "x 1"), (game.UI_Score.text, game.UI_Fruits.text));
        Assert.True(Heard("play sound2"));
        // The picked fruit loses its collider, so it cannot be picked again while it flies up
        // under gravity scale 2.
        Assert.Null(fruit.GetComponent<CircleCollider2D>());
        Assert.Equal(2, fruit.GetComponent<Rigidbody2D>().gravityScale);
        Assert.True(fruit.GetComponent<Rigidbody2D>().velocity.y > 5);
    }

    [Fact]
    public void Hitting_a_bomb_ends_the_run_with_the_game_over_panel_and_the_best_score_banner()
    {
        var game = Play();
        Touch("Fruit");
        var bomb = Touch("Bomb");
        Assert.True(Heard("Main Camera plays animation CamShake") && Heard("play sound1"));
        Assert.NotNull(GameObject.Find("Flying Bomb(Clone)"));
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Assert.True(bomb == null);
        Assert.False(Player.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal("char0", GameObject.Find("Falling Player(Clone)").GetComponentInChildren<SpriteRenderer>().sprite.name);
        Assert.False(game.GameActive);
        // The game-over panel shows between 0.9 s and 1.0 s after the hit, then the best-score
        // banner 0.8 s later, because the score of 1 beats the saved 0.
        Host.Run(0.9f);
        Assert.False(game.GUI_GameFinish.active);
        Host.Run(0.1f);
        Assert.True(game.GUI_GameFinish.active && Heard("ad asked for: 1"));
        Assert.False(game.GUI_Best.active);
        Host.Run(0.8f);
        Assert.True(game.GUI_Best.active);
        Assert.Equal("1", game.UI_GameFinish_Highscores.text);
    }

    [Fact]
    public void The_best_score_banner_stays_hidden_on_a_tie()
    {
        // With a saved best of 1 the run's score of 1 only ties it, so the banner stays off.
        PlayerPrefs.SetInt("score", 1);
        var game = Play();
        Touch("Fruit");
        Touch("Bomb");
        Host.Run(2);
        Assert.True(game.GUI_GameFinish.active);
        Assert.False(game.GUI_Best.active);
    }

    [Fact]
    public void Turbo_launches_with_flames_then_play_resumes_and_the_flames_go()
    {
        var game = Play();
        Touch("Turbo");
        Assert.True(Heard("play sound8"));
        // Turbo launches at 13.5 with gravity scale 0.6 and suspends play; after 1 s play resumes,
        // the flame is gone by 1.5 s and the glow, after its fire_end animation, by 2.2 s.
        Assert.Equal(13.5f, Body.velocity.y);
        Assert.Equal((false, true, 0.6f), (game.GameActive, game.Char_Turbo, Body.gravityScale));
        Assert.Equal(Player.transform.position, GameObject.Find("Flame(Clone)").transform.position);
        Assert.Equal(Player.transform.position, GameObject.Find("Flame Glow(Clone)").transform.position);
        Host.Run(1);
        Assert.Equal((true, false), (game.GameActive, game.Char_Turbo));
        Host.Run(0.5f);
        Assert.Null(GameObject.Find("Flame(Clone)"));
        Assert.True(Heard("Flame Glow(Clone) plays animation fire_end"));
        Host.Run(0.7f);
        Assert.Null(GameObject.Find("Flame Glow(Clone)"));

        Host.Clear();
        Play();
        Touch("Turbo2");
        // Turbo2 launches faster, at 17.5.
        Assert.Equal(17.5f, Body.velocity.y);

        // A second turbo before the first one's flames are gone replaces them. It is taken out of
        // the first section, which goes as the player flies up.
        Host.Clear();
        Play();
        // Detached from its section so it still exists after the first turbo carries the player
        // away from that section.
        GameObject.Find("Turbo2").transform.SetParent(null, true);
        Touch("Turbo");
        Host.Run(1);
        Touch("Turbo2");
        Host.Run(2.2f);
        Assert.Null(GameObject.Find("Flame(Clone)") ?? GameObject.Find("Flame Glow(Clone)"));

        // Pausing during the turbo keeps the game paused until Continue.
        Host.Clear();
        game = Play();
        Touch("Turbo");
        // Pausing during the turbo keeps play off after the turbo's 1 s would have resumed it.
        game.Btn_Paused();
        Host.Run(1);
        Assert.False(game.GameActive);
        game.Btn_Continue();
        Assert.True(game.GameActive);

        // A bomb hit during the turbo ends the run for good.
        Host.Clear();
        game = Play();
        Touch("Turbo");
        Touch("Bomb");
        Host.Run(1);
        // The bomb leaves play off and turbo cleared even once the turbo's second has passed.
        Assert.False(game.GameActive || game.Char_Turbo);
        Host.Run(1.2f);
        Assert.Null(GameObject.Find("Flame Glow(Clone)"));
    }

    [Fact]
    public void Pause_stops_play_and_continue_resumes_it()
    {
        var game = Play();
        game.Btn_Paused();
        Assert.True(game.GUI_Paused.active && !game.GameActive);
        game.Btn_Continue();
        Assert.True(!game.GUI_Paused.active && game.GameActive);
    }

    [Fact]
    public void The_music_switch_stops_and_plays_the_music_and_swaps_the_images()
    {
        var game = Play();
        game.MusicBtn();
        Assert.True(Heard("stop music") && !Music_Singleton.Instance.isMusic);
        Assert.True(!game.MusicOnImage.active && game.MusicOffImage.active);
        game.MusicBtn();
        Assert.True(Heard("play music") && Music_Singleton.Instance.isMusic);
        Assert.True(game.MusicOnImage.active && !game.MusicOffImage.active);
    }

    [Fact]
    public void The_camera_follows_the_player_up_only_and_a_fall_below_it_ends_the_run()
    {
        var game = Play();
        Player.transform.position = new Vector3(3, 20);
        Host.Run(0.2f);
        var cam = Camera.main.transform.position;
        Assert.True(cam.y > 10);
        // The camera keeps x at 0 and z at -10 while following the player's height.
        Assert.Equal((0f, -10f), (cam.x, cam.z));
        // Four units below the camera the run goes on and the camera does not move down; six units
        // below ends it, with the game-over panel within 1 s.
        Player.transform.position = new Vector3(3, cam.y - 4);
        Host.Frame();
        Assert.True(game.GameActive);
        Assert.Equal(cam.y, Camera.main.transform.position.y);
        Player.transform.position = new Vector3(3, cam.y - 6);
        Host.Frame();
        Assert.False(game.GameActive);
        Host.Run(1);
        Assert.True(game.GUI_GameFinish.active);
    }

    [Fact]
    public void Decor_turns_and_spins_only_during_play_unless_tagged_Particle_and_buttons_animate()
    {
        var game = Play();
        var star = GameObject.Find("Star");
        Assert.StartsWith("star", star.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(2, star.GetComponent<SpriteRenderer>().sortingOrder);
        var (gear, glow) = (GameObject.Find("Gear").transform, GameObject.Find("Glow").transform);
        var (starAt, gearAt, glowAt) = (star.transform.eulerAngles.z, gear.eulerAngles.z, glow.eulerAngles.z);
        Host.Run(0.2f);
        Assert.NotEqual(starAt, star.transform.eulerAngles.z);
        Assert.NotEqual(gearAt, gear.eulerAngles.z);
        // The glow turns 45 degrees per second whatever the play state: 0.2 s gives 9 degrees.
        Assert.Equal(glowAt + 45 * 0.2f, glow.eulerAngles.z, 2);
        Assert.Equal(1, GameObject.Find("Gear Arrow").transform.eulerAngles.z, 3);
        // With play stopped the gear stops turning while the glow keeps going.
        game.GameActive = false;
        (gearAt, glowAt) = (gear.eulerAngles.z, glow.eulerAngles.z);
        Host.Run(0.2f);
        Assert.Equal(gearAt, gear.eulerAngles.z);
        Assert.NotEqual(glowAt, glow.eulerAngles.z);

        Host.Clear();
        Scenes.Menu();
        Host.Frame();
        GameObject.Find("Play Button").GetComponent<anim_call>().btn_cal_animation("Press");
        Assert.True(Heard("play sound0") && Heard("Play Button plays animation Press"));
    }

    [Fact]
    public void Effects_end_destroyed_or_deactivated_and_the_demo_movers_move()
    {
        Scenes.Menu();
        Host.Frame();
        var (cam, comet) = (Camera.main.transform, GameObject.Find("Comet"));
        var (camAt, cometAt) = (cam.position, comet.transform.position);
        Host.Run(1);
        Assert.NotEqual(cometAt, comet.transform.position);
        Assert.NotEqual(camAt, cam.position);
        // The demo camera moves on a circle of radius 10 in the x-z plane.
        Assert.Equal(10, MathF.Sqrt(cam.position.x * cam.position.x + cam.position.z * cam.position.z), 3);
        CFX_Demo_RotateCamera.rotating = false;
        camAt = cam.position;
        // With rotating off the camera stays put; by 3 s the comet's mover is disabled and its
        // particles are dead, and by 3.5 s the comet is deactivated rather than destroyed.
        Host.Run(2);
        Assert.Equal(camAt, cam.position);
        Assert.False(comet.GetComponent<CFX_Demo_Translate>().enabled);
        Assert.False(comet.GetComponent<ParticleSystem>().IsAlive(true));
        Host.Run(0.5f);
        Assert.True(comet != null && !comet.active);

        Host.Clear();
        Play();
        Touch("Turbo");
        var flame = GameObject.Find("Flame(Clone)").transform;
        var turned = flame.eulerAngles.z;
        Host.Frame();
        // The flame turns 180 degrees per second, so one step adds 180 times the step.
        Assert.Equal(turned + 180 * Host.Step, flame.eulerAngles.z, 2);
        Touch("Bomb");
        var (boom, sparks) = (GameObject.Find("Explosion(Clone)"), GameObject.Find("Sparks").transform);
        var sparksAt = sparks.position;
        Host.Run(0.5f);
        Assert.NotEqual(sparksAt, sparks.position);
        // The explosion's sparks move, and the explosion is destroyed within 1.6 s.
        Host.Run(1.1f);
        Assert.True(boom == null);
    }
}
