/*
 * Fades this object's text in. Start makes it transparent white, then after 0.2 s the alpha rises
 * by 0.05 every 0.05 s, about twenty steps or one second, until it reaches 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FadeOut : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		GetComponent<tk2dTextMesh> ().color = new Color (1, 1, 1, 0);
		StartCoroutine (fadeStart ());
	}

	IEnumerator fadeStart ()
	{
		yield return new WaitForSeconds (0.2f);
		while (GetComponent<tk2dTextMesh> ().color.a < 1) {
			GetComponent<tk2dTextMesh> ().color = new Color (1, 1, 1, GetComponent<tk2dTextMesh> ().color.a + 0.05f);
			yield return new WaitForSeconds (0.05f);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		
	}
}
