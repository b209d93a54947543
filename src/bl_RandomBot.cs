using UnityEngine;

public class bl_RandomBot : MonoBehaviour
{
    NavMeshAgent m_Agent;
    [SerializeField] float Radius = 50;

    void FixedUpdate()
    {
        // A new destination is picked only when the agent has no path and none is being computed.
        if (!Agent.hasPath && !Agent.pathPending)
        {
            //RANDOM POSITION FOR BOT
            RandomBot();
        }
    }

    void RandomBot()
    {
        Vector3 finalPosition = Random.insideUnitSphere * Radius;
        finalPosition += transform.position;
        NavMeshHit Hit;
        // The random point lies within Radius of the bot; sampling moves it to the nearest navmesh
        // point within 75 units, and with none there the bot tries again next step.
        if (NavMesh.SamplePosition(finalPosition, out Hit, 75, 1))
        {
            Agent.SetDestination(Hit.position);
        }
    }

    /// <summary>
    /// Looks up the component on first use and caches it.
    /// </summary>
    NavMeshAgent Agent
    {
        get
        {
            if(m_Agent == null)
            {
                m_Agent = GetComponent<NavMeshAgent>();
            }
            return m_Agent;
        }
    }
}
