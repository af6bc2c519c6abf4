// Stand-in for the Unity engine (UnityEngine): input, set by the host before each frame, the log
// and the saved preferences (in memory for the process).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
  public enum KeyCode
  {
    J,
    O,
    P
  }

  public static class Input
  {
    static HashSet<string> held = new HashSet<string>();
    static HashSet<string> held_before = new HashSet<string>();
    static float horizontal, vertical;

    /// <summary>
    /// Host side: the two axes and the keys held (by Unity's names) from the next frame on.
    /// </summary>
    public static void set(float horizontal_axis, float vertical_axis, params string[] keys)
    {
      horizontal = horizontal_axis;
      vertical = vertical_axis;
      held = new HashSet<string>(keys);
    }

    internal static void end_frame()
    {
      held_before = held;
    }

    public static float GetAxis(string axisName)
    {
      return axisName == "Horizontal" ? horizontal : axisName == "Vertical" ? vertical : 0;
    }

    public static bool GetKey(string name) => held.Contains(name);
    public static bool GetKey(KeyCode key) => GetKey(key.ToString().ToLowerInvariant());

    /// <summary>
    /// True on the frame that the key becomes held.
    /// </summary>
    public static bool GetKeyDown(string name) => held.Contains(name) && !held_before.Contains(name);
    public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLowerInvariant());
  }

  public static class Debug
  {
    public static void Log(object message)
    {
      Console.WriteLine(message);
    }
  }

  public static class PlayerPrefs
  {
    static readonly Dictionary<string, string> values = new Dictionary<string, string>();

    public static void SetString(string key, string value)
    {
      values[key] = value;
    }

    public static string GetString(string key)
    {
      return values.TryGetValue(key, out var value) ? value : "";
    }
  }
}
