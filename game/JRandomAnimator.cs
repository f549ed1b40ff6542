/*
 * Enables an attached Animator on about half of objects, as Random.Range(0,2) yields 0 or 1.
 */
using UnityEngine;
public class JRandomAnimator : MonoBehaviour {

	// Use this for initialization
	void Awake () {
    if(GetComponent<Animator>()) {
      int n = Random.Range(0,2);
      if(n==1) {
        GetComponent<Animator>().enabled = true;
      }
    }

	}

}
