/*
 * A passenger that waits for the motorcycle, walks to its rope marker, rides up the rope and then
 * counts as collected. Update drives a state machine through idle, running, gettingRope, doingRope
 * and donesies, updating counters on Motorcycle_Controller.self: passengersToCollect once,
 * hangersOn while the passenger is committed, and passengersCollected at the end. Assigning
 * myState sets animDirty so each state's entry animation is started once, on the first frame of
 * that state. Start registers the passenger with MeshRadar and the rope grab disables that radar
 * target.
 */
using UnityEngine;

public class Passenger : MonoBehaviour
{
    /// <summary>
    /// Horizontal distance to the rope marker within which an idle passenger starts running and a
    /// running passenger keeps walking; idle passengers stop waving within five times this (7.5 at
    /// the default).
    /// </summary>
    public float willingDistance = 1.5f;

    /// <summary>
    /// When true, a running passenger never raycasts or steps forward; it only turns toward the
    /// marker until the marker comes within 0.2.
    /// </summary>
    public bool waterBound;

    Vector3 startPosition = Vector3.zero;

    /// <summary>
    /// Makes passengersToCollect count this passenger once, on the first Update where a level is
    /// playing and a motorcycle exists.
    /// </summary>
    bool hasRegisteredSelf;

    public enum charState
    {
        idle,
        waving,
        running,
        gettingRope,
        doingRope,
        donesies
    }

    bool animDirty;
    bool unregistered;

    charState _myState;
    public charState myState
    {
        get { return _myState; }
        // The dirty flag is set even when the same state is assigned again.
        set { animDirty = true; _myState = value; }
    }

    // Use this for initialization
    public void Start()
    {
        animDirty = true;
        startPosition = transform.position;
        // The target stays registered afterwards; unRegister only disables it.
        MeshRadar.registerTarget(gameObject, false, false, true, false, false);
    }

