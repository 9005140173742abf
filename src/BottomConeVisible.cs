using UnityEngine;

/// <summary>
/// Visibility callbacks fire only while a renderer sits on this object.
/// </summary>
public class BottomConeVisible : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnBecameInvisible(){
	}

	void OnBecameVisible(){
	}
}
