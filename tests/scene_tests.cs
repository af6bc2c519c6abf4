/*
 * Checks each scene script's behaviour by building or resetting the scene, adding the script,
 * advancing frames with play.frames and asserting on transforms, components and stored values.
 * Every test starts with scene.build or Engine.reset before it creates its objects. PlayerPrefs,
 * SceneManager.loaded_index, Engine.screen and CultureInfo.CurrentCulture are global, and the
 * tests read them directly.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The scene scripts, each on an object of its own, run by the stand-in's loop.
/// </summary>
public class scene_tests
{
  [Fact]
  public void test_connection_follows_trace_triggers_only()
  {
    scene.build(1);
    play.frames(3, 1, 0, "o");
    // The trace collider is the BoxCollider on the first child of "trailz".
    var trace = GameObject.Find("trailz").transform.Cast<Transform>().First().GetComponent<BoxCollider>();
    var ground = GameObject.Find("ground").GetComponent<BoxCollider>();
    var probe = new GameObject("probe").AddComponent<test_connection>();
    // Entering the ground collider must not connect the probe, and leaving it later must not
    // disconnect it. Only entering and leaving the trace collider changes connected.
    probe.gameObject.SendMessage("OnTriggerEnter", ground);
    Assert.False(probe.connected);
    probe.gameObject.SendMessage("OnTriggerEnter", trace);
    Assert.True(probe.connected);
    probe.gameObject.SendMessage("OnTriggerExit", ground);
    Assert.True(probe.connected);
    probe.gameObject.SendMessage("OnTriggerExit", trace);
    Assert.False(probe.connected);
  }

  [Fact]
  public void tmpCollider_keeps_one_box_per_line_point()
  {
    scene.build(1);
    var holder = new GameObject("holder").AddComponent<tmpCollider>();
    play.frames(8, 1, 0, "o");
    play.frames(6, 0, 1, "o");
    var line = GameObject.Find("trailz").GetComponent<LineRenderer>();
    var boxes = holder.transform.Cast<Transform>().ToList();
    // There is one box child per LineRenderer point. Index 2 checks that the boxes follow the
    // line's point order, and that each box is given the size (1, 0.1, 1).
    Assert.Equal(line.positionCount, boxes.Count);
    Assert.Equal(line.GetPosition(2), boxes[2].position);
    Assert.Equal(new Vector3(1, 0.1f, 1), boxes[2].GetComponent<BoxCollider>().size);
  }

  [Fact]
  public void lazer_ends_on_the_first_box_ahead_else_where_lazer_end_was()
  {
    Engine.reset();
    var lazer = new GameObject("lazer");
    lazer.transform.position = new Vector3(0, 1, 0);
    var line = lazer.AddComponent<LineRenderer>();
    lazer.AddComponent<lazer_script>();
    var end = new GameObject("lazer_end");
    end.transform.position = new Vector3(0, 1, 10);
    end.transform.parent = lazer.transform;
    var wall = GameObject.CreatePrimitive(PrimitiveType.Cube);
    wall.transform.position = new Vector3(0, 1, 5);
    play.frames(1);
    Assert.Equal(new Vector3(0, 1, 0), line.GetPosition(0));
    // The default cube is one unit wide, so the wall centred at z = 5 has its near face at z =
    // 4.5, where the beam stops.
    Assert.Equal(new Vector3(0, 1, 4.5f), line.GetPosition(1));
    wall.transform.position = new Vector3(0, 1, -5);
    end.transform.position = new Vector3(0, 1, 20);
    play.frames(1);
    // The wall is now behind the lazer, so nothing is hit. The end is expected at z = 10, which is
    // where lazer_end was before this frame, not its new z of 20.
    Assert.Equal(new Vector3(0, 1, 10), line.GetPosition(1));
  }

  [Fact]
  public void spawn_drops_a_moving_cube_every_period()
  {
    Engine.reset();
    var spawner = new GameObject("spawner").AddComponent<Spawn>();
    spawner.transform.position = new Vector3(0, 5, 0);
    spawner.period = 0.5f;
    spawner.dir = new Vector3(1, 0, 0);
    play.frames(9);
    // Only the spawned objects named "Cube" among untagged objects count.
    var cubes = GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == "Cube").ToList();
    Assert.Equal(2, cubes.Count);
    Assert.All(cubes, cube => Assert.Equal(1f, cube.GetComponent<Rigidbody>().velocity.x));
    Assert.Equal(8 * Engine.step, cubes[0].transform.position.x, 4);
    // The cube velocity is 1 along x, so the first cube has moved 8 steps and the second 4. That
    // means the second cube spawned four steps after the first.
    Assert.Equal(4 * Engine.step, cubes[1].transform.position.x, 4);
  }

  [Fact]
  public void saved_flags_come_back_when_the_same_level_starts_again()
  {
    Engine.reset();
    var flag = Engine.prefab(new GameObject("flag") { tag = "PF_Flag" });
    UnityEngine.Object.Instantiate(flag, new Vector3(1.23456f, 2, 3), Quaternion.identity);
    UnityEngine.Object.Instantiate(flag, new Vector3(-4, 5.5f, 6), Quaternion.identity);
    var saver = new GameObject("saver").AddComponent<save_positions>();
    saver.id_level = 7;
    play.frames(1);
    saver.save();
    // The key is "poz" followed by id_level. Each position uses Vector3's text form, so 1.23456
    // becomes 1.235, and every entry ends with '@'.
    Assert.Equal("(1.235, 2, 3)@(-4, 5.5, 6)@", PlayerPrefs.GetString("poz7"));

    Engine.reset();
    // Only level 7 has saved positions, so the level 8 loader must add no flags.
    foreach (int level in new[] { 7, 8 })
    {
      var loader = new GameObject("loader").AddComponent<save_positions>();
      loader.id_level = level;
      loader.ref_prefab_flag = flag;
    }
    var culture = CultureInfo.CurrentCulture;
    // The loading frame runs under de-DE, where the decimal separator is a comma. The values 5.5
    // and 1.235 only come back right if the parsing does not follow the current culture.
    CultureInfo.CurrentCulture = new CultureInfo("de-DE");
    play.frames(1);
    // The culture is restored so later tests run under the original setting.
    CultureInfo.CurrentCulture = culture;
    var flags = GameObject.FindGameObjectsWithTag("PF_Flag").Select(f => f.transform.position);
    Assert.Equal(new[] { new Vector3(1.235f, 2, 3), new Vector3(-4, 5.5f, 6) }, flags);
  }

  [Fact]
  public void click_menu_loads_build_index_1()
  {
    Engine.reset();
    new GameObject("menu").AddComponent<click_menu>().startgame();
    Assert.Equal(1, SceneManager.loaded_index);
  }

  [Fact]
  public void grayscale_draws_each_frame_through_its_material()
  {
    Engine.reset();
    var effect = new GameObject("camera").AddComponent<Grayscale>();
    effect.mat = new Material();
    play.frames(1);
    // The frame must be drawn through this exact material instance.
    Assert.Same(effect.mat, Engine.screen.material);
    Assert.NotNull(Engine.screen.source);
  }

  [Fact]
  public void testaeff_writes_blackin_back_into_the_colour_grading()
  {
    Engine.reset();
    var camera = new GameObject("camera");
    var post = camera.AddComponent<PostProcessingBehaviour>();
    camera.AddComponent<testaeff>().blackin = 0.25f;
    play.frames(1);
    Assert.Equal(0.25f, post.profile.colorGrading.settings.tonemapping.neutralBlackIn);
  }

  [Fact]
  public void mesh_test_builds_the_unit_cube()
  {
    Engine.reset();
    var cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
    cube.AddComponent<MeshTest>();
    play.frames(1);
    var mesh = cube.GetComponent<MeshFilter>().mesh;
    // Eight distinct corners with coordinates of 0 or 1 form the unit cube. 36 indices give 12
    // triangles, two per face.
    Assert.Equal(8, mesh.vertices.Distinct().Count());
    Assert.All(mesh.vertices, v => Assert.True(new[] { v.x, v.y, v.z }.All(c => c == 0 || c == 1)));
    Assert.Equal(36, mesh.triangles.Length);
  }

  [Fact]
  public void auto_rotate_turns_about_y_by_speed_rotation_a_frame()
  {
    Engine.reset();
    var spinner = new GameObject("spinner");
    spinner.AddComponent<auto_rotate>().speed_rotation = 90;
    play.frames(2);
    // Two frames at 90 degrees each turn 180 degrees about Y, so forward moves from +z to -z.
    Assert.Equal(0, spinner.transform.forward.x, 4);
    Assert.Equal(-1, spinner.transform.forward.z, 4);
  }
}
