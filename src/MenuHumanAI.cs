/*
 * Moves a menu character between the child points of a path parent on a NavMesh. Awake caches
 * components and collects the points, Start picks a random first target and applies the chosen
 * animation's speed, and Update picks a new random point once the character is close. Idle sets
 * isBusy, which stops these distance checks.
 */
using UnityEngine;

public class MenuHumanAI : MonoBehaviour
{
    public HumanAIAnimationType currentAnimation;
    public Transform pathParent;

    public enum HumanAIAnimationType { Idle, Walk, Run };

    private int index;
    private Transform[] path;
    private NavMeshAgent agent;
    private Rigidbody rig;
    private Animator animator;
    private HumanToggle humanToggle;
    private bool isBusy;
    private bool isDead;
    private string Idle = "Idle", Walk = "Walk", Run = "Run";
    private float idleSpeed;
    private float runSpeed;
    private float walkSpeed;

    void Awake ()
    {
        agent = GetComponent<NavMeshAgent>();
        rig = GetComponent<Rigidbody>();
        animator = GetComponent<Animator>();
        humanToggle = GetComponentInParent<HumanToggle>();

        // GetPoints ignores the array it is given and returns a new one holding pathParent's
        // direct children in sibling order.
        path = GetPoints(pathParent, path);
        isBusy = isDead = false;
    }

    void Start ()
    {
        if (!agent)
            return;
        AssignNextPoint();
        idleSpeed = 0f;
        runSpeed = 5f;
        walkSpeed = 1f;
        NPCSpeedAndAnimation();
    }

    void Update ()
    {
        if (!agent)
            return;

        if (!isBusy && !isDead)
            CheckDistance();
    }

    public void NPCSpeedAndAnimation()
    {
        if (!isDead)
        {
            // Each matching branch sets the agent speed and an animator bool. Bools set by earlier
            // calls are not cleared here.
            if (currentAnimation.Equals(HumanAIAnimationType.Idle))
            {
                agent.speed = idleSpeed;
                animator.SetBool(Idle, true);
                isBusy = true;
            }

            if (currentAnimation.Equals(HumanAIAnimationType.Walk))
            {
                agent.speed = walkSpeed;
                animator.SetBool(Walk, true);
                isBusy = false;
            }

            if (currentAnimation.Equals(HumanAIAnimationType.Run))
            {
                agent.speed = runSpeed;
                animator.SetBool(Run, true);
                isBusy = false;
            }
        }
    }

    void CheckDistance ()
    {
        // Within 2 units of the target a new point is chosen. The integer Random.Range excludes
        // its upper bound, so index stays between 0 and path.Length-1 and can repeat the same
        // point.
        if (Vector3.Distance(transform.position, path[index].position) < 2f)
            AssignNextPoint();
    }

    public void AssignNextPoint ()
    {
        index = Random.Range(0, path.Length);

        if (agent)
            agent.SetDestination(path[index].position);
    }

    public void ToggleRagdoll ()
    {
        // Objects whose name contains either marker play the woman hit sound and all others play
        // the man hit sound, before HumanToggle switches state.
        if ( name.Contains( "FemaleSimple" ) || name.Contains( "SaraSimple" ) )
        {
         	SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.WOMANHITSOUND);
        }
        else
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MANHITSOUND);
        }
     	humanToggle.Toggle();
    }

    public Transform [] GetPoints (Transform Parent, Transform [] childs)
    {
        childs = new Transform[Parent.childCount];
        for (int i = 0; i < Parent.childCount; i++)
        {
            childs[i] = Parent.GetChild(i);
        }
        return childs;
    }

}
