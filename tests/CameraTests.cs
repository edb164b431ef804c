/*
 * Exercises the camera and follower scripts in a built scene. Each test makes objects with Make,
 * sets their fields and advances time with Host.Frame, Frames or Seconds. It then checks
 * positions, angles or recorded GUI labels. V, Near and MainCamera come from FlightControlTests
 * through the static using.
 */
using UnityEngine;
using Xunit;
using static FlightControlTests;

public class CameraTests : World
{
    [Fact]
    public void FlyCamLoopsThroughTheWaypoints()
    {
        var fly = MainCamera(Vector3.zero).gameObject.AddComponent<FlyCam>();
        // WaypointCam.waypoints is read as a static list of three entries, indexed modulo 3 below.
        var path = Make<WaypointCam>("Path");
        path.transform.position = V(0, 0, 50);
        Make("Waypoint", path.gameObject).transform.position = V(50, 0, 50);
        Make("Waypoint", path.gameObject).transform.position = V(50, 0, 0);
        // reached counts waypoints touched in order. reached % 3 wraps over the three entries, so
        // a count above 3 means the camera came back to the first one after a full lap.
        int reached = 0;
        for (int i = 0; i < 2400; i++)
        {
            Host.Frame();
            // Within 10 units counts as reaching. Only the next expected waypoint is checked, so a
            // skipped one stalls the count.
            if (Vector3.Distance(fly.transform.position, WaypointCam.waypoints[reached % 3].position) < 10)
                reached++;
        }
        Assert.True(reached > 3);
    }

    [Fact]
    public void FixBarrierKeepsTheCameraBeforeObstacles()
    {
        var hero = Make<SphereCollider>("Hero");
        var home = Make("CameraHome", hero.gameObject);
        // The camera home is offset (0,10,-40) from the hero, about 41.2 units, since the square
        // root of 100 + 1600 is 41.23. Each reading below is shorter than that while a rock is in
        // the way.
        home.transform.localPosition = V(0, 10, -40);
        var cam = MainCamera(home.transform.position);
        var fix = Make<Fix_barrier>("Fix");
        (fix.target, fix.CameraFirstPositionObject) = (hero.gameObject, home);
        // A 20x20x2 slab at z -30 sits between the hero and home. The camera must settle 19.9 from
        // the origin.
        var rock = Make<BoxCollider>("Rock");
        (rock.size, rock.transform.position) = (V(20, 20, 2), V(0, 7.5f, -30));
        Host.Seconds(2);
        Near(19.9f, cam.transform.position.magnitude, 0.05f);

        // Moving the rock closer pulls the camera in to about 10 units from the origin.
        rock.transform.position = V(0, 2.5f, -10);
        Host.Seconds(2);
        Near(10, cam.transform.position.magnitude);

        // With the rock inactive, the camera returns onto the home point.
        rock.gameObject.SetActive(false);
        Host.Seconds(2);
        Near(0, Vector3.Distance(home.transform.position, cam.transform.position));
    }

    [Fact]
    public void FollowersMoveAndTurnTowardTheirTargets()
    {
        MainCamera(V(0, 0, -10));
        var hero = Make("Hero");
        hero.transform.position = V(10, 0, 0);
        var go = Make<GoWith>("Escort");
        var rabbit = Make<Follow_the_white_rabbit>("Rabbit");
        go.target = rabbit.target = hero;
        // With the camera at (0,0,-10), both Look and Bar end at yaw 180, facing -z toward it.
        Make<LookAt>("Look").camera_ = true;
        Make<HPdir>("Arrow");
        Make<hp_bar_test_script>("Bar");
        Host.Seconds(5);
        // The escort trails the hero at x 10 and ends about 0.065 short after five seconds.
        Near(9.935f, go.transform.position.x);
        // Rabbit and Arrow end at yaw 90 because the hero lies along +x.
        foreach (var (name, yaw) in new[] { ("Rabbit", 90), ("Arrow", 90), ("Look", 180), ("Bar", 180) })
            Near(yaw, GameObject.Find(name).transform.eulerAngles.y);
    }

