using UnityEngine;
using UnityEngine.PostProcessing;

public class testaeff : MonoBehaviour {
	PostProcessingBehaviour ppb;
	public float blackin;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		ColorGradingModel.Settings cgm = GetComponent<PostProcessingBehaviour>().profile.colorGrading.settings;
		cgm.tonemapping.neutralBlackIn = blackin;
		// Settings is a struct copy, so the edit applies only once assigned back.
		GetComponent<PostProcessingBehaviour>().profile.colorGrading.settings = cgm;
	}
}
