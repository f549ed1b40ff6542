using UnityEngine;





public class DollarHandler : MonoBehaviour {
	
	bool isCollected;
	
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider other){
		if(other.name == "colBody"){
			if(!isCollected){
				Destroy(gameObject);
				
				GameObject snd = Instantiate( Resources.Load("CoinSound") ) as GameObject;
				// The sound is placed at the camera only when a main camera exists; otherwise it
				// stays where it was spawned.
				if(Camera.main) {
					snd.transform.position = Camera.main.transform.position;
				}
				
				// Each coin adds 10 times vipBonus, which is 1 normally or 2 once VIP is set, so
				// five coins give 50 or 100.
				GameData.SetCoins(GameData.GetCoins() + 10 * (GameData.vipBonus) );
			}
		}
	}
}
