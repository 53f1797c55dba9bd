/*
 * Pickup that homes in on a DFMainController target. MakeEnable binds the target or clears it.
 * Each Update runs the PickupIcon logic first. While the target is magnetic and within
 * magnetTriggerRadius the crystal latches into a pulled state. It then moves toward the target
 * until it is close enough to report contact and call CheckDestroy.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class CrystalScr : PickupIcon
{   
    private int colorNum;

    public bool RandomColor = true;
    public Color color = Color.red;
    /// <summary>
    /// Set only while unpulled; once true it is no longer re-evaluated, so homing continues even if
    /// the target stops being magnetic, until MakeEnable disables or Reset runs.
    /// </summary>
    private bool isPulled;

    //Magnet field
    public float moveSpeed = 20f;
    //Magnet field radius
    public float magnetTriggerRadius = 100f;

    private DFMainController target = null;
    
    // Use this for initialization
    public override void Start()
    {
        base.Start();

        if (renderer != null)
        {
        }

        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
    }       

    // Update is called once per frame
    public override void Update()
    {
        base.Update();

        if (target != null)
        {
            if (isPulled)
            {
                // Within 20 units counts as contact; the move on the next line still runs this
                // frame.
                if (Vector3.Distance(transform.position, target.transform.position) < 20)
                {
                    target.OnCrystalTouched(this);
                    CheckDestroy();
                }

                // Step length is moveSpeed * deltaTime along the unit direction, e.g. 20 * 0.05 s
                // = 1 unit per frame.
                transform.position += (target.transform.position - transform.position).normalized * moveSpeed * Time.deltaTime;
            }
            else if (target.IsMagnetic)
            {
                isPulled = Vector3.Distance(transform.position, target.transform.position) < magnetTriggerRadius;
            }
        }        
    }

    public override bool MakeEnable(bool isEnable, Transform mainTarget)
    {
        bool result = base.MakeEnable(isEnable, mainTarget);
        // Any disable, or a missing transform, drops both the target and the pull latch.
        if (isEnable && mainTarget != null)
        {
            target = mainTarget.transform.gameObject.GetComponent<DFMainController>();
        }
        else
        {
            target = null;
            isPulled = false;
        }

        return result;
    }

    public override void Reset()
    {
        base.Reset();
        isPulled = false;
    }
}
