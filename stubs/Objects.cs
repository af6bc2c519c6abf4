// Stand-in for the Unity engine (UnityEngine): objects, components and behaviours.
// Plain and partial: only what the game's scripts call. Positions are world positions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
  public class Object
  {
    public string name;

    /// <summary>
    /// Takes effect at the end of the frame, with the object's children.
    /// </summary>
    public static void Destroy(GameObject obj)
    {
      Engine.to_destroy.Add(obj);
    }

    /// <summary>
    /// Copies original with its children and components into the scene. Field values are copied,
    /// and those that point into the original point into the copy.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
      var copies = new Dictionary<object, object>();
      var copy = copy_tree(original, null, position - original.transform.position, copies);
      copy.name = original.name + "(Clone)";
      copy.transform.localRotation = rotation;
      foreach (var pair in copies)
      {
        if (pair.Key is Component from && !(from is Transform))
        {
          copy_fields(from, (Component)pair.Value, copies);
        }
      }
      return copy;
    }

    static GameObject copy_tree(GameObject original, Transform parent, Vector3 offset, Dictionary<object, object> copies)
    {
      var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
      copy.transform.position = original.transform.position + offset;
      copy.transform.localRotation = original.transform.localRotation;
      copy.transform.parent = parent;
      copies[original] = copy;
      copies[original.transform] = copy.transform;
      foreach (var component in original.components)
      {
        var component_copy = (Component)Activator.CreateInstance(component.GetType());
        component_copy.gameObject = copy;
        copy.components.Add(component_copy);
        copies[component] = component_copy;
      }
      foreach (Transform child in original.transform)
      {
        copy_tree(child.gameObject, copy.transform, offset, copies);
      }
      return copy;
    }

    static void copy_fields(Component from, Component to, Dictionary<object, object> copies)
    {
      // The engine's own bookkeeping (owner, started, coroutines) is not copied.
      for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
      {
        if (type == typeof(MonoBehaviour)) continue;
        foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
          var value = field.GetValue(from);
          field.SetValue(to, value != null && copies.TryGetValue(value, out var mapped) ? mapped : value);
        }
      }
    }
  }

  public class GameObject : Object
  {
    public string tag = "Untagged";
    public int layer;
    public readonly Transform transform;
    internal readonly List<Component> components = new List<Component>();

    public GameObject() : this("New Game Object")
    {
    }

    public GameObject(string name)
    {
      this.name = name;
      transform = new Transform { gameObject = this };
      Engine.scene.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
      var component = new T { gameObject = this };
      components.Add(component);
      return component;
    }

    public T GetComponent<T>()
    {
      return components.OfType<T>().FirstOrDefault();
    }

    public T[] GetComponents<T>()
    {
      return components.OfType<T>().ToArray();
    }

    public void SendMessage(string methodName, object value)
    {
      foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
      {
        Engine.send(behaviour, methodName, value);
      }
    }

    public static GameObject Find(string name)
    {
      return Engine.scene.FirstOrDefault(g => g.name == name);
    }

    public static GameObject FindGameObjectWithTag(string tag)
    {
      return FindGameObjectsWithTag(tag).FirstOrDefault();
    }

    public static GameObject[] FindGameObjectsWithTag(string tag)
    {
      return Engine.scene.Where(g => g.tag == tag).ToArray();
    }

    /// <summary>
    /// A unit box: a BoxCollider and a MeshFilter.
    /// </summary>
    public static GameObject CreatePrimitive(PrimitiveType type)
    {
      var primitive = new GameObject(type.ToString());
      primitive.AddComponent<BoxCollider>();
      primitive.AddComponent<MeshFilter>();
      return primitive;
    }
  }

  public enum PrimitiveType
  {
    Cube
  }

  public class Component : Object
  {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;

    public T GetComponent<T>()
    {
      return gameObject.GetComponent<T>();
    }
  }

  /// <summary>
  /// Position and rotation are world values: parenting moves nothing. Enumerates its direct
  /// children.
  /// </summary>
  public class Transform : Component, IEnumerable
  {
    public Vector3 position;
    public Quaternion localRotation = Quaternion.identity;
    Transform parent_transform;
    readonly List<Transform> children = new List<Transform>();

    public Transform parent
    {
      get => parent_transform;
      set
      {
        parent_transform?.children.Remove(this);
        parent_transform = value;
        value?.children.Add(this);
      }
    }

    public Vector3 forward => localRotation * Vector3.forward;

    public Transform Find(string n)
    {
      return children.FirstOrDefault(c => c.gameObject.name == n);
    }

    public void Rotate(float xAngle, float yAngle, float zAngle)
    {
      localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
    }

    public IEnumerator GetEnumerator()
    {
      return children.ToList().GetEnumerator();
    }
  }

  public class Behaviour : Component
  {
    /// <summary>
    /// A disabled behaviour gets no Start and no Update.
    /// </summary>
    public bool enabled = true;
  }

  public class MonoBehaviour : Behaviour
  {
    internal bool started;
    internal readonly List<(IEnumerator routine, float resume_at)> coroutines = new List<(IEnumerator, float)>();

    /// <summary>
    /// Runs routine to its first yield at once; the loop resumes it when its WaitForSeconds has
    /// run out.
    /// </summary>
    public void StartCoroutine(IEnumerator routine)
    {
      if (routine.MoveNext())
      {
        coroutines.Add((routine, Time.time + ((WaitForSeconds)routine.Current).seconds));
      }
    }

    public void StopCoroutine(IEnumerator routine)
    {
      coroutines.RemoveAll(c => c.routine == routine);
    }
  }

  public class WaitForSeconds
  {
    internal readonly float seconds;

    public WaitForSeconds(float seconds)
    {
      this.seconds = seconds;
    }
  }
}
