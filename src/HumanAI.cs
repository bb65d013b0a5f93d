/*
 * Drives a pedestrian NPC on a NavMeshAgent. Awake caches its components and the waypoint array,
 * Start sets the three speeds and applies the animation chosen in the inspector, and each Update
 * sends the agent to a random waypoint once it is within 2 units of the current one.
 * NPCSpeedAndAnimation is also called from outside; it maps currentAnimation to agent speed and
 * Animator bools, and its isBusy flag pauses waypoint checks while idle. ToggleRagdoll picks a hit
 * sound by object name and then calls the parent HumanToggle.
 */
using UnityEngine;

public class HumanAI : MonoBehaviour {

    public enum HumanAIAnimationType
    {
        Idle,Walk,Run
    }

    public Transform pathParent;
    public HumanAIAnimationType currentAnimation;
    int index;
    /// <summary>
    /// Must hold at least one point: Random.Range(0,0) gives 0, and path[0] would then throw in
    /// AssignNextPoint and CheckDistance.
    /// </summary>
    Transform[] path;  // locations towards which the agent moves 


    NavMeshAgent agent;
    Rigidbody rig;
    Animator animator;
    HumanToggle humanToggle;
    /// <summary>
    /// Animator parameter names, which must match the bool parameters in the controller exactly.
    /// </summary>
    string Idle="Idle",Walk="Walk",Run="Run";
    bool isBusy,isDead;
    float idleSpeed,runSpeed,walkSpeed;

	void Awake ()
    {
        agent=GetComponent<NavMeshAgent>();
        rig=GetComponent<Rigidbody>();
        animator=GetComponent<Animator>();
        humanToggle=GetComponentInParent<HumanToggle>();
        path = SingletonForScripts<Refrences>.Instance.GetPoints(pathParent,path);
        isBusy=isDead=false; 
    }

    void Start ()
    {
        // Without an agent the speeds stay 0 and no destination or animation is applied; Update
        // also returns early in that case.
        if(!agent)
        {
            return;
        }
        AssignNextPoint();
        // The speeds must be set before NPCSpeedAndAnimation below, because it copies one of them
        // into agent.speed.
        idleSpeed = 0;
        runSpeed = 5;
        walkSpeed = 1;
        NPCSpeedAndAnimation();
	}
		
	
	void Update ()
    {
        if (!agent)
        {
            return;
        }
        if (!isBusy && !isDead)
        {
            CheckDistance();
        }
    }

    //on trigger enter change animations
    public void NPCSpeedAndAnimation()
    {
        if (!isDead)
        {
            if (currentAnimation.Equals(HumanAIAnimationType.Idle))
            {
                agent.speed = idleSpeed;
                animator.SetBool(Idle, true);
                animator.SetBool(Run, false);
                // Idle sets isBusy so that Update stops checking waypoint distance while the speed
                // is 0.
                isBusy = true;
            }
            else if (currentAnimation.Equals(HumanAIAnimationType.Walk))
            {
                agent.speed = walkSpeed;
                animator.SetBool(Walk, true);
                animator.SetBool(Run, false);
                isBusy = false;
            }
            else if (currentAnimation.Equals(HumanAIAnimationType.Run))
            {
                agent.speed = runSpeed;
                animator.SetBool(Run, true);
                isBusy = false;
            }
        }
    }
    void CheckDistance()
    {
        // The arrival radius is 2 world units; an agent 1.5 units from its target picks a new one
        // on this frame.
        if(Vector3.Distance(transform.position,path[index].position)<2)
        {
            AssignNextPoint();
        }
    }

    public void AssignNextPoint()
    {
        // The integer Random.Range excludes its max, so index is 0 to Length-1. The same point can
        // be drawn again, and the next Update, still inside 2 units, then draws once more.
        index=Random.Range(0,path.Length);
        if(agent)
        {
            agent.SetDestination(path[index].position);
        }
    }

    public void ToggleRagdoll()
    {
        // A substring match on the GameObject name selects the female or male hit sound.
        if (name.Contains("FemaleSimple") || name.Contains("SaraSimple"))
        {
            GameManager.Instance.ChangeState(GameManager.SoundState.WOMANHITSOUND);
        }
        else
        {
            GameManager.Instance.ChangeState(GameManager.SoundState.MANHITSOUND);
        }
        humanToggle.Toggle();
    }
}
