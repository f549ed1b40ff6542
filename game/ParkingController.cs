/*
 * Tells the scene's GameManager whether the collider named colliderName is inside this trigger,
 * passing message with each report.
 */
using UnityEngine;

public class ParkingController : MonoBehaviour {

	GameManager GameM;
	public string message;
	public string colliderName;

	public ParkingController()
    {

    }
	// Use this for initialization
	void Start () 
	{
		GameM = FindObjectOfType<GameManager> ();
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// This runs on every physics step while the collider stays inside, so OnPark is called
	/// repeatedly rather than once.
	/// </summary>
	void OnTriggerStay(Collider col)
	{
		if (col.name == colliderName)
		{
			GameM.OnPark(message);
		}
		
	}
	void OnTriggerExit(Collider col)
	{
		if (col.name == colliderName)
		{
			GameM.OnNotPark(message);
		}
	}


}
