/*
 * Draws a two-point laser each frame from this object along its forward axis. It ends at the first
 * collider hit, or on a miss at the place the child "lazer_end" stood at Start.
 */
using UnityEngine;

public class lazer_script : MonoBehaviour
{
  Vector3 end_point;
  LineRenderer lr;

  void Start()
  {
    lr = GetComponent<LineRenderer>();
    end_point = transform.Find("lazer_end").transform.position;
  }

  void define_points(Vector3 s, Vector3 e)
  {
    Vector3[] pos = new Vector3[2];
    pos[0] = s;
    pos[1] = e;

    lr.positionCount = 2;
    lr.SetPositions(pos);
  }

  // Update is called once per frame
  void Update()
  {
    RaycastHit hit;
    if (Physics.Raycast(transform.position, transform.forward, out hit))
    {
      define_points(transform.position, hit.point);
    }
    else
    {
      define_points(transform.position, end_point);
    }
  }
}
