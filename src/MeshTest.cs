using UnityEngine;

public class MeshTest : MonoBehaviour
{
  // Use this for initialization
  void Start () {
    CreateCube();
  }
	// Update is called once per frame
	void Update () {

	}

  /// <summary>
  /// Replaces this object's MeshFilter mesh with a unit cube spanning 0 to 1 on each axis, so a
  /// corner, not the centre, sits at the pivot.
  /// </summary>
  Mesh CreateCube()
  {
    Vector3[] v = {
      new Vector3( 0, 0, 0 ), 
      new Vector3( 1, 0, 0 ), 
      new Vector3( 1, 1, 0 ),
      new Vector3( 0, 1, 0 ), 
      new Vector3( 0, 1, 1 ), 
      new Vector3( 1, 1, 1 ),
      new Vector3( 1, 0, 1 ),
      new Vector3( 0, 0, 1 )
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

    var m = GetComponent<MeshFilter>().mesh;
    m.Clear();
    m.vertices = v;
    m.triangles = t;
    m.RecalculateNormals();

    return m;
  }
}
