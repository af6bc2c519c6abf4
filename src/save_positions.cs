/*
 * Stores the world position of every object tagged PF_Flag in one PlayerPrefs string keyed by
 * level id, and on Start recreates flags at those positions. Each position is written in Vector3
 * text form and followed by '@'.
 */
using System.Globalization;
using UnityEngine;

public class save_positions : MonoBehaviour {
	public GameObject ref_prefab_flag;
	public int id_level;

	void Start () {
		load();
	}
	
	void Update () {
	}
	public void save(){
		string tmp = "";
		GameObject[] allflags = GameObject.FindGameObjectsWithTag ("PF_Flag");
		foreach (GameObject t in allflags) 
		{
			// G4 keeps four significant digits, so 123.456 is stored as 123.5.
			tmp += t.transform.position.ToString("G4") +"@";
		}
		PlayerPrefs.SetString ("poz" + id_level, tmp);
	}
	public void load(){
		string[] pieces;
		string alllocal = PlayerPrefs.GetString ("poz" + id_level);
		pieces = alllocal.Split ('@');
		foreach (string e in pieces) 
		{
			// This skips the empty piece after the final '@'.
			if (e.Length > 3) {
				// This and the next line strip the surrounding parentheses, so "(1.5, 2, 3)"
				// becomes "1.5, 2, 3".
				string tmp = e.Substring (1, e.Length - 1);
				tmp = tmp.Substring (0, tmp.Length - 1);
				string[] ee = tmp.Split (',');
				float tmpx = float.Parse (ee [0], CultureInfo.InvariantCulture);
				float tmpy = float.Parse (ee [1], CultureInfo.InvariantCulture);
				float tmpz = float.Parse (ee [2], CultureInfo.InvariantCulture);
				Vector3 tmpvv = new Vector3 (tmpx, tmpy, tmpz);
				Instantiate (ref_prefab_flag, tmpvv, Quaternion.identity);
			}
		}
	}
}
