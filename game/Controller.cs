/*
 * Turns AnimateIn and AnimateOut messages into Animator Index values 1 and 0.
 */
using UnityEngine;




public class Controller : MonoBehaviour {

	Animator anim;

	void Start () {

		anim = GetComponent<Animator>();

	}

	

	void AnimateIn(){

		anim.SetInteger("Index", 1);

	}

	

	void AnimateOut(){

		anim.SetInteger("Index", 0);

	}

	

	void Update () {

		

	}

}
