/*
 * A trigger-driven button that sends AnimateIn to messageTo once on entry and AnimateOut on exit,
 * each with a sound.
 */
using UnityEngine;

using UnityEngine.UI;




public class ButtonController : MonoBehaviour {

	public GameObject messageTo;

	GameObject soundObj;

	bool isStay;

	

	void Start () {

		

	}

	

	void Update () {

		

	}

	

	void OnTriggerStay(Collider col){

		// isStay makes repeated stay callbacks animate only once per entry.
		if(!isStay){

			isStay = true;

			messageTo.SendMessage("AnimateIn");

			// Only one button sound object exists at a time.
			if(soundObj ) Destroy(soundObj);

			soundObj = Instantiate(Resources.Load("ButtonIn")) as GameObject;

		}

	}

	

	void OnTriggerExit(Collider other){

		isStay = false;

		messageTo.SendMessage("AnimateOut");

		if(soundObj ) Destroy(soundObj);

		soundObj = Instantiate(Resources.Load("ButtonOut")) as GameObject;

	}

}
