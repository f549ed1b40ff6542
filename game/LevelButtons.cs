/*
 * Fills one level button from GameData for the current mode: lock state, label, best score, earned
 * stars and remaining video-watch count, and sends clicks to the Menu. Start and OnModeChage
 * refresh it the same way.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButtons : MonoBehaviour {

	public GameObject[] stars;
	
	public GameObject 	lockObj,
						unlockObj;
	public Text levelText,levelBest;
	
	public int levelNo;

	public Text watchText;
	
	public void OnModeChage(int modeNo){
		
		SetStar();
		CheckLock();
	}
	void Awake(){
	}
	public void OnLevelClick(int _levelNo){
		if(Menu.instance){
			Menu.instance.OnLevelClick(_levelNo,this);
		}
		else{
			FindObjectOfType<Menu>().OnLevelClick(_levelNo,this);
		}
		Debug.Log("OnClick");
	}
	
	
	
	void Start () {
	
		SetStar();
		CheckLock();
		GetComponent<Button>().onClick.AddListener(() => {OnLevelClick(levelNo);});
	}
		
	public void CheckLock(){
		if(GameData.IsLevelUnlock(levelNo,GameData.currentMode)==true){
			lockObj.SetActive(false);
			unlockObj.SetActive(true);
			watchText.gameObject.SetActive(false);
		}
		else{
			lockObj.SetActive(true);
			unlockObj.SetActive(false);
			watchText.gameObject.SetActive(true);
		}
		levelText.text="Level "+levelNo;
		levelBest.text=string.Empty+GameData.GetLevelBest(levelNo,1);
		
		// Remaining watches are the menu's count for this level minus recorded views, so 3 and 1
		// show Watch 2X.
		int watchCount=Menu.instance.levelWatchCount[levelNo]-GameData.AlreadyWatchVideo(levelNo,"Level");
		watchText.text="Watch "+watchCount+"X";
	}
	
	
	void SetStar(){
		for(int i=0;i<stars.Length;i++){
			stars[i].SetActive(false);
		}
		// Earned stars are lit from index 0 after all are cleared, so the earned count must not
		// exceed stars.Length.
		for(int i=0;i<GameData.GetCurrentLevelStar(levelNo,GameData.currentMode);i++){
			stars[i].SetActive(true);
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
