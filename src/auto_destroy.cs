/*
 * Destroys its game object after a random delay of 5 to 7 seconds, chosen at Start.
 */
using System.Collections;
using UnityEngine;

public class auto_destroy : MonoBehaviour {
  
  float wait_time;

  void Start () {
    wait_time = Random.Range(5f, 7f);
    StartCoroutine(dodestroy());
  }
  void Update () {
		
	}


  IEnumerator dodestroy()
  {
    yield return new WaitForSeconds(wait_time);
    Destroy(this.gameObject);
  }
}
