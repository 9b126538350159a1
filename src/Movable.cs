/*
 * Empty marker component; MoveScript pushes trigger-entering colliders carrying it.
 */
using UnityEngine;

public class Movable : MonoBehaviour {
	
}