    [Fact]
    public void InclineLeansToTargetAndAngleToSurface()
    {
        var body = Make<Incline>("Body", Make("Craft"));
        (body.sensitivity, body.target) = (1, Make("Target"));
        // Each tuple is a target position and the expected roll of the body. The roll is read
        // after one frame with sensitivity 1.
        foreach (var (x, z, lean) in new[] { (10f, 10f, 315f), (-10f, 10f, 45f), (10f, -10f, 295f) })
        {
            body.target.transform.position = V(x, 0, z);
            Host.Frame();
            Near(lean, body.transform.localEulerAngles.z);
        }

        var calc = Make<CalculationAngle>("Calc");
        (calc.transform.position, calc.target) = (V(0, 10, 0), Make("Point"));
        calc.target.transform.position = V(0, 10, 20);
        var ground = Make<BoxCollider>("Ground");
        (ground.size, ground.transform.position) = (V(100, 2, 100), V(0, -1, 0));
        Host.Frame();
        // Until the ground carries the Angle tag the angle stays 0, so untagged surfaces are
        // ignored.
        Assert.Equal(0, calc.angle_);
        ground.tag = "Angle";
        Host.Frame();
        // 26.565 degrees is atan(10/20): the calculator is 10 above the ground's top at y 0, and
        // its target point is 20 ahead.
        Near(26.565f, calc.angle_, 0.001f);
    }

    [Fact]
    public void SpinnersMoversAndWaterRun()
    {
        var slime = Make<SlimeIlluse>("Slime");
        (slime.camera_, slime.transform.position) = (MainCamera(Vector3.zero).gameObject, V(10, 0, 10));
        // All three part fields share one child, so the roll checked on part1 belongs to that
        // shared child.
        slime.part1 = slime.part2 = slime.part3 = Make("Part", slime.gameObject);
        (slime.speed1, slime.speed2, slime.speed3) = (90, -45, 90);
        var (s1, s2, q, t2, t5) = (Make<spin>("Spin"), Make<spin2>("Spin2"), Make<Quarterion_test>("Q"), Make<test2>("Glider"), Make<test5>("Sinker"));
        var t1 = Make<Rigidbody>("Drone").gameObject.AddComponent<test1>();
        var water = Make<Renderer>("Water").gameObject.AddComponent<Water_script_test>();
        // All the scripts run together for 600 frames, and each is checked against its own end
        // state with its own tolerance.
        Host.Frames(600);
        Near(120, s1.transform.eulerAngles.y);
        Near(240, s2.transform.eulerAngles.y);
        Near(327.53f, q.transform.eulerAngles.y, 0.1f);
        Assert.Equal(-60100, t5.transform.position.y);
        Near(225, slime.transform.eulerAngles.y);
        Near(270, slime.part1.transform.localEulerAngles.z, 0.1f);
        Near(30, t1.transform.position.z, 0.1f);
        Near(100, t2.transform.position.z, 0.5f);
        Near(0, (water.rend.material.GetTextureOffset("_MainTex") - new Vector2(1, 0.4f)).magnitude, 0.001f);
    }

    [Fact]
    public void LodLabelAndTreadmillAndEmptyScripts()
    {
        MainCamera(Vector3.zero);
        var tree = Make<LODSwitcher>("Tree");
        (tree.transform.position, tree.transform.rotation) = (V(0, 0, 80), Quaternion.Euler(0, 180, 0));
        tree.gameObject.AddComponent<SimpleLODShowInfo>().lodSwitcher = tree;
        // These components are attached only to show they start and update; the closing check on
        // Host.Errors fails if any of them logs an error.
        foreach (var type in new[] { typeof(SimpleLODTredMill), typeof(Rigidbody), typeof(test1), typeof(BaseStats), typeof(CameraController),
            typeof(ShopScript), typeof(TestMainCamera), typeof(TestScript2), typeof(T4MBillBObjSC), typeof(T4MPartSC), typeof(T4MPlantObjSC),
            typeof(CatchTriggerEnter), typeof(NoRotateScript) })
            tree.gameObject.AddComponent(type);
        Host.Frame();
        // The first recorded GUI label names the current LOD level; with the tree 80 away it reads
        // LOD 1.
        Assert.Equal("LOD 1", GUI.labels[0].text);
        Near(590, GUI.labels[0].position.x);
        Near(324.41f, GUI.labels[0].position.y);

        // After 20 more seconds the label reports LOD 0. Ten seconds later the tree is back within
        // 0.1 of (0,0,80).
        Host.Seconds(20);
        Assert.Equal("LOD 0", GUI.labels[0].text);
        Host.Seconds(10);
        Near(0, Vector3.Distance(V(0, 0, 80), tree.transform.position), 0.1f);
        Assert.Empty(Host.Errors);
    }
}
