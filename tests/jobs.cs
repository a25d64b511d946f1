/*
 * Each test drives the scene with held keys, touches and contacts, advances whole frames of 1/60
 * s, and checks forces, impulses, positions, state numbers and the controller's bars. Contacts
 * made with hit are never ended here, so a form that touched the ground keeps counting as
 * grounded. Expected values are written as the products they come from.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each job of ../shared/JOBS.md, driving the example's scene frame by frame as the
/// example does, then the state machine's and the bars' rules.
/// </summary>
public class jobs
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test starts from a freshly reset scene
    /// at frame 1 in state 1.
    /// </summary>
    readonly scene game = new scene();
    readonly float dt = Time.deltaTime;

    GameObject full => game.forms[0];
    GameObject head => game.forms[1];
    GameObject body2 => game.forms[2];
    Vector2 force(GameObject form) => form.GetComponent<ConstantForce2D>().force;
    /// <summary>
    /// This is the cumulative y force, so each jump adds to it; 400 means one full-robot jump.
    /// </summary>
    float impulse(GameObject form) => form.GetComponent<Rigidbody2D>().totalForce.y;

    void press(int frames, params KeyCode[] keys)
    {
        // Releasing first clears any touch or mouse press a test set; releasing after keeps the
        // frames that follow free of input.
        Input.Release();
        Input.keys.UnionWith(keys);
        game.frames(frames);
        Input.Release();
    }

    // tempbox3 in state 1 hands the controls to the head; box2 then turns it into body 2.
    void toHead()
    {
        // The full robot is still the active form, so it is the one that touches box3.
        game.hit("box3");
        Assert.Equal(2, game.state);
    }

    [Fact]
    public void job01_full_robot_steers_with_full_force_on_the_ground_and_a_tenth_in_the_air()
    {
        // No ground contact yet, so the push is a tenth: 25 × 10 × (1/60) × 0.1 ≈ 0.0417.
        press(1, KeyCode.D);
        Assert.Equal(25 * 10 * dt * 0.1f, force(full).x, 4);
        game.hit("ground");
        press(1, KeyCode.D, KeyCode.W);
        Assert.Equal(25 * 10 * dt, force(full).x, 4);
        // Holding W adds 0.3 of that full push upward.
        Assert.Equal(25 * 10 * dt * 0.3f, force(full).y, 4);
        Assert.True(full.GetComponent<SpriteRenderer>().flipX);
        Assert.Equal(10, full.GetComponent<Animator>().GetFloat("speed"));
        press(1, KeyCode.A);
        Assert.False(full.GetComponent<SpriteRenderer>().flipX);
        press(1);
        Assert.Equal(Vector2.zero, force(full));
    }

    [Fact]
    public void job02_joystick_follows_a_press_in_the_lower_left_and_leaves_the_rest_to_the_keys()
    {
        // The stick's centre is at screen pixel (208, 180); 72 pixels make one world unit.
        var handle = GameObject.Find("handle").transform;
        // A touch 36 pixels right of and above the stick's centre is 0.5 units each way. Its
        // direction (1, 1) normalises to √0.5 on both axes and turns the background to -45
        // degrees, since -atan2(1, 1) in degrees is -45.
        Input.touches.Add(new Vector2(208 + 36, 180 + 36));
        game.frames(1);
        var input = game.controller.GetUserInput();
        Assert.Equal(Math.Sqrt(0.5), input.x, 4);
        Assert.Equal(Math.Sqrt(0.5), input.y, 4);
        Assert.Equal(Math.Pow(Math.Sqrt(0.5) * 4, 1.5), input.z, 4);
        Assert.Equal(0.5, handle.localPosition.x, 4);
        Assert.Equal(-45, handle.parent.localEulerAngles.z, 3);
        Input.Release();
        Input.mouseButton = true;
        // A mouse press 200 pixels left of the centre, about 2.78 units, still drives the stick;
        // the handle stays at most one unit out.
        Input.mousePosition = new Vector3(8, 180, 0);
        game.frames(1);
        Assert.Equal(new Vector3(-1, 0, Mathf.Pow(1.16f * 4, 1.5f)), game.controller.GetUserInput());
        // At (1000, 600) the press is far from the stick, so the held D key decides the vector.
        Input.mousePosition = new Vector3(1000, 600, 0);
        Input.keys.Add(KeyCode.D);
        game.frames(1);
        Assert.Equal(new Vector3(1, 0, 10), game.controller.GetUserInput());
        Assert.Equal(1, handle.localPosition.x, 4);
    }

    [Fact]
    public void job03_a_button_counts_a_press_within_one_unit_and_fires_again_only_after_a_second()
    {
        // button2 stands at screen pixel (1180, 216).
        game.hit("ground");
        // 80 pixels is about 1.11 units from button2: too far to count. 60 pixels, about 0.83
        // units, is inside the one-unit radius.
        Input.touches.Add(new Vector2(1180 + 80, 216));
        game.frames(1);
        Assert.Equal(0, impulse(full));
        Input.touches[0] = new Vector2(1180 + 60, 216);
        // The press fires once at the start of these frames. The second jump comes 60 frames after
        // it, inside the next four frames.
        game.frames(58);
        Assert.Equal(400, impulse(full));
        game.frames(4);
        Assert.Equal(800, impulse(full));
    }

    [Fact]
    public void job04_jump_works_only_on_the_ground()
    {
        // This K press is in the air and gives no impulse. The 60 frames that follow let the
        // jump's one-second wait pass before the next press.
        press(1, KeyCode.K);
        Assert.Equal(0, impulse(full));
        game.frames(60);
        game.hit("ground");
        press(1, KeyCode.K);
        Assert.Equal(400, impulse(full));
        game.frames(60);
        toHead();
        game.hit("ground");
        press(1, KeyCode.K);
        // The head jumps with 100 where the full robot jumps with 400.
        Assert.Equal(100, impulse(head));
    }

    [Fact]
    public void job05_the_crate_bursts_the_full_robot_and_the_camera_follows_the_body()
    {
        // From the full robot at (1, 0), the head appears at (-1, -1), two units left and one
        // down.
        full.transform.position = new Vector3(1, 0, 0);
        game.hit("box");
        Assert.Equal(20, game.state);
        Assert.False(full.activeInHierarchy);
        Assert.Equal(new Vector3(-1, -1, 0), head.transform.position);
        Assert.True(game.parts[0].activeInHierarchy && game.parts[1].activeInHierarchy);
        game.frames(60);
        Assert.True(game.controller.transform.position.x < -0.5f);
        // A second crate hit reaches the head, which is the active form now; it leaves the state
        // and the head's position unchanged.
        game.hit("box");
        Assert.Equal(20, game.state);
        Assert.Equal(new Vector3(-1, -1, 0), head.transform.position);
    }

    [Fact]
    public void job06_parts_fly_to_their_target_and_the_head_takes_over_three_seconds_later()
    {
        game.hit("box");
        var body = game.parts[0];
        // The body starts at (4, 1), right of the origin, and its target is at (-3, 1).
        game.frames(150);
        // 150 frames is 2.5 s, by which time the body has reached its target, stopped and gone to
        // sleep.
        Assert.Equal(new Vector3(-3, 1, 0), body.transform.position);
        Assert.Equal(Vector2.zero, body.GetComponent<Rigidbody2D>().velocity);
        Assert.True(body.GetComponent<Rigidbody2D>().IsSleeping());
        Assert.True(game.parts[1].activeInHierarchy);
        game.frames(100);
        // The arm is deactivated somewhere between frames 150 and 250, and the head takes over
        // (state 2) by frame 350.
        Assert.False(game.parts[1].activeInHierarchy);
        Assert.Equal(20, game.state);
        game.frames(100);
        Assert.Equal(2, game.state);
    }

    [Fact]
    public void job07_head_rolls_with_torque_and_a_tenth_of_the_force_in_the_air()
    {
        toHead();
        press(1, KeyCode.D);
        // The head pushes with 50, so in the air that is 50 × 10 × (1/60) × 0.1 ≈ 0.0833, with a
        // torque of one dt.
        Assert.Equal(50 * 10 * dt * 0.1f, force(head).x, 4);
        Assert.Equal(dt, head.GetComponent<ConstantForce2D>().torque, 5);
        game.hit("ground");
        press(1, KeyCode.D);
        Assert.Equal(50 * 10 * dt, force(head).x, 4);
    }

    [Fact]
    public void job08_negative_g_raises_the_heads_strength_for_five_seconds()
    {
        toHead();
        game.hit("ground");
        game.hit("negativeG");
        press(1, KeyCode.D);
        // While negativeG acts, the strength is 35 and not 10.
        Assert.Equal(50 * 35 * dt, force(head).x, 4);
        // 299 frames plus the pressed one make 300, five seconds, after which the strength is back
        // to 10.
        game.frames(299);
        press(1, KeyCode.D);
        Assert.Equal(50 * 10 * dt, force(head).x, 4);
    }

    [Fact]
    public void job09_door_takes_only_the_head_to_map_2()
    {
        game.hit("door");
        // The door ignores the full robot, which stays at the origin.
        Assert.Equal(Vector3.zero, full.transform.position);
        toHead();
        game.hit("door");
        Assert.Equal(new Vector3(0, -2, 0), head.transform.position);
    }

    [Fact]
    public void job10_sky_sends_the_head_back()
    {
        toHead();
        game.hit("sky");
        Assert.Equal(new Vector3(0, 35, 0), head.transform.position);
    }

    [Fact]
    public void job11_box2_turns_the_head_into_body_2_and_comes_back_after_five_seconds()
    {
        toHead();
        head.transform.position = new Vector3(5, 3, 0);
        // A non-zero head position shows body 2 takes over exactly where the head was.
        game.hit("box2");
        Assert.Equal(3, game.state);
        Assert.Same(body2, game.form);
        Assert.Equal(new Vector3(5, 3, 0), body2.transform.position);
        // box2 stays hidden for 299 frames and is active again on the 300th.
        game.frames(299);
        Assert.Null(GameObject.Find("box2"));
        game.frames(1);
        Assert.NotNull(GameObject.Find("box2"));
    }

    [Fact]
    public void job12_body_2_moves_with_the_stick_and_button1_rebuilds_the_full_robot()
    {
        toHead();
        game.hit("box2");
        var start = body2.transform.position;
        press(60, KeyCode.D);
        // 60 frames of D move body 2 by 10 units: 10 units a second.
        Assert.Equal(start.x + 10, body2.transform.position.x, 3);
        foreach (Transform son in body2.transform)
        {
            Assert.False(son.GetComponent<SpriteRenderer>().flipX);
        }
        press(1, KeyCode.A);
        Assert.True(body2.transform.Find("legs").GetComponent<SpriteRenderer>().flipX);
        // The J key is button1's key; it brings back the full robot where body 2 stands.
        press(1, KeyCode.J);
        Assert.Equal(1, game.state);
        Assert.Same(full, game.form);
        Assert.Equal(body2.transform.position, full.transform.position);
    }

    [Fact]
    public void job13_crate_3_sends_the_head_on_alone_or_rebuilds_body_2()
    {
        full.transform.position = new Vector3(1, 2, 0);
        toHead();
        // The head again appears two units left of and one below the full robot: (1, 2) becomes
        // (-1, 1).
        Assert.Equal(new Vector3(-1, 1, 0), head.transform.position);
        game.hit("box2");
        // box3 in state 3 rebuilds the full robot at body 2's position, without the offset.
        game.hit("box3");
        Assert.Equal(1, game.state);
        Assert.Same(full, game.form);
        Assert.Equal(new Vector3(-1, 1, 0), full.transform.position);
    }

    [Fact]
    public void job14_box2_in_state_1_fails_the_level_and_resets_the_camera()
    {
        var camera = game.controller.transform;
        game.frames(60);
        // Over a second the camera climbs toward its aim above the form.
        Assert.True(camera.position.y > 0.5f);
        game.hit("box2");
        // The camera is put back at its starting position at once, and the state stays 1.
        Assert.Equal(new Vector3(0, 0, -10), camera.position);
        Assert.Equal(1, game.state);
        game.frames(1);
        Assert.True(camera.position.y > 0);
    }

    [Fact]
    public void job15_power_eases_in_refills_to_its_maximum_and_sizes_its_bars()
    {
        var before = game.controller.GetPower();
        // A change of -50 is accepted but applied gradually: after one frame power has fallen by
        // only 1 to 2.
        Assert.True(game.controller.SetPower(-50));
        game.frames(1);
        Assert.InRange(game.controller.GetPower(), before - 2, before - 1);
        game.frames(59);
        Assert.InRange(game.controller.GetPower(), 60, 80);
        game.frames(600);
        Assert.Equal(100, game.controller.GetPower());
        // The value bar is as wide as the value, and the background bar is two wider and three
        // taller.
        Assert.Equal(new Vector2(100, 19), GameObject.Find("pow").GetComponent<RectTransform>().sizeDelta);
        Assert.Equal(new Vector2(102, 22), GameObject.Find("backGround_p").GetComponent<RectTransform>().sizeDelta);
    }

    [Fact]
    public void job16_the_controller_refuses_a_change_that_empties_a_bar_and_a_higher_maximum_lifts_the_value()
    {
        // Taking the whole 100 would empty the bar, so the change is refused and nothing is
        // applied.
        Assert.False(game.controller.SetHealth(-100));
        Assert.False(game.controller.SetPower(-101));
        // A lower maximum with nothing pending clamps the value and redraws the bars at once.
        Assert.True(game.controller.SetHealth(0, -20));
        // With the maximum at 80, the background bar becomes 82 wide.
        game.frames(1);
        Assert.Equal(80, game.controller.GetHealth());
        Assert.Equal(new Vector2(82, 22), GameObject.Find("backGround_h").GetComponent<RectTransform>().sizeDelta);
        // Each accepted change adds 0.001, so 80 - 79.99 leaves 0.011: still alive.
        Assert.True(game.controller.SetHealth(-79.99f));
        game.frames(600);
        Assert.True(game.controller.GetState());
        // Raising each maximum by 20 lifts the value by the same 20 once the change has eased in:
        // health goes from about 0.013 to 20.013, and power from 100 to 120.
        Assert.True(game.controller.SetHealth_max(20));
        Assert.True(game.controller.SetPower_max(20));
        game.frames(600);
        Assert.Equal(100, game.controller.GetHealth_max());
        Assert.Equal(20.013, game.controller.GetHealth(), 2);
        Assert.Equal(120, game.controller.GetPower(), 2);
    }

    [Fact]
    public void job17_camera_follows_past_the_dead_zone_and_aims_above_the_form()
    {
        var camera = game.controller.transform;
        full.transform.position = new Vector3(1, 0, 0);
        var y = camera.position.y;
        game.frames(1);
        // A one-unit lead lies inside the dead zone, so x does not move, while y steps by the
        // square of its distance to the aim 1.5 above, times dt.
        Assert.Equal(0, camera.position.x);
        Assert.Equal(y + (1.5f - y) * (1.5f - y) * dt, camera.position.y, 4);
        full.transform.position = new Vector3(3, 0, 0);
        game.frames(1);
        // A three-unit lead moves x by 3² × (1/60) = 0.15 in one frame.
        Assert.Equal(9 * dt, camera.position.x, 4);
    }

    [Fact]
    public void job18_an_unexpected_event_in_state_1_is_logged_and_events_for_another_state_change_nothing()
    {
        // Debug.Log writes to the console here, so redirecting Console.Out captures the error
        // message.
        var output = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        game.player.SetStateNum(2, 2);
        Console.SetOut(output);
        Assert.Contains("error on change state", log.ToString());
        game.frames(1);
        Assert.Equal(1, game.state);
        toHead();
        game.hit("box");
        // In state 2 the same event is accepted, and the head stays the active form in state 2.
        game.player.SetStateNum(2, 2);
        Assert.Equal(2, game.state);
        Assert.Same(head, game.form);
        game.hit("box2");
        // In state 3 neither the crate nor the door changes the state or the form.
        game.hit("box");
        game.hit("door");
        Assert.Equal(3, game.state);
        Assert.Same(body2, game.form);
    }
}
