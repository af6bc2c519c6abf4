/*
 * Each frame destroys its child colliders and makes a fresh flat box collider, one unit square and
 * 0.1 thick, at every point of the LineRenderer on the "trailz" object, logging each point.
 */
using UnityEngine;

public class tmpCollider : MonoBehaviour
{
  GameObject trail_root;
  LineRenderer lr;

  void Start()
  {
    trail_root = GameObject.Find("trailz");
    lr = trail_root.GetComponent<LineRenderer>();
  }

  // Update is called once per frame
  void Update()
  {
    foreach (Transform child in transform)
    {
      Destroy(child.gameObject);
    }

    int length = lr.positionCount;
    for (int x = 0; x < length; x++)
    {
      Vector3 pos = lr.GetPosition(x);
      Debug.Log(pos);

      BoxCollider bc = new GameObject("Collider").AddComponent<BoxCollider>();
      bc.transform.parent = transform;

      float size = 1f;
      bc.size = new Vector3(size, 0.1f, 1f);
      bc.transform.position = pos;
    }

  }
}
