/*
 * Tests the hero's flight controls and aiming. The cases cover button-driven speed in smooth and
 * stepped modes with a stop on contact, tilt steering, tilt-driven cursors, an aim held ahead of
 * the hero, and gyro-driven cameras. It also defines V, Near, Labelled and MainCamera, which
 * CameraTests reuses. Tests set static inputs (Input.acceleration, gyro attitude, cross-platform
 * axes), then step frames and compare rotations, velocities and label texts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnitySampleAssets.CrossPlatformInput;
using Xunit;

public class FlightControlTests : World
{
    // A label for each Text field, as set in the inspector.
    internal static T Labelled<T>(T script) where T : Component
    {
        // Reflection walks T's public fields and fills each Text field with a new Text object
        // named after the field, so scripts have labels to write to.
        foreach (var f in typeof(T).GetFields())
            if (f.FieldType == typeof(Text))
                f.SetValue(script, Make<Text>(f.Name));
        return script;
    }

    internal static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);

    /// <summary>
    /// Passes when a lies within d of e, inclusive; d defaults to 0.01.
    /// </summary>
    internal static void Near(float e, float a, float d = 0.01f) => Assert.InRange(a, e - d, e + d);

    /// <summary>
    /// Compares whole rotations by quaternion angle, within 0.01 degree, so equal rotations written
    /// as different Euler triples still match.
    /// </summary>
    static void Turned(Vector3 euler, Component c) => Near(0, Quaternion.Angle(Quaternion.Euler(euler), c.transform.rotation));

    internal static Camera MainCamera(Vector3 position)
    {
        var cam = Make<Camera>("Main Camera");
        (cam.tag, cam.transform.position) = ("MainCamera", position);
        return cam;
    }

    [Fact]
    public void FlightButtonsInBothSpeedModesAndContactStop()
    {
        var body = Make<Rigidbody>("Hero");
        body.gameObject.AddComponent<BoxCollider>();
        var move = body.gameObject.AddComponent<front_back_move>();
        // The cargo follows the hero using force updates only; Child_1 below is the wing whose
        // velocity is checked.
        var cargo = Make<GoWith>("Cargo");
        (cargo.target, cargo.flag_use_only_force_update) = (body.gameObject, true);
        (move.flag_take_some_obj_with_this, move.obj_to_take, move.Child_1) = (true, cargo.gameObject, Make<Rigidbody>("Wing").gameObject);
        var label = Make<change_speed_text>("SpeedText");
        (label.go_with_targeted_script, label.discret_txt, label.continual_txt) = (body.gameObject, Make("Discrete"), Make("Continual"));

        // In smooth mode, one second after click_up the hero has moved 1 unit along z.
        move.flag_lerp = true;
        move.click_up();
        Host.Seconds(1);
        Near(1, body.transform.position.z);

        move.flag_lerp = false;
        Host.Seconds(1);
        // Without smoothing the wing moves at (0,0,20), the cargo matches the hero's position, and
        // only the continual label shows.
        Assert.Equal(V(0, 0, 20), move.Child_1.rigidbody.velocity);
        Assert.Equal(body.transform.position, cargo.transform.position);
        Assert.True(label.continual_txt.activeSelf && !label.discret_txt.activeSelf);

        // Releasing forward and pressing back gives -20 within one frame.
        move.click_down();
        move.click_back_up();
        Host.Frame();
        Assert.Equal(-20, body.velocity.z, 3);
        move.click_back_down();
        // The switch to stepped speed makes velocity 5 five frames after click_up, with the
        // discrete label shown. It reaches 20 after 30 more frames.
        move.change_speed_update_principle();
        Host.Frame();
        move.click_up();
        Host.Frames(5);
        Assert.Equal(5, body.velocity.z, 3);
        Assert.True(label.discret_txt.activeSelf && !label.continual_txt.activeSelf);
        Host.Frames(30);
        Assert.Equal(20, body.velocity.z, 3);

        // A rock 60 ahead leaves the speed at 20 until flag_stop_on_collision is set. It then
        // drops to between 0 and 2, and switching principle again restores 20.
        var rock = Make<BoxCollider>("Rock");
        (rock.size, rock.transform.position) = (V(9, 9, 100), body.transform.position + V(0, 0, 60));
        Host.Seconds(1);
        Assert.Equal(20, body.velocity.z, 3);
        move.flag_stop_on_collision = true;
        Host.Frame();
        Assert.InRange(body.velocity.z, 0, 2);
        move.change_speed_update_principle();
        Host.Frame();
        Assert.Equal(20, body.velocity.z, 3);
    }

    [Fact]
    public void TiltSteersWithinPitchLimitAndEasesRoll()
    {
        // Tilt and axis values are static and persist, which is why the axes are zeroed again at
        // the end.
        Input.acceleration = V(0, -0.7f, -0.7f);
        var hero = Make("Hero");
        hero.transform.position = V(0, 12.5f, 0);
        var craft = Labelled(Make<SphereMove>("Body", hero));
        var gun = Make<WeaponSmouth>("Gun", craft.gameObject);
        (gun.transform.localPosition, gun.smooth, gun.amount, gun.MaxAmount) = (V(0, 1, 2), 5, 2, 1);
        var tilt = Labelled(Make<test3>("Tilt"));
        tilt.debug_ = true;
        var height = Labelled(Make<test4>("Height"));
        CrossPlatformInputManager.SetAxis("Horizontal1", 1);
        CrossPlatformInputManager.SetAxis("Vertical1", -0.2f);
        Host.Frame();
        // The four label values are read after the first frame from the Text fields that Labelled
        // created.
        Assert.Equal("45 -0.7 12.5 False", $"{tilt.txt_j.text} {tilt.txt_q.text} {height.txt_w.text} {height.txt_w.gameObject.activeSelf}");

        Input.acceleration = V(0.5f, -0.7f, -1);
        // The first tilt ends at pitch 40, yaw 90, roll -15 after 60 frames. The second gives -40,
        // -45 and 15 after 90 frames.
        Host.Frames(60);
        Turned(V(40, 90, -15), craft);
        Input.acceleration = V(-0.5f, -0.7f, -0.4f);
        Host.Frames(90);
        Turned(V(-40, -45, 15), craft);

        // The gun has eased from (0,1,2) to (-1,1.4,2).
        Near(0, Vector3.Distance(V(-1, 1.4f, 2), gun.transform.localPosition), 0.001f);
        CrossPlatformInputManager.SetAxis("Horizontal1", 0);
        CrossPlatformInputManager.SetAxis("Vertical1", 0);
    }

    /// <summary>
    /// Builds a fresh world and lets the cursor read its start tilt for three frames, then applies
    /// the new tilt for the given frames. dynamic lets CursorMove and CursorMove_2 share this code
    /// and their field names.
    /// </summary>
    static dynamic Cursor(bool second, Vector3 start, Vector3 tilt, int frames)
    {
        Host.NewWorld();
        Input.acceleration = start;
        dynamic cursor = second ? Labelled(Make<CursorMove_2>("Cursor")) : Labelled(Make<CursorMove>("Cursor"));
        Host.Frames(3);
        Input.acceleration = tilt;
        Host.Frames(frames);
        return cursor;
    }

    static Vector3 Angles(dynamic cursor) => ((Component)cursor).transform.localEulerAngles;

    [Fact]
    public void CursorAimsByTiltQuarterWithinPitchLimits()
    {
        Vector3 q1 = V(0, -0.7f, -0.7f), q2 = V(0, -0.7f, 0.7f);
        foreach (bool second in new[] { false, true })
        {
            var same = Cursor(second, q1, V(0.1f, -0.6f, -0.8f), 1);
            // A small tilt within the same quarter turns each version slightly, by different
            // amounts, and the labels report the quarter and the start values.
            Turned(second ? V(0.125f, 0.1667f, 0) : V(0.15f, 0.2f, 0), same);
            Assert.Equal("ЧЕТВЕРТЬ ТАЖЕ", same.txt_x.text);
            Assert.Equal("стартовая: 1\nтекущая: 1", same.txt_y.text);
            // Debug_pause1 freezes yaw, so five more frames leave it unchanged.
            same.Debug_pause1();
            Host.Frames(5);
            Near(second ? 0.1667f : 0.2f, Angles(same).y, 0.001f);
            Assert.Equal("-1 + (-1 * |0.39999998|) - (-0.7) = -0.7\nstart_y = -0.7", same.txt_z.text);
            // After 300 frames, strong tilt either way stops at pitch 65 or 325.
            Assert.Equal(65, Angles(Cursor(second, q1, V(0, -0.2f, -0.8f), 300)).x, 3);
            Assert.Equal(325, Angles(Cursor(second, q1, V(0, -0.95f, -0.3f), 300)).x, 3);
        }

        // Each case gives the start and new tilt, the pitch expected after one frame, and a word
        // expected in the quarter label.
        foreach (var (start, tilt, x, text) in new[] { (q1, q2, 359.1f, "ТОТ ЖЕ"), (q1, V(0, 0.7f, 0.7f), 357.9f, "ПРОТИВ"), (q2, V(0, -0.6f, 0.8f), 359.85f, "ТАЖЕ") })
        {
            var cursor = Cursor(false, start, tilt, 1);
            Near(x, Angles(cursor).x, 0.001f);
            Assert.Contains(text, cursor.txt_x.text);
        }
    }

    [Fact]
    public void AimIsHeldAtRangeAheadOfItsTarget()
    {
        var cam = MainCamera(V(0, 0, -20));
        var hero = Make("Hero");
        hero.transform.rotation = Quaternion.Euler(10, 30, 0);
        // The aim starts 100 along x, with range 100 and speed 8.
        var aim = Make<Keep_distance>("AIM");
        (aim.target, aim.range, aim.speed, aim.transform.position) = (hero, 100, 8, V(100, 0, 0));
        var front = Make<AIM_front_of_the_camera>("AIM_front");
        (front.AIM_true, front.AIM_fake) = (aim.gameObject, Make("AIM_fake"));
        var turret = Make<Cursor_Move_J>("Turret");
        (turret.Cursor_, turret.sensitivity) = (hero, 3);

        Host.Seconds(6);
        // After six seconds the aim is 100 from the hero, and between 0.1 and 1 from the point 100
        // along the hero's forward. The fake aim sits midway between camera and aim, and the
        // turret copies the hero's rotation.
        Near(100, aim.transform.position.magnitude);
        Assert.InRange(Vector3.Distance(hero.transform.forward * 100, aim.transform.position), 0.1f, 1);
        Assert.Equal((cam.transform.position + aim.transform.position) / 2, front.AIM_fake.transform.position);
        Turned(V(10, 30, 0), turret);
    }

    [Fact]
    public void GyroAttitudeTurnsTheCameras()
    {
        var cam = Make<Script_test_cam>("Cam");
        var cam2 = Make<script_test_cam2>("Cam2");
        var gyro = Make<Test_gyro_control>("Gyro");
        (gyro.test_object1, gyro.test_object2, gyro.test_object3) = (Make("One"), Make("Two"), Make("Three"));
        // One frame at roll 10, then ten seconds at roll 30, let each object settle.
        Input.gyro.attitude = Quaternion.Euler(0, 0, 10);
        Host.Frame();
        Input.gyro.attitude = Quaternion.Euler(0, 0, 30);
        Host.Seconds(10);
        foreach (var (c, e) in new[] { (cam.transform, V(0, 0, 20)), (cam2.transform, V(0, 340, 0)), (gyro.test_object1.transform, V(0, 0, 40)),
            (gyro.test_object2.transform, V(0, 0, 320)), (gyro.test_object3.transform, V(0, 0, 20)) })
            Turned(e, c);

        // Adding a 20 degree pitch to the attitude pitches the first camera to 340 in one frame.
        Input.gyro.attitude = Quaternion.Euler(0, 0, 10) * Quaternion.Euler(20, 0, 0);
        Host.Frame();
        Turned(V(340, 0, 0), cam);
    }
}