    bool didStopWaving;
    bool lastWalking;
    float ropeAnimTime = -1;
    float ropeHeightOffset;
    public void Update()
    {

        // The state blocks below are separate ifs, not else-ifs, so a state entered in one block
        // is processed by the next block in the same frame, e.g. idle to running starts the walk
        // animation immediately.
        if (LevelManager.playing && Motorcycle_Controller.self != null)
        {
            if (!hasRegisteredSelf)
            {
                hasRegisteredSelf = true;
                Motorcycle_Controller.self.passengersToCollect += 1;
            }

            if (myState == charState.idle)
            {
                if (animDirty)
                {
                    // Each entry into idle gets a waving speed between 0.74 and 1.14.
                    animation[ "WavingHelp" ].speed = 0.74f + Random.value * 0.4f;
                    animDirty = false;
                }

                // Looking at the motorcycle at the passenger's own height turns it only around the
                // vertical axis.
                Vector3 lookAtMePlz = new Vector3(Motorcycle_Controller.self.transform.position.x, transform.position.y, Motorcycle_Controller.self.transform.position.z);
                transform.LookAt(lookAtMePlz);

                Vector3 distanceFromTargetVec = Motorcycle_Controller.self.ropeMarker.transform.position - transform.position;
                // Scaling by (1, 0, 1) zeroes the vertical part, so the distance is horizontal
                // only; height is checked separately against the motorcycle body, not the marker.
                distanceFromTargetVec.Scale(new Vector3(1, 0, 1));

                float distanceFromTarget = distanceFromTargetVec.magnitude;

                float yDifference = Mathf.Abs(Motorcycle_Controller.self.transform.position.y - transform.position.y);

                // Example: marker 1.2 away horizontally and heights 0.5 apart gives running and
                // one more hanger-on; at 3.0 away it only switches once from waving to idle.
                if( distanceFromTarget < willingDistance && yDifference < 1.7444f)
                {
                    Motorcycle_Controller.self.hangersOn++;
                    myState = charState.running;
                }
                else if( distanceFromTarget < willingDistance * 5 && !didStopWaving )
                {
                    didStopWaving = true;
                    animation.Play("idle");
                }   
            }
            if (myState == charState.running)
            {
                if (animDirty)
                {
                    animDirty = false;
                    animation.Play("walk");
                }

                Vector3 distanceFromTargetVec = Motorcycle_Controller.self.ropeMarker.transform.position - transform.position;
                distanceFromTargetVec.Scale(new Vector3(1, 0, 1));

                float distanceFromTarget = distanceFromTargetVec.magnitude;

                float yDifference = Mathf.Abs(Motorcycle_Controller.self.transform.position.y - transform.position.y);

                bool walking = false;

                // Reaching within 0.2 of the marker at a close height starts the rope grab;
                // between 0.2 and willingDistance the passenger keeps walking.
                if (distanceFromTarget < 0.2f && yDifference < 1.7444f)
                {
                    myState = charState.gettingRope;
                }
                else if (distanceFromTarget < willingDistance)
                {
                    float newY = transform.position.y;

                    if( !waterBound)
                    {
                        // Layers 10 and 12 give mask 1024 + 4096 = 5120; the ray starts 2 units up
                        // and one frame's step ahead, and probes 14 units down.
                        int layerMask = 1 << 10;
                        layerMask += 1 << 12;
                        RaycastHit hit;
                        if( Physics.Raycast(transform.position + Vector3.up*2 + transform.forward * Time.deltaTime * 0.4f, Vector3.up * -1, out hit, 14f, layerMask))
                        {
                            newY = hit.point.y;
    
                            bool isMarker = hit.collider.gameObject.layer == 4;
                            // A step is taken only if the ground under the next step is within 0.1
                            // of the current height and above 0.14, so drops, climbs and low
                            // ground stop the walk.
                            if( Mathf.Abs(newY - transform.position.y) < 0.1f)
                            {
                                if( hit.point.y > 0.14f)
                                {
                                    transform.position = new Vector3( transform.position.x, newY, transform.position.z);
                                    // Walking speed is 0.4 units per second.
                                    transform.position += transform.forward * Time.deltaTime * 0.4f;
                                    walking = true;
                                }
                            }
                        }
                    }

                    Vector3 lookAtMePlz = Motorcycle_Controller.self.ropeMarker.transform.position;
                    transform.LookAt(new Vector3(lookAtMePlz.x, transform.position.y, lookAtMePlz.z));
                }

                // Walk and idle are played only when walking changes, so the clip is not restarted
                // every frame.
                if (walking && !lastWalking)
                {
                    animation.Play("walk");
                }
                else if (!walking && lastWalking)
                {
                    animation.Play("idle");
                }
                lastWalking = walking;
            }
            if (myState == charState.gettingRope)
            {
                if (animDirty)
                {
                    animDirty = false;
                    // The grab animation runs for 0.4 seconds; ropeAnimTime stays -1 until this
                    // first frame of gettingRope.
                    ropeAnimTime = Time.time + 0.4f;
                    animation.Play("RopeGrab");
                    unRegister();
                }
                if(ropeAnimTime > -1 && Time.time > ropeAnimTime)
                {
                    animation.Stop();
                    myState = charState.doingRope;
                    // Records how far below the motorcycle the passenger is; doingRope shrinks
                    // this to lift it up the rope.
                    ropeHeightOffset = Motorcycle_Controller.self.transform.position.y - transform.position.y;
                }
                // While grabbing, the passenger is pinned to the rope marker every frame.
                transform.position = Motorcycle_Controller.self.ropeMarker.transform.position;
            }
            if (myState == charState.doingRope)
            {
                animDirty = false;
                transform.position = Motorcycle_Controller.self.transform.position - new Vector3(0, ropeHeightOffset, 0);
                // The offset shrinks one unit per second, e.g. 2.1 falls below 0.1 after about two
                // seconds.
                ropeHeightOffset -= Time.deltaTime;
                if (ropeHeightOffset < 0.1f)
                {
                    // Finishing releases the hanger-on, counts the passenger as collected and
                    // deactivates the object, which stops further Updates.
                    myState = charState.donesies;
                    Motorcycle_Controller.self.hangersOn--;
                    Motorcycle_Controller.self.passengersCollected++;
                    gameObject.SetActive(false);
                }
            }
        }
    }


    void unRegister()
    {
        // Guards so the radar target is disabled only once, even if gettingRope were re-entered.
        if (!unregistered)
        {
            unregistered = true;
            MeshRadar.enableTarget(gameObject, false);
        }
    }
}
