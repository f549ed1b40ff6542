using UnityEngine;

public class HitDetector : MonoBehaviour {

	private GameManager GameM;

	// Use this for initialization
	void Start () {
		GameM=FindObjectOfType<GameManager>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnCollisionEnter(Collision col){
		// Only colliders tagged exactly "Obstacle" fail the level.
		if(col.transform.tag=="Obstacle"){
			// level fail by crash
			GameM.LevelFailedByCrash();
		}
	}
}
