/*
 * Holds one egg's number for the bonus round: enabling clears its label, sets the number to -1 and
 * re-enables its collider so raycasts can pick it again.
 */
using UnityEngine;

public class Egg : MonoBehaviour {

	public int GeneratedNo = 0;
	public tk2dTextMesh lblDisplayNo;
	// Use this for initialization
	void Start () {
		GeneratedNo = 0;
		gameObject.tag = "Egg";
		GeneratedNo = -1;
	}

	void OnEnable(){
		lblDisplayNo.text = string.Empty;
		GeneratedNo = -1;
		collider.enabled = true;
	}

	public void DisplayEggNumber(){
		lblDisplayNo.text = string.Empty + GeneratedNo;
	}
}
