// Stand-in for the Unity engine (UnityEngine): plain physics. Colliders are boxes of size around
// their position, rotation ignored; a body falls, moves by its velocity and stops on the box under
// it. Nothing else collides.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
  public class Collider : Component
  {
    public bool isTrigger;
  }

  public class BoxCollider : Collider
  {
    public Vector3 size = Vector3.one;

    // The box's corners: size around its position, rotation ignored.
    internal Vector3 min => transform.position - size / 2;
    internal Vector3 max => transform.position + size / 2;
  }

  public class Collision
  {
    public Collider collider;
  }

  public struct RaycastHit
  {
    public Vector3 point;
    public Collider collider;
  }

  public enum ForceMode
  {
    Force,
    Acceleration,
    Impulse,
    VelocityChange
  }

  /// <summary>
  /// Mass 1.
  /// </summary>
  public class Rigidbody : Component
  {
    public Vector3 velocity;
    public bool useGravity = true;
    Collider contact;

    public void AddForce(Vector3 force, ForceMode mode)
    {
      bool at_once = mode == ForceMode.Impulse || mode == ForceMode.VelocityChange;
      velocity += at_once ? force : force * Engine.step;
    }

    /// <summary>
    /// One frame of this body. Landing on a collider sends OnCollisionEnter to its object.
    /// </summary>
    internal void fall()
    {
      if (useGravity) velocity.y -= 9.81f * Engine.step;
      var next = transform.position + velocity * Engine.step;
      var box = GetComponent<BoxCollider>();
      float half_height = box != null ? box.size.y / 2 : 0;
      Collider under = null;
      if (Physics.Raycast(transform.position, Vector3.down, out var hit) && next.y - half_height <= hit.point.y)
      {
        next.y = hit.point.y + half_height;
        velocity.y = 0;
        under = hit.collider;
      }
      transform.position = next;
      if (under != null && under != contact)
      {
        gameObject.SendMessage("OnCollisionEnter", new Collision { collider = under });
      }
      contact = under;
    }
  }

  public static class Physics
  {
    /// <summary>
    /// The nearest box ahead of origin; a box that holds origin is not hit.
    /// </summary>
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
    {
      hitInfo = default;
      float nearest = float.PositiveInfinity;
      foreach (var box in boxes())
      {
        Vector3 min = box.min, max = box.max;
        float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
        for (int axis = 0; axis < 3; axis++)
        {
          if (direction[axis] == 0)
          {
            if (origin[axis] < min[axis] || origin[axis] > max[axis]) exit = float.NegativeInfinity;
            continue;
          }
          float t0 = (min[axis] - origin[axis]) / direction[axis], t1 = (max[axis] - origin[axis]) / direction[axis];
          enter = Math.Max(enter, Math.Min(t0, t1));
          exit = Math.Min(exit, Math.Max(t0, t1));
        }
        if (enter > 0 && enter <= exit && enter < nearest)
        {
          nearest = enter;
          hitInfo = new RaycastHit { point = origin + direction * enter, collider = box };
        }
      }
      return hitInfo.collider != null;
    }

    /// <summary>
    /// The colliders whose box comes within radius of position.
    /// </summary>
    public static Collider[] OverlapSphere(Vector3 position, float radius)
    {
      return boxes().Where(box =>
      {
        Vector3 min = box.min, max = box.max;
        var closest = new Vector3(Math.Clamp(position.x, min.x, max.x), Math.Clamp(position.y, min.y, max.y), Math.Clamp(position.z, min.z, max.z));
        return Vector3.Distance(position, closest) <= radius;
      }).ToArray<Collider>();
    }

    static IEnumerable<BoxCollider> boxes()
    {
      return Engine.scene.SelectMany(g => g.components).OfType<BoxCollider>();
    }
  }

  public struct LayerMask
  {
    static string[] layers;

    /// <summary>
    /// The index of the name in the layers list of ProjectSettings/TagManager.asset, else -1.
    /// </summary>
    public static int NameToLayer(string layerName)
    {
      layers ??= File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"))
        .SkipWhile(line => line.Trim() != "layers:").Skip(1)
        .TakeWhile(line => line.TrimStart().StartsWith("-"))
        .Select(line => line.Trim().TrimStart('-').Trim()).ToArray();
      return Array.IndexOf(layers, layerName);
    }
  }
}
