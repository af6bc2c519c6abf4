using UnityEngine;
using Xunit;

// The engine stand-in holds one scene for the process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class play
{
  /// <summary>
  /// Runs count frames with the axes and keys held.
  /// </summary>
  public static void frames(int count, float h = 0, float v = 0, params string[] keys)
  {
    for (int i = 0; i < count; i++)
    {
      Input.set(h, v, keys);
      Engine.frame();
    }
  }
}
