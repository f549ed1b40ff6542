using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gear lever UI. Moves between D, R and P go through pointBtw as a two-step tween chained by
/// iTween onComplete callbacks.
/// </summary>
public class GearManager : MonoBehaviour {
	/// <summary>
	/// Gear state read by other code: 1 in drive, -1 in reverse, 0 in park. Static, so it is reset
	/// in Start for each scene.
	/// </summary>
	public static int gearisIn=1;

	public GameObject	gearObj,
						pointR,
						pointD,
						pointP,
						pointBtw;
	
	private GameManager GameM;
	// current gear point.. D or R or P
	private string currentPoint="D";
	
	void Start(){
		Debug.Log(GameData.GetLevel());
		GameM=FindObjectOfType<GameManager>();
		gearisIn=1;
		// On level 1 the lever starts by moving from D to park.
		if(GameData.GetLevel()==1){
			OnParkPadal();
		}
	}
	
	// D to R , P to D
	public void OnReverse(){
		OnClick();
		// D to R
		if(currentPoint=="D"){
			// Tweens to the midpoint first; FromBtnToR finishes the move and sets R when that
			// tween completes.
			iTween.MoveTo(gearObj.gameObject, iTween.Hash("x", pointBtw.transform.localPosition.x,"y",pointBtw.transform.localPosition.y,"islocal",true,"time",0.15f, "delay", 0, "easetype","bounce","onComplete","FromBtnToR","oncompletetarget",this.gameObject));
		}
		// P to D
		else if(currentPoint=="P"){
			// Calls OnReverse again on completion. currentPoint is already D by then, so the
			// second call carries the lever on to R.
			iTween.MoveTo(gearObj.gameObject, iTween.Hash("x", pointD.transform.localPosition.x,"y",pointD.transform.localPosition.y,"islocal",true,"time",0.15f, "delay", 0, "easetype","bounce","onComplete","OnReverse","oncompletetarget",this.gameObject));
			currentPoint="D";
		}
	}
	
	// P/R to D 
	public void OnDrive(){
		OnClick();
		// P to D
		if(currentPoint=="P"){
			iTween.MoveTo(gearObj.gameObject, iTween.Hash("x", pointD.transform.localPosition.x,"y",pointD.transform.localPosition.y,"islocal",true,"time",0.15f, "delay", 0, "easetype","bounce"));	
			currentPoint="D";
			gearisIn=1;
		}
		// R to D
		else if(currentPoint=="R"){
			// currentPoint stays R until FromBtnToD runs after this tween.
			iTween.MoveTo(gearObj.gameObject, iTween.Hash("x", pointBtw.transform.localPosition.x,"y",pointBtw.transform.localPosition.y,"islocal",true,"time",0.15f, "delay", 0, "easetype","bounce","onComplete","FromBtnToD","oncompletetarget",this.gameObject));
		}
		
	}
	
	// R/D to P 
	public void OnParkPadal(){
		OnClick();
		// D
		if(currentPoint=="D"){
			iTween.MoveTo(gearObj.gameObject, iTween.Hash("x", pointP.transform.localPosition.x,"y",pointP.transform.localPosition.y,"islocal",true,"time",0.15f, "delay", 0, "easetype","bounce"));	
			currentPoint="P";
			gearisIn=0;
			// Notifies the game only when the lever actually reaches park from drive.
			GameM.OnParkGear();
		}
		else if(currentPoint=="R"){
			// Goes R to midpoint to D, then OnParkPadal runs again from D to reach P.
			iTween.MoveTo(gearObj.gameObject, iTween.Hash("x", pointBtw.transform.localPosition.x,"y",pointBtw.transform.localPosition.y,"islocal",true,"time",0.15f, "delay", 0, "easetype","bounce","onComplete","FromBtnToDForP","oncompletetarget",this.gameObject));
		}
	}
	
	
	
	// from btn to R
	void FromBtnToR(){
		iTween.MoveTo(gearObj.gameObject, iTween.Hash("x", pointR.transform.localPosition.x,"y",pointR.transform.localPosition.y,"islocal",true,"time",0.15f, "delay", 0, "easetype","bounce"));	
		currentPoint="R";
		 gearisIn=-1;
	}
	
	// from btn to D
	void FromBtnToD(){
		iTween.MoveTo(gearObj.gameObject, iTween.Hash("x", pointD.transform.localPosition.x,"y",pointD.transform.localPosition.y,"islocal",true,"time",0.15f, "delay", 0, "easetype","bounce"));	
		currentPoint="D";
		gearisIn=1;
	}
	
	// from btn to D after next call made to P state
	void FromBtnToDForP(){
		iTween.MoveTo(gearObj.gameObject, iTween.Hash("x", pointD.transform.localPosition.x,"y",pointD.transform.localPosition.y,"islocal",true,"time",0.15f, "delay", 0, "easetype","bounce","onComplete","OnParkPadal","oncompletetarget",this.gameObject));	
		currentPoint="D";
		gearisIn=1;
		// The game is notified once, when the chained OnParkPadal reaches P from D.
	}
	
	void OnClick(){
		GameObject click = Instantiate(Resources.Load("ButtonClick")) as GameObject;
		if(Camera.main){
			click.transform.position = Camera.main.transform.position;
		}
		// Kept across scene loads so the click sound is not cut off by a level change.
		DontDestroyOnLoad(click);
	}
	
}
