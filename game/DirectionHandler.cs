/*
 * Passes directionNo to GameManager when a colBody-named collider enters.
 */
using UnityEngine;





public class DirectionHandler : MonoBehaviour {
	
	public int directionNo;
	
	void Start () {
		
	}
	
	void OnTriggerEnter(Collider col){
		if(col.name.Contains("colBody")){
			GameManager.instance.ShowDirection(directionNo);
		}
	}
}
