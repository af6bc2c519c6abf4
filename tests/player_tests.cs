/*
 * Checks the ball frame by frame in the scene that scene.build makes. Each test builds the scene
 * afresh, since Engine.reset clears the one scene the process shares. It then drives keys and axes
 * through play.frames and reads velocities, positions and spawned objects. A frame moves Time.time
 * by Engine.step (0.125 s) and runs Update before physics, and gravity takes 9.81 × 0.125 ≈ 1.226
 * off velocity.y in it. The asserted speeds are divided by 1.11 once per frame.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The ball in the start's scene: spark_controller reads the keys, phys_move acts.
/// </summary>
public class player_tests
{
  /// <summary>
  /// The highest speed accepted without turbo is a speed of 2 plus one frame's push of 0.5, damped
  /// once: (2 + 0.5) / 1.11 ≈ 2.25.
  /// </summary>
  const float normal_cap = (2 + 0.5f) / 1.11f;

  [Fact]
  public void roll_pushes_up_to_the_cap_damps_and_turns_perso()
  {
    var ball = scene.build(0);
    var body = ball.GetComponent<Rigidbody>();
    var perso = ball.transform.Find("perso");
    play.frames(1, 0, 1);
    // One frame of v = 1 is a push of 0.5 along z, then one damping: 0.5 / 1.11 ≈ 0.450. The ball
    // rests on the ground, so y stays 0.
    Assert.Equal(0.5f / 1.11f, body.velocity.z, 5);
    Assert.Equal(Quaternion.Euler(0, 0, 0), perso.localRotation);
    play.frames(30, 0, 1);
    Assert.InRange(body.velocity.magnitude, 1.5f, normal_cap);
    // Quaternion has no Equals of its own here, so this compares all four fields exactly.
    Assert.Equal(Quaternion.Euler(0, -90, 0), perso.localRotation);
    float speed = body.velocity.z;
    play.frames(1);
    Assert.Equal(speed / 1.11f, body.velocity.z, 5);
    // The ball runs along z only, so its speed is velocity.z, and velo holds the value from before
    // this frame's damping.
    Assert.Equal(speed, ball.GetComponent<Animator>().GetFloat("velo"), 5);
  }

  [Fact]
  public void jump_rises_once_lands_on_the_ground_and_jumps_again()
  {
    var ball = scene.build(0);
    var body = ball.GetComponent<Rigidbody>();
    var mover = ball.GetComponent<phys_move>();
    play.frames(1, 0, 0, "space");
    Assert.True(mover.is_airtime);
    // The jump gives 10 upward, and physics, which runs after Update in the same frame, takes
    // 1.226 off it: 8.774.
    Assert.Equal(10 - 9.81f * Engine.step, body.velocity.y, 4);
    Assert.Contains("jump_trigger", ball.GetComponent<Animator>().triggers);
    play.frames(5);
    float rising = body.velocity.y;
    play.frames(1, 0, 0, "space");
    // Space was up the frame before, so this is a fresh press, yet in the air it adds nothing and
    // only gravity acts.
    Assert.Equal(rising - 9.81f * Engine.step, body.velocity.y, 4);
    play.frames(20);
    // The ground's top face is at y = 0 and the ball's box is 1 high, so resting puts its centre
    // at 0.5.
    Assert.Equal(0.5f, ball.transform.position.y);
    Assert.False(mover.is_airtime);
    play.frames(1, 0, 0, "space");
    Assert.True(mover.is_airtime);
  }

  [Fact]
  public void landing_off_the_ground_layer_keeps_the_ball_airborne()
  {
    var ball = scene.build(0);
    // This moves the ground to layer 0, and the test expects the landing then to leave is_airtime
    // set.
    GameObject.Find("ground").layer = 0;
    play.frames(1, 0, 0, "space");
    play.frames(25);
    Assert.Equal(0.5f, ball.transform.position.y);
    Assert.True(ball.GetComponent<phys_move>().is_airtime);
  }

  [Fact]
  public void dash_needs_own_dash_then_flies_level_and_keeps_a_third()
  {
    var ball = scene.build(0);
    var body = ball.GetComponent<Rigidbody>();
    var controller = ball.GetComponent<spark_controller>();
    controller.own_dash = false;
    play.frames(1, 1, 0, "j");
    Assert.True(body.useGravity);
    controller.own_dash = true;
    // A frame without j makes the next j a key down again, because GetKeyDown needs the key up on
    // the frame before.
    play.frames(1, 1, 0);
    float before = body.velocity.x;
    play.frames(1, 1, 0, "j");
    Assert.False(body.useGravity);
    // The dash adds 10 to x before the frame's damping.
    Assert.Equal((before + 10) / 1.11f, body.velocity.x, 4);
    play.frames(7);
    Assert.False(body.useGravity);
    float speed = body.velocity.x;
    // Gravity stays off for eight frames, the press and seven more. On the ninth it returns and
    // the damped speed drops to a third.
    play.frames(1);
    Assert.True(body.useGravity);
    Assert.Equal(speed / 1.11f / 3, body.velocity.x, 4);
  }

  [Fact]
  public void turbo_held_raises_the_cap_and_release_restores_it()
  {
    var ball = scene.build(2);
    var mover = ball.GetComponent<phys_move>();
    play.frames(30, 1, 0, "o");
    Assert.Equal(2f, mover.turbo_value);
    // The upper bound is (4 + 1) / 1.11 ≈ 4.50, which is normal_cap with both the speed and the
    // push doubled.
    Assert.InRange(ball.GetComponent<Rigidbody>().velocity.magnitude, normal_cap, (4 + 1f) / 1.11f);
    play.frames(1, 1, 0);
    Assert.Equal(1f, mover.turbo_value);
  }

  [Fact]
  public void bomb_breaks_the_walls_in_range_once_and_the_pieces_go()
  {
    var ball = scene.build(0);
    ball.GetComponent<spark_controller>().own_dual = false;
    var wall = GameObject.Find("wall");
    // The copy and its pieces move by the same offset, 20 − 3 = 17 along x, which keeps them out
    // of the blast.
    var far_wall = UnityEngine.Object.Instantiate(wall, new Vector3(20, 0, 0), Quaternion.identity);
    play.frames(1, 0, 0, "o");
    Assert.Equal(ball.transform.position, GameObject.Find("prefab_bombe(Clone)").transform.position);
    play.frames(1);
    // A second press while the bomb is out must give no second trigger.
    play.frames(1, 0, 0, "o");
    Assert.Single(ball.GetComponent<Animator>().triggers, "bomb_trigger");
    // The bomb is still there and the wall unbroken after these frames. The next frame breaks the
    // wall and removes the bomb.
    play.frames(22);
    Assert.NotNull(GameObject.Find("prefab_bombe(Clone)"));
    Assert.Null(wall.transform.Find("piece").GetComponent<Rigidbody>());
    play.frames(1);
    Assert.Null(GameObject.Find("prefab_bombe(Clone)"));
    var pieces = wall.transform.Cast<Transform>().ToList();
    Assert.All(pieces, piece => Assert.NotNull(piece.GetComponent<auto_destroy>()));
    Assert.All(far_wall.transform.Cast<Transform>(), piece => Assert.Null(piece.GetComponent<Rigidbody>()));
    // Breaking an already broken wall adds no second Rigidbody to any piece.
    wall.GetComponent<break_me>().dobreak();
    Assert.All(pieces, piece => Assert.Single(piece.gameObject.GetComponents<Rigidbody>()));
    play.frames(39);
    Assert.Equal(3, wall.transform.Cast<Transform>().Count());
    play.frames(18);
    Assert.Empty(wall.transform);
  }

  [Fact]
  public void dual_clone_mirrors_swaps_hands_control_back_and_goes()
  {
    var ball = scene.build(0);
    ball.GetComponent<spark_controller>().own_bomb = false;
    play.frames(1, 0, 0, "o");
    var clone = GameObject.Find("prefab_doublon(Clone)");
    var clone_body = clone.GetComponent<Rigidbody>();
    play.frames(8, 1, 0);
    Assert.True(ball.transform.position.x > 1 && clone.transform.position.x < -1);
    var velocity = clone_body.velocity;
    play.frames(1, 1, 0);
    // The clone's animator speed is the magnitude of its previous velocity with 9 × 0.125 = 1.125
    // added upward.
    Assert.Equal((velocity + Vector3.up * 9 * Engine.step).magnitude, clone.GetComponent<Animator>().speed, 4);
    play.frames(1, 0, 0, "p");
    Assert.True(ball.transform.position.x < 0 && clone.transform.position.x > 0);
    Assert.False(clone.GetComponent<spark_controller_inverted>().enabled);
    Assert.True(ball.GetComponent<spark_controller>().enabled);
    float drift = clone_body.velocity.x;
    play.frames(1, 1, 0);
    // Once control is handed back, the clone is neither pushed nor damped.
    Assert.Equal(drift, clone_body.velocity.x);
    play.frames(1, 0, 0, "o");
    Assert.Null(GameObject.Find("prefab_doublon(Clone)"));
  }

  [Fact]
  public void ribbon_draws_under_the_ball_with_a_trace_box_per_segment_and_p_clears_it()
  {
    var ball = scene.build(1);
    var trail = GameObject.Find("trailz");
    var line = trail.GetComponent<LineRenderer>();
    play.frames(8, 1, 0, "o");
    Assert.Equal(2, line.positionCount);
    // The first point lies 0.1 above the ground's top face, under the ball's start.
    Assert.Equal(new Vector3(0, 0.1f, 0), line.GetPosition(0));
    play.frames(6, 0, 1, "o");
    var points = Enumerable.Range(0, line.positionCount).Select(line.GetPosition).ToList();
    Assert.InRange(points.Count, 3, 14);
    var boxes = trail.transform.Cast<Transform>().ToList();
    Assert.Equal(points.Count - 1, boxes.Count);
    Vector3 p0 = points[^2], p1 = points[^1], along = boxes[^1].localRotation * new Vector3(1, 0, 0);
    float length = Vector3.Distance(p0, p1);
    // Each segment gets a box as long as the segment, 5 high and 1 deep, centred on the segment's
    // midpoint.
    Assert.Equal(new Vector3(length, 5, 1), boxes[^1].GetComponent<BoxCollider>().size);
    Assert.Equal((p0 + p1) / 2, boxes[^1].position);
    // The box's rotated x axis lies along the segment in the xz plane, so projecting the segment
    // onto it gives the segment's full length.
    Assert.Equal(length, Math.Abs(along.x * (p1.x - p0.x) + along.z * (p1.z - p0.z)), 4);
    Assert.Equal(9, boxes[^1].gameObject.layer);
    Assert.Equal("trace", boxes[^1].tag);

    // Letting o go for a frame makes the next press start a new ribbon at the ball.
    play.frames(1, 0, 1);
    var start = ball.transform.position;
    play.frames(1, 0, 1, "o");
    Assert.Equal(2, line.positionCount);
    Assert.Equal(new Vector3(start.x, 0.1f, start.z), line.GetPosition(0));
    Assert.False(float.IsNaN(trail.transform.Cast<Transform>().Single().localRotation.w));
    GameObject.Find("ground").layer = 0;
    // With nothing on the ground layer below, no (0, 0, 0) point may be added.
    play.frames(1, 0, 1, "o");
    Assert.DoesNotContain(Vector3.zero, Enumerable.Range(0, line.positionCount).Select(line.GetPosition));
    play.frames(1, 0, 0, "p");
    Assert.Equal(0, line.positionCount);
    Assert.Empty(trail.transform);
  }

  [Fact]
  public void ribbon_2_adds_no_point_on_a_miss_and_clears_its_colliders_and_through_groundline()
  {
    var ball = scene.build(1);
    ball.GetComponent<spark_controller>().enabled = false;
    var controller = ball.AddComponent<spark_controller_2>();
    controller.skill_id = 1;
    controller.own_ribbon = true;
    ball.AddComponent<GroundLine2>();
    var trail = GameObject.Find("trailz");
    var line = trail.GetComponent<LineRenderer>();
    play.frames(8, 1, 0, "o");
    Assert.Equal(2, line.positionCount);
    Assert.Equal(1f, trail.transform.Cast<Transform>().Single().GetComponent<BoxCollider>().size.y);
    ball.GetComponent<GroundLine2>().raycast_remove();
    play.frames(1, 1, 0);
    Assert.Empty(trail.transform);
    play.frames(1, 1, 0, "o");
    Assert.False(float.IsNaN(trail.transform.Cast<Transform>().Single().localRotation.w));
    play.frames(1, 1, 0, "o");
    var end = line.GetPosition(1);
    GameObject.Find("ground").layer = 0;
    // These frames add no point, so the count and the end point stay as they were.
    play.frames(2, 1, 0, "o");
    Assert.Equal(2, line.positionCount);
    Assert.Equal(end, line.GetPosition(1));
    play.frames(1, 0, 0, "p");
    Assert.Equal(0, line.positionCount);
    Assert.Empty(trail.transform);
  }
}
