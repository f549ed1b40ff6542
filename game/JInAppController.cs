using UnityEngine;

public class JInAppController : MonoBehaviour {
  public int inAppType;
	// Use this for initialization
	void Start () {

    // inAppType is the item number in JInApp's PlayerPrefs key. The button is disabled only once,
    // at Start.
    if(GetComponent<UnityEngine.UI.Button>() && JInApp.IsProductPurchased(inAppType)) {
      GetComponent<UnityEngine.UI.Button>().interactable = false;
    }
	}

	// Update is called once per frame
	void Update () {

	}
}
