/*
 * Reports level completion to the GameManager singleton whenever a Player-tagged collider enters
 * this trigger.
 */
using UnityEngine;

public class OnFinished : MonoBehaviour {

	public OnFinished()
    {

    }

	private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
			GameManager.instance.OnFinished();
        }
    }
}
