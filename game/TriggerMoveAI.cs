using UnityEngine;

public class TriggerMoveAI : MonoBehaviour
{

    public GameObject[] objToMove;
    public TriggerMoveAI()
    {

    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        // Any collider whose name contains colBody triggers it.
        if (col.name.Contains("colBody"))
        {
            foreach (GameObject obj in objToMove)
            {
                // Objects without a MoveNow method are skipped without error.
                obj.SendMessage("MoveNow", SendMessageOptions.DontRequireReceiver);
            }

        }
    }
}
