/*
 * Reacts when a collider tagged "hurdle" enters this trigger and picks one of eight cones by the
 * name of that collider's parent: cone_top1 to cone_top4 and cone_bottom1 to cone_bottom4. If
 * GameController's rainbow flag is set, the flag is cleared and GameManager shows the rainbow on
 * that cone. Otherwise GameManager gives the cone a random sprite. Because the flag is cleared
 * before the call, one raised flag puts a rainbow on only one cone.
 */
using UnityEngine;

public class ChangeConeSpriteOnCollision : MonoBehaviour
{
	public void OnTriggerEnter (Collider other)
	{
		// Hurdle colliders need a parent transform, since its name is read before any match is
		// known; a name outside the eight listed does nothing.
		if (other.tag == "hurdle") {
			if (other.transform.parent.name == "cone_top1") {
				if (GameController.instance.isRainbowVisile) {
					GameController.instance.isRainbowVisile = false;
					GameManager.instance.SetActiveTopRainbow1 ();
				} else {
					GameManager.instance.SetTopConeSpriteRandomly1 ();
				}

			}
			if (other.transform.parent.name == "cone_top2") {
				if (GameController.instance.isRainbowVisile) {
					GameController.instance.isRainbowVisile = false;
					GameManager.instance.SetActiveTopRainbow2 ();
				} else {
					GameManager.instance.SetTopConeSpriteRandomly2 ();
				}

			}
			if (other.transform.parent.name == "cone_top3") {
				if (GameController.instance.isRainbowVisile) {
					GameController.instance.isRainbowVisile = false;
					GameManager.instance.SetActiveTopRainbow3 ();
				} else {
					GameManager.instance.SetTopConeSpriteRandomly3 ();
				}

			}
			if (other.transform.parent.name == "cone_top4") {
				if (GameController.instance.isRainbowVisile) {
					GameController.instance.isRainbowVisile = false;
					GameManager.instance.SetActiveTopRainbow4 ();
				} else {
					GameManager.instance.SetTopConeSpriteRandomly4 ();
				}

			}
			if (other.transform.parent.name == "cone_bottom1") {
				if (GameController.instance.isRainbowVisile) {
					GameController.instance.isRainbowVisile = false;
					GameManager.instance.SetActiveBottomRainbow1 ();
				} else {
					GameManager.instance.SetBottomConeSpriteRandomly1 ();
				}

			}
			if (other.transform.parent.name == "cone_bottom2") {
				if (GameController.instance.isRainbowVisile) {
					GameController.instance.isRainbowVisile = false;
					GameManager.instance.SetActiveBottomRainbow2 ();
				} else {
					GameManager.instance.SetBottomConeSpriteRandomly2 ();
				}

			}
			if (other.transform.parent.name == "cone_bottom3") {
				if (GameController.instance.isRainbowVisile) {
					GameController.instance.isRainbowVisile = false;
					GameManager.instance.SetActiveBottomRainbow3 ();
				} else {
					GameManager.instance.SetBottomConeSpriteRandomly3 ();
				}

			}
			if (other.transform.parent.name == "cone_bottom4") {
				if (GameController.instance.isRainbowVisile) {
					GameController.instance.isRainbowVisile = false;
					GameManager.instance.SetActiveBottomRainbow4 ();
				} else {
					GameManager.instance.SetBottomConeSpriteRandomly4 ();
				}

			}
		}


	}

}
