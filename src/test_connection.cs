using UnityEngine;

public class test_connection : MonoBehaviour {
	public bool connected = false;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "trace") {
			connected=true;
		}
	}
	/// <summary>
	/// Leaving any trace clears this, even while another trace still overlaps.
	/// </summary>
	void OnTriggerExit(Collider col){
		if (col.gameObject.tag == "trace") {
			connected=false;
		}
	}
}
