/*
 * Draws a ribbon on the ground beneath this object into the LineRenderer on the "trailz" object
 * while its input is held, with one box collider per segment tagged "trace". On every sampling
 * frame it rewrites the line and rebuilds all colliders, even when the ray finds no ground.
 */
using System.Collections.Generic;
using UnityEngine;

public class groundline : MonoBehaviour
{
  List<Vector3> ribon;
  GameObject trail_root;
  int ribon_index;
  LineRenderer lr;
  AnimationCurve curve;
  public bool do_groundline;
  bool old_ribbonstate;
  public string ground_layer_name = "ground";
  public float line_density = 0.01f;

  void Start()
  {
    trail_root = GameObject.Find("trailz");
    lr = trail_root.GetComponent<LineRenderer>();
    lr.alignment = LineAlignment.TransformZ;
  }

  void Update()
  {
    raycast_loop();
  }

  public void ribon_input(bool pressed)
  {
    // Each call made while the previous one was released restarts the point list, so a new ribbon
    // begins on the first pressed frame.
    if (!old_ribbonstate) raycast_start();

    if (pressed) do_groundline = true;
    else do_groundline = false;
    old_ribbonstate = pressed;
  }

  #region raycast
  public void raycast_start()
  {
    ribon_index = 0;
    
    ribon = new List<Vector3>();

    var pos = get_raycast_position();
    if (pos != Vector3.zero)
    {
      ribon.Add(pos); 
      ribon_index++; 
    }
  }

  public void raycast_stop()
  {
    
  }

  public void raycast_remove()
  {
    Vector3[] positions = new Vector3[0];

    lr.positionCount = 0;
    lr.SetPositions(positions);

    // Destroy tmp colliders
    foreach (Transform child in lr.transform)
    {
      Destroy(child.gameObject);
    }
  }

  void raycast_loop()
  {
    
    if (do_groundline)
    {
      // A miss or a non-ground hit returns Vector3.zero. Such frames add no point.
      Vector3 new_pos = get_raycast_position();
      if (new_pos != Vector3.zero)
      {
        ribon.Add(new_pos);
        ribon_index++;
      }

      // The renderer is refilled from the full list each frame, so Simplify always works on the
      // raw points and not on its own earlier output.
      Vector3[] new_pos_array = list_to_array(ribon);

      lr.positionCount = new_pos_array.Length;
      lr.SetPositions(new_pos_array);
      lr.Simplify(line_density);

      generate_colliders2();
    }
  
  }
  #endregion
  
  #region misctools
  /// <summary>
  /// Returns Vector3.zero when the ray misses or hits a layer other than the ground layer.
  /// </summary>
  Vector3 get_raycast_position()
  {
    Vector3 posi = Vector3.zero;

    RaycastHit hit;
    if (Physics.Raycast(transform.position, -Vector3.up, out hit))
    {
      if (hit.collider.gameObject.layer == LayerMask.NameToLayer(ground_layer_name))
      {
        posi = hit.point + Vector3.up / 10.0f;
      }
    }

    return posi;
  }

  Vector3[] list_to_array(List<Vector3> l)
  { 
    Vector3[] vects = new Vector3[l.Count];
    for (int i = 0; i < l.Count; i++)
    {
      vects[i] = l[i];
    }
    return vects;
  }
  #endregion

  
  void generate_colliders(Vector3[] pointz)
  {
    // Creates one unparented trigger box per point, so raycast_remove does not reach these boxes.
    foreach (Vector3 v in pointz)
    {
      GameObject test = new GameObject();
      test.AddComponent<BoxCollider>();
      test.GetComponent<BoxCollider>().isTrigger = true;

      test.transform.position = v;
    }
  }

  void generate_colliders2()
  {
    // Destroy tmp colliders
    foreach (Transform child in lr.transform)
    {
      Destroy(child.gameObject);
    }

    Vector3[] pointz = new Vector3[lr.positionCount];
    // GetPositions returns how many points were copied.
    int length = lr.GetPositions(pointz);

    for (int x = 0; x < length - 1; x++)
    {
      Vector3 p0 = pointz[x];
      Vector3 p1 = pointz[x + 1];

      BoxCollider bc = new GameObject("Collider").AddComponent<BoxCollider>();
      bc.transform.parent = lr.transform;

      // Distance size
      float size = Vector3.Distance(p0, p1);
      // Each box is as long as its segment and 5 units tall.
      bc.size = new Vector3(size, 5f, 1f);

      // Position
      Vector3 position = ( p0 + p1) / 2;
      bc.transform.position = position;

      // Rotation to face the given points
      float angle = Mathf.Abs(p0.z - p1.z) / Mathf.Abs(p0.x - p1.x);
      // Points with the same x and z give 0/0: such a segment keeps no turn.
      if (float.IsNaN(angle)) angle = 0f;
      // The ratio stays positive only when z rises while x falls, or the reverse. Otherwise it is
      // negated, so Atan gives the yaw that lines up local x with the segment.
      if(!((p0.z < p1.z && p0.x > p1.x) || (p1.z < p0.z && p1.x > p0.x)))
      {
        angle *= -1;
      }
      angle = Mathf.Rad2Deg * Mathf.Atan(angle);
      bc.transform.Rotate(0f, angle, 0f);

      bc.gameObject.layer = 9;//touch_ground
      // Assigning a tag that is not defined in the project throws.
      bc.gameObject.tag = "trace";
    }

  }
}
