/*
 * Component holding only a deltaTime field and no methods.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour {

	float deltaTime;

}
