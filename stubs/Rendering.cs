// Stand-in for the Unity engine (UnityEngine): the renderer's side. Nothing is drawn; each type
// keeps what it was given, so that the scripts run and their results can be seen.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
  public class Animator : Behaviour
  {
    public float speed = 1f;
    /// <summary>
    /// The triggers set, in order.
    /// </summary>
    public readonly List<string> triggers = new List<string>();
    readonly Dictionary<string, float> floats = new Dictionary<string, float>();

    public void SetTrigger(string name) => triggers.Add(name);
    public void SetFloat(string name, float value) => floats[name] = value;
    public float GetFloat(string name) => floats.TryGetValue(name, out var value) ? value : 0;
  }

  public class AnimationCurve
  {
  }

  public enum LineAlignment
  {
    TransformZ
  }

  public class LineRenderer : Component
  {
    public LineAlignment alignment;
    public float endWidth = 1f;
    Vector3[] points = new Vector3[0];

    public int positionCount
    {
      get => points.Length;
      set => Array.Resize(ref points, value);
    }

    public void SetPositions(Vector3[] positions)
    {
      Array.Copy(positions, points, Math.Min(positions.Length, points.Length));
    }

    public int GetPositions(Vector3[] positions)
    {
      int count = Math.Min(positions.Length, points.Length);
      Array.Copy(points, positions, count);
      return count;
    }

    public Vector3 GetPosition(int index) => points[index];

    /// <summary>
    /// Thins the points (Ramer-Douglas-Peucker): those within tolerance of the line through the
    /// points kept around them go.
    /// </summary>
    public void Simplify(float tolerance)
    {
      var keep = new bool[points.Length];
      if (points.Length == 0) return;
      keep[0] = keep[points.Length - 1] = true;
      thin(0, points.Length - 1, tolerance, keep);
      points = points.Where((point, i) => keep[i]).ToArray();
    }

    void thin(int first, int last, float tolerance, bool[] keep)
    {
      int farthest = -1;
      float farthest_distance = tolerance;
      for (int i = first + 1; i < last; i++)
      {
        float distance = distance_to_line(points[i], points[first], points[last]);
        if (distance > farthest_distance)
        {
          farthest = i;
          farthest_distance = distance;
        }
      }
      if (farthest < 0) return;
      keep[farthest] = true;
      thin(first, farthest, tolerance, keep);
      thin(farthest, last, tolerance, keep);
    }

    static float distance_to_line(Vector3 p, Vector3 a, Vector3 b)
    {
      float length = Vector3.Distance(a, b);
      return length == 0 ? Vector3.Distance(p, a) : Vector3.Cross(p - a, b - a).magnitude / length;
    }
  }

  public class Mesh
  {
    public Vector3[] vertices = new Vector3[0];
    public int[] triangles = new int[0];

    public void Clear()
    {
      vertices = new Vector3[0];
      triangles = new int[0];
    }

    /// <summary>
    /// Nothing is lit here, so no normals are kept.
    /// </summary>
    public void RecalculateNormals()
    {
    }
  }

  public class MeshFilter : Component
  {
    Mesh own_mesh;

    public Mesh mesh => own_mesh ??= new Mesh();
  }

  public class Material
  {
  }

  public class RenderTexture
  {
    /// <summary>
    /// What Graphics.Blit drew into this texture last, and through which material.
    /// </summary>
    public RenderTexture source;
    public Material material;
  }

  public static class Graphics
  {
    public static void Blit(RenderTexture source, RenderTexture dest, Material mat)
    {
      dest.source = source;
      dest.material = mat;
    }
  }
}
