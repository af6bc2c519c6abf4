/*
 * Draws a ribbon on the ground under this object while a button is held, and backs each segment
 * with a box collider. ribon_input restarts the point list and turns sampling on or off. While
 * sampling is on, Update casts a ray straight down and appends each ground hit. It then copies the
 * points into the LineRenderer on the "trailz" object, simplifies them and rebuilds the colliders
 * from the simplified points.
 */
using System.Collections.Generic;
using UnityEngine;

public class GroundLine2 : MonoBehaviour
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
    // While the previous call was released, every call restarts the point list, so a new ribbon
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

    // Vector3.zero doubles as the no-hit result, so a miss leaves the new ribbon empty.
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

    // Emptying the renderer hides the ribbon, but the point list is kept until the next restart.
    lr.positionCount = 0;
    lr.SetPositions(positions);

    // Destroy tmp colliders
    foreach (Transform child in lr.transform)
    {
      // Each child of the line object is one segment collider, and Destroy removes it at the end
      // of the frame.
      Destroy(child.gameObject);
    }
  }

  void raycast_loop()
  {
    
    if (do_groundline)
    {
      Vector3 new_pos = get_raycast_position();

      // The line and colliders are rebuilt only on frames where the downward ray meets ground.
      if (new_pos != Vector3.zero)
      {
        ribon.Add(new_pos);

        ribon_index++;

        Vector3[] new_pos_array = list_to_array(ribon);

        lr.positionCount = new_pos_array.Length;
        lr.SetPositions(new_pos_array);
        // Simplify drops points within line_density of the line, so the renderer can hold fewer
        // points than ribon, and the colliders follow the renderer.
        lr.Simplify(line_density);

        generate_colliders2();
      }
    }
  
  }
  #endregion
  
  #region misctools
  Vector3 get_raycast_position()
  {
    Vector3 posi = Vector3.zero;

    RaycastHit hit;
    // The ray has no length limit or layer mask, and the layer is checked by name afterwards.
    if (Physics.Raycast(transform.position, -Vector3.up, out hit))
    {
      if (hit.collider.gameObject.layer == LayerMask.NameToLayer(ground_layer_name))
      {
        // Raised by 0.1 so the line sits just above the hit surface.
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

  
  void generate_colliders()
  {
    // Destroy tmp colliders
    foreach (Transform child in lr.transform)
    {
      Destroy(child.gameObject);
    }

    // One box per stored point, as wide as the line's end width.
    foreach (Vector3 v in list_to_array(ribon))
    {
      BoxCollider bc = new GameObject("Collider").AddComponent<BoxCollider>();
      bc.transform.parent = lr.transform;

      bc.size = new Vector3(lr.endWidth, 1f, lr.endWidth);
      bc.transform.position = v;

      bc.gameObject.layer = 9;//touch_ground
    }
  }

  void generate_colliders2()
  {
    // Destroy tmp colliders
    foreach (Transform child in lr.transform)
    {
      Destroy(child.gameObject);
    }

    // n simplified points give n-1 segment boxes, and fewer than two give none.
    Vector3[] pointz = new Vector3[lr.positionCount];
    int length = lr.GetPositions(pointz);

    for (int x = 0; x < length - 1; x++)
    {
      Vector3 p0 = pointz[x];
      Vector3 p1 = pointz[x + 1];

      BoxCollider bc = new GameObject("Collider").AddComponent<BoxCollider>();
      bc.transform.parent = lr.transform;

      // Distance size
      float size = Vector3.Distance(p0, p1);
      bc.size = new Vector3(size, 1f, 1f);

      // Position
      Vector3 position = ( p0 + p1) / 2;
      bc.transform.position = position;

      // Rotation to face the given points
      float angle = Mathf.Abs(p0.z - p1.z) / Mathf.Abs(p0.x - p1.x);
      // Points with the same x and z give 0/0: such a segment keeps no turn.
      if (float.IsNaN(angle)) angle = 0f;
      // Example: p0=(0,0,0) and p1=(1,0,1) give a ratio of 1, and neither case of the test holds,
      // so the ratio becomes -1 and the yaw is -45 degrees, which turns local x toward +x+z. With
      // p1=(-1,0,1) the test holds and the yaw is +45.
      if(!((p0.z < p1.z && p0.x > p1.x) || (p1.z < p0.z && p1.x > p0.x)))
      {
        angle *= -1;
      }
      angle = Mathf.Rad2Deg * Mathf.Atan(angle);
      bc.transform.Rotate(0f, angle, 0f);

      bc.gameObject.layer = 9;//touch_ground
    }

  }

  Mesh CreateCubeMesh(Vector3 p, float size)
  {
    float half = size / 2f;

    Vector3[] v = {
      p + new Vector3(-half, -half, -half),
      p + new Vector3( half, -half, -half),
      p + new Vector3( half,  half, -half),
      p + new Vector3(-half,  half, -half),
      p + new Vector3(-half,  half,  half),
      p + new Vector3( half,  half,  half),
      p + new Vector3( half, -half,  half),
      p + new Vector3(-half, -half,  half)
    };

    int[] t = {
      0, 2, 1, //face front
      0, 3, 2,
      2, 3, 4, //face top
      2, 4, 5,
      1, 2, 5, //face right
      1, 5, 6,
      0, 7, 4, //face left
      0, 4, 3,
      5, 4, 7, //face back
      5, 7, 6,
      0, 6, 7, //face bottom
      0, 1, 6
    };

    // Writes a cube of edge size centred on p into this object's MeshFilter mesh, with two
    // triangles per face, so the object needs a MeshFilter.
    var m = GetComponent<MeshFilter>().mesh;
    m.Clear();
    m.vertices = v;
    m.triangles = t;
    m.RecalculateNormals();

    return m;
  }
}
