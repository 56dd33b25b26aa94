using UnityEngine;

public class AI : MonoBehaviour
{
    public Transform target;
    public NavMeshAgent self;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Re-aimed every frame, so the agent follows the target as it moves; target and self must
        // both be set.
        self.destination = target.position;
    }
}
