// The host's part: the game's scene as a Unity scene would hold it, built on the engine stand-in.
using UnityEngine;

public static class scene
{
  /// <summary>
  /// A new scene: the ground, "trailz", the ball with every skill owned, its prefabs and a wall of
  /// breakable pieces. Returns the ball.
  /// </summary>
  public static GameObject build(int skill_id)
  {
    Engine.reset();
    var ground = box("ground", new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100));
    ground.layer = LayerMask.NameToLayer("ground");
    new GameObject("trailz").AddComponent<LineRenderer>();

    var ball = body("spark");
    ball.tag = "Player";
    var mover = ball.AddComponent<phys_move>();
    mover.anim = ball.GetComponent<Animator>();
    mover.turbo_speed = 2;
    var controller = ball.AddComponent<spark_controller>();
    controller.skill_id = skill_id;
    controller.own_dash = controller.own_dual = controller.own_ribbon = controller.own_turbo = controller.own_bomb = true;
    ball.AddComponent<groundline>();

    var doublon = body("prefab_doublon");
    doublon.AddComponent<phys_move_inverted>().anim = doublon.GetComponent<Animator>();
    doublon.AddComponent<spark_controller_inverted>();
    mover.prefab_doublon = Engine.prefab(doublon);
    var bombe = new GameObject("prefab_bombe");
    bombe.AddComponent<bomb_script>();
    mover.prefab_bombe = Engine.prefab(bombe);

    var wall = new GameObject("wall");
    wall.transform.position = new Vector3(3, 0, 0);
    wall.AddComponent<break_me>();
    foreach (var place in new[] { new Vector3(3, 0.5f, 0), new Vector3(3, 1.5f, 0), new Vector3(3, 0.5f, 1) })
    {
      var piece = box("piece", place, Vector3.one);
      piece.tag = "breakable";
      piece.transform.parent = wall.transform;
    }
    return ball;
  }

  /// <summary>
  /// A rolling ball at rest on the ground, with the child "perso" that faces the stick.
  /// </summary>
  static GameObject body(string name)
  {
    var ball = box(name, new Vector3(0, 0.5f, 0), Vector3.one);
    ball.AddComponent<Rigidbody>();
    ball.AddComponent<Animator>();
    new GameObject("perso").transform.parent = ball.transform;
    return ball;
  }

  static GameObject box(string name, Vector3 position, Vector3 size)
  {
    var cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
    cube.name = name;
    cube.transform.position = position;
    cube.GetComponent<BoxCollider>().size = size;
    return cube;
  }
}
