/*
 * Launches a new physics cube from this object's position at velocity dir about every period
 * seconds.
 */
using UnityEngine;

public class Spawn : MonoBehaviour {

  public GameObject palet;
  public float period = 0.1f;
  private float nextActionTime;
  public Vector3 dir;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

    if (Time.time > nextActionTime)
    {
      // Adding period instead of resetting to the current time keeps the rate, and after a long
      // frame one cube spawns per frame until the schedule catches up.
      nextActionTime += period;

      GameObject go = GameObject.CreatePrimitive(PrimitiveType.Cube);
      go.AddComponent<Rigidbody>();
      go.transform.position = this.transform.position;
      Rigidbody rb = go.GetComponent<Rigidbody>();
      rb.velocity = dir;
    }
  }
}
