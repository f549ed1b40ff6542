using UnityEngine;

public class PathCamera : MonoBehaviour {

	public PathCamera()
    {

    }
	// Use this for initialization
	void Start () {
        StartGame();
	}
	public void StartGame()
	{
		FindObjectOfType<GameManager> ().StartGame ();
		// Destroys itself right after starting, so StartGame runs once per instance.
		Destroy (gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
