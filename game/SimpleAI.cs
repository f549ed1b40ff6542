using UnityEngine;

public class SimpleAI : MonoBehaviour
{
    private UnityEngine.AI.NavMeshAgent _aiAgent;
    public GameObject destination;
    public SimpleAI()
    {

    }
    // Use this for initialization
    void Start()
    {
        _aiAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();
    }

    /// <summary>
    /// Invoked by name through SendMessage; needs Start to have run and destination to be set.
    /// </summary>
    void MoveNow()
    {
        print("Moving Now");
        _aiAgent.SetDestination(destination.transform.position);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
