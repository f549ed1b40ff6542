/*
 * Deletes its game object two seconds after the object is created.
 */
using UnityEngine;


public class DestroyInSec : MonoBehaviour
{
	void Awake() {
		Destroy( gameObject, 2.0f );
	}
}
