/*
 * Builds a whole playable scene in the constructor, lets a host advance it with frames and send
 * contacts with hit, and reads it back through status. Engine.Reset has to run first, because
 * every GameObject and behaviour registers itself in the engine's static lists. The scripts then
 * find one another by name, tag and parent. Touches go to whichever form is active at that moment.
 * status reads the player's state number by reflection and gathers positions, forces, the stick
 * vector and the bars into one line.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does the engine's part that a Unity scene would: builds the objects that the scripts look up,
/// attaches the scripts, runs the frames and lets the active player form touch other objects.
/// </summary>
public class scene
{
    public readonly player player;
    public readonly controller controller;
    /// <summary>
    /// The three forms of the player in a fixed order: the full robot, the head and body 2; the
    /// tests index them as 0, 1 and 2.
    /// </summary>
    public readonly GameObject[] forms;//完整, 頭, 身體2
    public readonly GameObject[] parts;

    public scene()
    {
        // Each new scene, for example one per test, would otherwise keep the objects, behaviours
        // and pending Invokes of the previous one.
        Engine.Reset();
        // The MainCamera tag is what Camera.main searches for, and the Camera component is what
        // ScreenToWorldPoint runs on.
        var camera = make("Main Camera", null, 0, 0);
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        controller = camera.AddComponent<controller>();

        // The on-screen controls are children of the camera, so they move with it.
        var canvas = make("Canvas", camera, 0, 0);
        // Positions add up through parents. With the camera at z -10 and an orthographic size of 5
        // on a 720-pixel screen, one world unit is 72 pixels, so these offsets are screen
        // positions relative to the camera.
        var p = make("p", canvas, -6, 4.5f);
        make("backGround_p", p, 0, 0).AddComponent<RectTransform>();
        make("pow", p, 0, 0).AddComponent<RectTransform>();
        p.AddComponent<power>();
        var h = make("h", canvas, -6, 4).AddComponent<health>();
        h.background_gobj = make("backGround_h", h.gameObject, 0, 0);
        h.background_gobj.AddComponent<RectTransform>();
        h.cur_gobj = make("hp", h.gameObject, 0, 0);
        h.cur_gobj.AddComponent<RectTransform>();
        // The handle sits inside background, which sits inside joystick at (-6, -2.5). That is
        // screen pixel (640 - 6 × 72, 360 - 2.5 × 72) = (208, 180).
        make("handle", make("background", make("joystick", canvas, -6, -2.5f), 0, 0), 0, 0).AddComponent<MyjoyStick>();
        make("button1", canvas, 6, -3.5f).AddComponent<button>().thekeyCode = KeyCode.J;
        // button2 at (7.5, -2) lands on pixel (1180, 216); the tests aim touches there.
        make("button2", canvas, 7.5f, -2).AddComponent<button>().thekeyCode = KeyCode.K;

        var full = make("playerFull", null, 0, 0);
        full.AddComponent<SpriteRenderer>();
        full.AddComponent<Animator>();
        var headForm = make("playerHead", null, 0, 0);
        // Only the full robot and the head get a body, a constant force and a collider; body 2
        // gets none, so status shows no force or jump for it.
        foreach (var form in new[] { full, headForm })
        {
            form.AddComponent<Rigidbody2D>();
            form.AddComponent<ConstantForce2D>();
            form.AddComponent<Collider2D>();
        }
        full.AddComponent<fullBody>();
        headForm.AddComponent<head>();
        var body2 = make("player2", null, 0, 0);
        // Body 2 has no sprite of its own, only the children top and legs.
        make("top", body2, 0, 0.5f).AddComponent<SpriteRenderer>();
        make("legs", body2, 0, -0.5f).AddComponent<SpriteRenderer>();
        forms = new[] { full, headForm, body2 };
        foreach (var form in forms)
        {
            form.tag = "Player";
        }

        var bodyPart = make("bodyPart", null, 0, 0);
        // The bool goes to BodyPartGoTo.active and does not deactivate the object. The body starts
        // at (4, 1) with target (-3, 1), and the arm starts at (-1, 1) with target (2, 1).
        parts = new[] { part(bodyPart, "body", 4, 1, true, -3, 1), part(bodyPart, "arm", -1, 1, false, 2, 1) };

        // NameToLayer gives groundLay a layer number the first time it is named, and the scripts'
        // masks use that same number.
        make("ground", null, 0, -1).layer = LayerMask.NameToLayer("groundLay");
        make("box", null, 3, 0).AddComponent<box>();
        make("box2", null, 6, 0).AddComponent<box2>();
        make("box3", null, 9, 0).AddComponent<tempbox3>();
        make("negativeG", null, 12, 0).AddComponent<negitiveG>();
        make("door", null, 15, 0).AddComponent<doorControler>();
        make("sky", null, 0, 40).AddComponent<sky>();

        // Added last, so it reads the joystick after the joystick's own Update in each frame.
        player = canvas.AddComponent<player>();
        // The player script is told which object holds the controller and which Animator belongs
        // to the full robot.
        player.api = camera;
        player.animator = full.GetComponent<Animator>();
        // One frame runs Start on every behaviour, so the first status line already shows frame 1
        // and the started state.
        Engine.RunFrame();
    }

    static GameObject make(string name, GameObject parent, float x, float y)
    {
        var made = new GameObject(name);
        // A null parent leaves the object at the root, where localPosition is its world position.
        made.transform.parent = parent?.transform;
        made.transform.localPosition = new Vector3(x, y, 0);
        return made;
    }

    static GameObject part(GameObject bodyPart, string name, float x, float y, bool active, float targetX, float targetY)
    {
        var made = make(name, bodyPart, x, y);
        made.AddComponent<Rigidbody2D>();
        var goTo = made.AddComponent<BodyPartGoTo>();
        goTo.active = active;
        goTo.target = new Vector2(targetX, targetY);
        return made;
    }

    public void frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.RunFrame();
        }
    }

    /// <summary>
    /// Gives the first form active in the hierarchy, in the order full, head, body 2, or null when
    /// none is active.
    /// </summary>
    public GameObject form => Array.Find(forms, f => f.activeInHierarchy);

    /// <summary>
    /// Reads the player's private playerNum field by reflection. The tests expect 1 for the full
    /// robot, 2 for the head, 3 for body 2 and 20 while the parts fly.
    /// </summary>
    public int state => (int)typeof(player).GetField("playerNum", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(player);

    // The active player form touches the active object of that name, or with touching false ends
    // that contact; false when there is no such object.
    public bool hit(string name, bool touching = true)
    {
        // Only active objects are found, so a hidden box2 gives false.
        var other = GameObject.Find(name);
        if (other == null || form == null)
        {
            return false;
        }
        if (touching)
        {
            // The contact stays until EndContact, so IsTouchingLayers keeps reporting ground for
            // every later frame.
            Engine.Touch(form, other);
        }
        else
        {
            Engine.EndContact(form, other);
        }
        return true;
    }

    public string status()
    {
        var line = $"frame {Time.frameCount} state {state}";
        var shown = form;
        if (shown != null)
        {
            line += $" | {shown.name} {xy(shown.transform.position)}";
            var push = shown.GetComponent<ConstantForce2D>();
            if (push != null)
            {
                line += $" force {xy(push.force)} torque {push.torque:0.00}";
            }
            var body = shown.GetComponent<Rigidbody2D>();
            if (body != null)
            {
                // totalForce is never cleared, so this is the sum of every jump impulse so far and
                // not only the last one.
                line += $" jump {body.totalForce.y:0}";
            }
            // Body 2 carries its sprite on the child named top.
            var sprite = shown.GetComponent<SpriteRenderer>() ?? shown.transform.Find("top")?.GetComponent<SpriteRenderer>();
            if (sprite != null)
            {
                line += $" flipX {sprite.flipX}";
            }
        }
        foreach (var bodyPart in parts)
        {
            if (bodyPart.activeInHierarchy)
            {
                line += $" | {bodyPart.name} {xy(bodyPart.transform.position)}";
            }
        }
        // The controller's stick vector: x and y give the direction and z the strength.
        var stick = controller.GetUserInput();
        line += $" | camera {xy(controller.transform.position)} | stick ({stick.x:0.00}, {stick.y:0.00}, {stick.z:0.00})";
        return line + $" | power {controller.GetPower():0.00} health {controller.GetHealth():0.00}";
    }

    static string xy(Vector2 v) => $"({v.x:0.00}, {v.y:0.00})";
}
