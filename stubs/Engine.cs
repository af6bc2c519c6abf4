// Stand-in for the Unity engine (UnityEngine): the host's side of it, the scene and the frame loop.
// Not a Unity type; the host (the example or a test) builds a scene and runs it a frame at a time.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
  public static class Engine
  {
    /// <summary>
    /// How far Time.time moves on each frame, in seconds.
    /// </summary>
    public const float step = 0.125f;

    /// <summary>
    /// What OnRenderImage was last asked to draw into.
    /// </summary>
    public static RenderTexture screen { get; private set; } = new RenderTexture();

    internal static readonly List<GameObject> scene = new List<GameObject>();
    internal static readonly List<GameObject> to_destroy = new List<GameObject>();
    static int frames;

    /// <summary>
    /// An empty scene at time 0, with nothing held.
    /// </summary>
    public static void reset()
    {
      scene.Clear();
      to_destroy.Clear();
      screen = new RenderTexture();
      frames = 0;
      Time.time = 0;
      Input.set(0, 0);
      Input.end_frame();
    }

    /// <summary>
    /// Keeps original and its children out of the scene, as a prefab: only its copies join it.
    /// </summary>
    public static GameObject prefab(GameObject original)
    {
      foreach (Transform child in original.transform)
      {
        prefab(child.gameObject);
      }
      scene.Remove(original);
      return original;
    }

    /// <summary>
    /// One frame: Start, Update, the rendered image, physics, the coroutines that are due, then
    /// the frame's destroys.
    /// </summary>
    public static void frame()
    {
      var behaviours = scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
      foreach (var behaviour in behaviours.Where(b => b.enabled && !b.started))
      {
        behaviour.started = true;
        send(behaviour, "Start");
      }
      foreach (var behaviour in behaviours.Where(b => b.enabled && b.started))
      {
        send(behaviour, "Update");
      }
      foreach (var behaviour in behaviours.Where(b => b.enabled && b.started))
      {
        send(behaviour, "OnRenderImage", new RenderTexture(), screen);
      }
      foreach (var body in scene.SelectMany(g => g.components).OfType<Rigidbody>().ToList())
      {
        body.fall();
      }
      foreach (var behaviour in behaviours)
      {
        foreach (var due in behaviour.coroutines.Where(c => c.resume_at <= Time.time).ToList())
        {
          behaviour.coroutines.Remove(due);
          behaviour.StartCoroutine(due.routine);
        }
      }
      foreach (var gone in to_destroy)
      {
        remove(gone);
      }
      to_destroy.Clear();
      Input.end_frame();
      frames++;
      Time.time = frames * step;
    }

    static void remove(GameObject gone)
    {
      foreach (Transform child in gone.transform)
      {
        remove(child.gameObject);
      }
      gone.transform.parent = null;
      scene.Remove(gone);
    }

    /// <summary>
    /// Calls the behaviour's method of that name, public or not, when it has one that takes
    /// these arguments.
    /// </summary>
    internal static void send(MonoBehaviour behaviour, string method_name, params object[] args)
    {
      var method = behaviour.GetType().GetMethod(method_name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
      if (method != null && method.GetParameters().Length == args.Length)
      {
        method.Invoke(behaviour, args);
      }
    }
  }

  public static class Time
  {
    public static float time { get; internal set; }
  }
}
