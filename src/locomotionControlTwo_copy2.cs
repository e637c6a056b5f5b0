/*
 * Drives the player's Animator each frame from either an analog stick or a target object the
 * player runs to, and plays footstep sound. Update picks the mode from strokeOverride. With it
 * off, analogX and analogY become a signed speed and direction in roughly -1..1. With it on,
 * getSpeedAndDirection derives them from the distance and bearing to the runTarget object. Both
 * modes write into two ring buffers whose averages, computed a frame later by coroutines, gate the
 * animation triggers; short coroutines clear those triggers one or two frames after they are set.
 * Awake must find the tagged objects and Start must read the inspector buffers before the first
 * Update.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class locomotionControlTwo_copy2 : MonoBehaviour
{
    /// <summary>
    /// Animator found on the object tagged Player rather than on this object; every parameter write
    /// in this class goes to it.
    /// </summary>
    private Animator anim; 
    private GameObject playerObject;
    private Transform playerTransform; 
    private Transform runTargetTransform;
    private Transform playerForwardTransform;

    /// <summary>
    /// Parameter hashes built once in Awake, so the per-frame SetFloat and SetBool calls pass
    /// integers instead of hashing names.
    /// </summary>
    private int speedParameter;
    private int directionParameter; 
    private int stopParameter;
    private int flipBackParameter;
    private int plantRightParameter;
    private int plantLeftParameter;
    private int wrongFootRightParameter;
    private int wrongFootLeftParameter;
    private int idleIntensityParameter;

    /// <summary>
    /// Full-path hashes on layer 0, compared in Update with the nameHash of the current transition
    /// or state, so they must match the controller's names exactly.
    /// </summary>
    private int plantRightEndTransition;
    private int plantLeftEndTransition;
    private int wrongFootRightEndTransition;
    private int wrongFootLeftEndTransition;
    private int flipBackRightEndTransition;
    private int flipBackLeftEndTransition;
    private int locoRightState;
    private int locoLeftState;
    private int idleState;
    private AnimatorTransitionInfo baseLayerTransition;
    private AnimatorStateInfo baseLayerState;

    /// <summary>
    /// Current frame's values, roughly -1..1: negative speed means backward, negative direction
    /// means left of straight ahead.
    /// </summary>
    private float playerSpeed;
    private float angleToTarget;
    private float playerDirection;

    /// <summary>
    /// Ring buffer sized in the inspector; it needs at least one slot, since Update writes it by
    /// index and the averages divide by its length.
    /// </summary>
    public float[] speedArray;
    private int speedArrayLength;
    /// <summary>
    /// Next slot to write; it wraps to 0 at the length, so the buffer holds the most recent values.
    /// </summary>
    private int speedArrayCount;
    /// <summary>
    /// Mean of every slot, including slots still zero after resetArrays, so it trails and smooths
    /// the raw speed.
    /// </summary>
    private float playerSpeedAverage;

    public float[] directionArray;
    private int directionArrayLength;
    private int directionArrayCount;
    private float playerDirectionAverage;

    /// <summary>
    /// Target-mode speed is distance divided by this: 1 unit away gives 0.5, 2 or more gives the
    /// full 1.
    /// </summary>
    private float slowDownFactor = 2f;
    private float distanceToTarget;
    /// <summary>
    /// Arrival distance in target mode; after arriving, the target must be 1 unit (twice this) away
    /// before running starts again.
    /// </summary>
    private float runThreshold = 0.5f;
    private float angleToRunTarget;

    /// <summary>
    /// Written by getIdle one frame after it starts, so Update always sends a value from an earlier
    /// call.
    /// </summary>
    private float idleCalc;
 
    public GameObject debugOnScreen2;

    public bool strokeOverride;
    /// <summary>
    /// Set on arrival and cleared on every stick-mode frame; while set, the distance needed to
    /// start running again is doubled.
    /// </summary>
    public bool metTarget;
    /// <summary>
    /// Speed and direction updates in target mode are withheld only while this and calcedYet are
    /// both true; calcedYet is cleared when a turn transition ends.
    /// </summary>
    public bool stopUpdating;
    public bool calcedYet;
    public bool returningIdle;

    public bool disableAnimatorUpdates;

    /// <summary>
    /// Stick input set from outside, expected in -1..1; both values are passed on to the stroke
    /// script at the end of each Update.
    /// </summary>
    public float analogX; 
    public float analogY;

    public PlayMakerFSM footSqueakFSM;

    private strokeControl strokesScript;

    /// <summary>
    /// FindWithTag returns null for a missing tag, so each tagged object must exist or the member
    /// access after it throws. The playerForward helper copies the player's rotation only here;
    /// Update later syncs its position alone.
    /// </summary>
    public virtual void Awake()
    {
        playerObject = GameObject.FindWithTag("Player");
        anim = (Animator) playerObject.GetComponent(typeof(Animator));
        playerTransform = playerObject.transform;

        runTargetTransform = GameObject.FindWithTag("runTarget").transform;
        playerForwardTransform = GameObject.FindWithTag("playerForward").transform;
        playerForwardTransform.localEulerAngles = playerTransform.localEulerAngles;

        speedParameter = Animator.StringToHash("speed");
        directionParameter = Animator.StringToHash("direction");
        stopParameter = Animator.StringToHash("stop");
        flipBackParameter = Animator.StringToHash("flipBack");
        plantRightParameter = Animator.StringToHash("plantRight");
        plantLeftParameter = Animator.StringToHash("plantLeft");
        wrongFootRightParameter = Animator.StringToHash("wrongFootRight");
        wrongFootLeftParameter = Animator.StringToHash("wrongFootLeft");
        idleIntensityParameter = Animator.StringToHash("idleSetting");

        plantRightEndTransition = Animator.StringToHash("Base Layer.plantsRight -> Base Layer.LocomotionLeft");
        plantLeftEndTransition = Animator.StringToHash("Base Layer.plantsLeft -> Base Layer.LocomotionRight");
        wrongFootRightEndTransition = Animator.StringToHash("Base Layer.wrongFootRight -> Base Layer.LocomotionRight");
        wrongFootLeftEndTransition = Animator.StringToHash("Base Layer.wrongFootLeft -> Base Layer.LocomotionLeft");
        flipBackRightEndTransition = Animator.StringToHash("Base Layer.flipBackRight -> Base Layer.LocomotionRight");
        flipBackLeftEndTransition = Animator.StringToHash("Base Layer.flipBackLeft -> Base Layer.LocomotionLeft");
        locoRightState = Animator.StringToHash("Base Layer.LocomotionRight");
        locoLeftState = Animator.StringToHash("Base Layer.LocomotionLeft");
        idleState = Animator.StringToHash("Base Layer.idle");

        strokesScript = (strokeControl) GameObject.FindWithTag("playerStrokes").GetComponent(typeof(strokeControl));

    }

    /// <summary>
    /// Buffer lengths are cached here, so a buffer resized after Start keeps the old length for the
    /// wrap and the averages. Placing the run target on the player makes the first target-mode
    /// frame count as already arrived.
    /// </summary>
    public virtual void Start()
    {
        speedArrayLength = speedArray.Length;
        directionArrayLength = directionArray.Length;

        runTargetTransform.position = playerTransform.position;
    }

    /// <summary>
    /// Runs the chosen mode, then handles the foot squeak and footstep audio and forwards the stick
    /// values. The averages read here were computed by coroutines started on earlier frames, so
    /// every gate uses a mean that is one frame old.
    /// </summary>
    public virtual void Update()
    {
        // Keeps the helper on the player, so target distance and bearing are measured from where
        // the player is now.
        playerForwardTransform.position = playerTransform.position;
 
        // Stays 0 in target mode and for a centred stick, so the foot squeak at the end can only
        // fire while the stick is pushed past 0.5.
        var analogMagnitude = default(float);

            if(!strokeOverride)
            { 
                    // Stick control cancels any arrival, so switching back to target mode starts
                    // with the plain runThreshold again.
                    metTarget = false;
                    
                    // Only an exactly centred stick counts as idle; any nonzero axis value,
                    // however small, takes the moving branch.
                    if(((analogX == 0) && (analogY == 0)))
                    {
                        // getIdle yields before it computes, so the idleCalc sent just below comes
                        // from an earlier call.
                        StartCoroutine(getIdle());
                        if(!(disableAnimatorUpdates))
                        {
                                anim.SetFloat(idleIntensityParameter, idleCalc);
                                anim.SetBool(stopParameter, true);
                        }

                        // Zeroing the speed, the direction, their buffers and averages makes the
                        // next stick input start from rest, so the 0.3 gates below block turn
                        // triggers until the buffer fills again.
                        playerSpeed = 0f;
                        playerDirection = 0f;
                        resetArrays();
                    }
                    else
                    {
                            if(!(disableAnimatorUpdates))
                            {
                                anim.SetBool(stopParameter, false);
                            }

                            // The magnitude comes from the stick's deflection and takes the sign
                            // of analogY: (0.6, -0.8) gives -1.0. A full diagonal such as (1, 1)
                            // gives about 1.41.
                            analogMagnitude = new Vector2(analogX,analogY).magnitude;
                            
                            if(!(analogY < 0))
                            {
                                playerSpeed = analogMagnitude;
                            }
                            else
                            {
                                playerSpeed = (-analogMagnitude);
                            }

                            // The angle from stick-up (0..180 degrees) is folded so that both 0
                            // and 180 give 0 and 90 gives 1; analogX sets the sign. Example: (0.5,
                            // -0.5) is 135 degrees, giving (180 - 135) / 90 = 0.5.
                            angleToTarget = Vector3.Angle(new Vector3(0,1,0), new Vector3(analogX,analogY,0));
                            
                            if(!(analogX < 0))
                            { 
                                if(!(angleToTarget > 90))
                                {
                                    playerDirection = (angleToTarget / 90);
                                }
                                else
                                {
                                    playerDirection = ((180 - angleToTarget) / 90);
                                }

                                // A stick pointing straight up or straight down both end up here,
                                // with a direction of 0.01.
                                if((analogX == 0))
                                {
                                    playerDirection = 0.01f;
                                }

                            }
                            else
                            {
                                if(!(angleToTarget > 90))
                                {
                                    playerDirection = (-(angleToTarget / 90));
                                }
                                else
                                {
                                    playerDirection = ((-(180 - angleToTarget)) / 90);
                                }

                                if((analogX == 0))
                                {
                                    playerDirection = - 0.01f;
                                }
                            }

                            // Forward turn triggers need a speed average above 0.3. With a 10-slot
                            // buffer after a reset, three full-speed slots average exactly 0.3 and
                            // fail, so four are needed.
                            if(!(playerSpeedAverage <= 0.3f))
                            {
                                // Flip back fires when the stick is level or pulled down (analogY
                                // at most 0) while the averaged direction is within -0.6..0.6,
                                // that is, the player was heading mostly straight.
                                if(!(analogY > 0 || playerDirectionAverage > 0.6f || playerDirectionAverage < - 0.6f))
                                {
                                        if(!(disableAnimatorUpdates))
                                        {
                                                anim.SetBool(flipBackParameter, true);
                                        }
                                        // Clears flipBack a frame later; the bool is set again on
                                        // every frame the condition still holds.
                                        StartCoroutine(resetTurnAround());
    
                                }
    
                                // Plant right fires when the recent heading was to the right
                                // (average above 0) but the stick now points left (analogX below
                                // 0). The next test is the mirror case.
                                if(!((playerDirectionAverage <= 0) || (analogX >= 0)))
                                {
                                        if(!(disableAnimatorUpdates))
                                        {
                                            anim.SetBool(plantRightParameter, true);
                                        }

                                        StartCoroutine(resetPlantRight());
                                }
    
                                if(!((playerDirectionAverage >= 0) || (analogX <= 0)))
                                {
                                        if(!(disableAnimatorUpdates))
                                        {
                                            anim.SetBool(plantLeftParameter, true);
                                        }

                                        StartCoroutine(resetPlantLeft());
                                }
                            }

                            // Moving backward (average below -0.3) checks only the two plant
                            // triggers, with the same tests as forward.
                            if(!(playerSpeedAverage >= -0.3f))
                            {
                                
                                if(!((playerDirectionAverage <= 0) || (analogX >= 0)))
                                {
                                        if(!(disableAnimatorUpdates))
                                        {
                                            anim.SetBool(plantRightParameter, true);
                                        }

                                        StartCoroutine(resetPlantRight());
                                }
    
                                if(!((playerDirectionAverage >= 0) || (analogX <= 0)))
                                {
                                        if(!(disableAnimatorUpdates))
                                        {
                                            anim.SetBool(plantLeftParameter, true);
                                        }
    
                                        StartCoroutine(resetPlantLeft());
                                }
                            }
                    }

                    // Ring-buffer write: with length 5 the count runs 0 to 4 and then wraps to 0,
                    // overwriting the oldest value.
                    speedArray[speedArrayCount] = playerSpeed;
                    speedArrayCount++;
                    
                    if(speedArrayCount >= speedArrayLength)
                    {
                            speedArrayCount = 0;
                    }
                    
                    // The coroutine reads the buffer next frame, after the next Update has written
                    // another value.
                    StartCoroutine(getSpeedAverage());

                    directionArray[directionArrayCount] = playerDirection;
                    directionArrayCount++;

                    if(directionArrayCount >= directionArrayLength)
                    {
                            directionArrayCount = 0;
                    }
                    
                    StartCoroutine(getDirectionAverage());

                    if(!(disableAnimatorUpdates))
                    {
                        // Stick mode sends the raw values, not the averages.
                        anim.SetFloat(speedParameter, playerSpeed);
                        anim.SetFloat(directionParameter, playerDirection);
                    }
            }
            else
            {
            distanceToTarget = Vector3.Distance(playerForwardTransform.position, runTargetTransform.position);
            
            // Arrival hysteresis: an approaching player runs while at least runThreshold away; an
            // arrived one waits until the target is at least 2 * runThreshold away. With 0.5, a
            // target 0.7 away keeps an arrived player idle but keeps an approaching player
            // running.
            if(((!(distanceToTarget < runThreshold) && !(metTarget)) || (!(distanceToTarget < (2 * runThreshold)) && metTarget)))
            {
                    if(!(disableAnimatorUpdates))
                    {
                        anim.SetBool(stopParameter, false);
                    }

                    // Sets the sign of playerSpeed and sets playerDirection; the magnitude is
                    // recomputed just below with the same formula.
                    getSpeedAndDirection();

                    // The sign from getSpeedAndDirection is kept and the size re-clamped: 1.2
                    // units away gives 0.6 forward or -0.6 backward.
                    if(!(playerSpeed <= 0))
                    {
                        playerSpeed = Mathf.Clamp(distanceToTarget / slowDownFactor, 0.1f, 1f);
                    }
                    else
                    {
                        playerSpeed = Mathf.Clamp(-1 * (distanceToTarget / slowDownFactor), -1f, -0.1f);
                    }

                    speedArray[speedArrayCount] = playerSpeed;
                    speedArrayCount++;

                    if(speedArrayCount >= speedArrayLength)
                    {
                        speedArrayCount = 0;
                    }

                    StartCoroutine(getSpeedAverage());

                    directionArray[directionArrayCount] = playerDirection;
                    directionArrayCount++;

                    if(directionArrayCount >= directionArrayLength)
                    {
                        directionArrayCount = 0;
                    }

                    StartCoroutine(getDirectionAverage());

                    // Wrong foot right fires when the averaged direction is below -0.5 (heading
                    // left), the new direction is above 0.5 (target to the right), and speed lies
                    // outside -0.3..0.3. The next block is the left-hand mirror.
                    if(!(((playerDirectionAverage >= -0.5f) || (playerDirection <= 0.5f))))
                    {
                            if(!(((playerSpeed <= 0.3f) && (playerSpeed >= -0.3f))))
                            {
                                if(!(disableAnimatorUpdates))
                                {
                                    anim.SetBool(wrongFootRightParameter, true);
                                }

                                StartCoroutine(resetWrongFootRight());
                            }
                    }

                    if(!(((playerDirectionAverage <= 0.5f) || (playerDirection >= -0.5f))))
                    {
                            if(!(((playerSpeed <= 0.3f) && (playerSpeed >= -0.3f))))
                            {
                                if(!(disableAnimatorUpdates))
                                {
                                    anim.SetBool(wrongFootLeftParameter, true);
                                }

                                StartCoroutine(resetWrongFootLeft());
                            }
                    }

                    // Speed and direction are sent only while layer 0 is in the idle state or
                    // either locomotion state. This mode sends the averaged direction rather than
                    // the raw one.
                    baseLayerState = anim.GetCurrentAnimatorStateInfo(0);
                    if(((baseLayerState.nameHash == idleState) || ((baseLayerState.nameHash == locoRightState) || ((baseLayerState.nameHash == locoLeftState)))))
                    {
                            if(!(stopUpdating) || !(calcedYet))
                            {
                                    if(!(disableAnimatorUpdates))
                                    {
                                        anim.SetFloat(speedParameter, playerSpeed);
                                        anim.SetFloat(directionParameter, playerDirectionAverage);
                                    }
                            }
                    }

                    // While any plant, wrong-foot or flip-back transition back into locomotion is
                    // running, calcedYet is cleared and the stroke script's resetStroke coroutine
                    // is started, once per frame of that transition.
                    baseLayerTransition = anim.GetAnimatorTransitionInfo(0);
                    if(((baseLayerTransition.nameHash == plantRightEndTransition) || ((baseLayerTransition.nameHash == plantLeftEndTransition) || ((baseLayerTransition.nameHash == wrongFootRightEndTransition) || ((baseLayerTransition.nameHash == wrongFootLeftEndTransition) || ((baseLayerTransition.nameHash == flipBackRightEndTransition) || (baseLayerTransition.nameHash == flipBackLeftEndTransition)))))))
                    {
                            calcedYet = false;
                            StartCoroutine(strokesScript.resetStroke());
                    }
            }
            else
            {
                // On arrival, idle is handled as for a centred stick, except that the buffers are
                // kept; metTarget then raises the distance needed to restart.
                StartCoroutine(getIdle());
                
                if(!(disableAnimatorUpdates))
                {
                    anim.SetFloat(idleIntensityParameter, idleCalc);
                    anim.SetBool(stopParameter, true);
                }
                
                metTarget = true;
            }
    }

        // IsInTransition(0) is true for any layer 0 transition, so a squeak can start on each
        // frame of a transition while the stick stays past 0.5.
        if((anim.IsInTransition(0) && (analogMagnitude > 0.5f)))
        {
            StartCoroutine(footSqueak());
        }
        // Started every frame; each run samples the velocity one frame later.
        StartCoroutine(footstepAudio());

        // The stroke script receives the stick values in both modes.
        strokesScript.analogX = analogX;
        strokesScript.analogY = analogY;
}

    /// <summary>
    /// Above 1.1 units per second the clip plays, with pitch and volume scaled by speed: 2 gives
    /// pitch 1.2 and volume 0.2, and 5 reaches the caps of 1.5 and 0.4. At 1.1 or below the clip is
    /// paused. Needs a Rigidbody on the player and an AudioSource on this object.
    /// </summary>
    public virtual System.Collections.IEnumerator footstepAudio()
    {
        yield return 0;
        float playerVelocity = playerObject.rigidbody.velocity.magnitude;
        if(!(playerVelocity <= 1.1f))
        {
                if(!(audio.isPlaying))
                {
                    audio.Play();
                }

                audio.pitch = Mathf.Clamp((playerVelocity * 0.6f), 0.8f, 1.5f);
                audio.volume = Mathf.Clamp((playerVelocity * 0.1f), 0f, 0.4f);
        }
        else
        {
            audio.Pause();
        }
    }
    
    /// <summary>
    /// idleCalc is 1 while returningIdle is set. Otherwise it is 0.5 when the helper's z lies
    /// strictly between -8 and 8, and 0 beyond that, so z = -9 gives 0.
    /// </summary>
    public virtual System.Collections.IEnumerator getIdle()
    {
        yield return 0;
        if(!(returningIdle))
        {
                if(!(Mathf.Abs(playerForwardTransform.position.z) >= 8))
                {
                    idleCalc = 0.5f;
                }
                else
                {
                    idleCalc = 0f;
                }
        }
        else
        {
            idleCalc = 1f;
        }
    }

    /// <summary>
    /// Speed size is distance / slowDownFactor clamped to 0.1..1. The sign depends on the player's
    /// z. Below 1, speed is negative when the target's z is less than the helper's. At 1 or more,
    /// it is negative when the target's z is greater; for example, a player at z 3 with the target
    /// at z 5 moves backward.
    /// </summary>
    public virtual void getSpeedAndDirection()
    {
        playerSpeed = Mathf.Clamp(distanceToTarget / slowDownFactor, 0.1f, 1f);
            
            if(!(playerTransform.position.z >= 1))
            {
                    if(!(runTargetTransform.position.z >= playerForwardTransform.position.z))
                    {
                            playerSpeed *= -1;
                    }
            }
            else if(!(playerTransform.position.z <= -1))
            {
                    if(!(runTargetTransform.position.z <= playerForwardTransform.position.z))
                    {
                            playerSpeed *= -1;
                    }
            }
    
            var vectorDirectionToTarget = runTargetTransform.position - playerForwardTransform.position;
            // The angle to the target is folded into 0..1 the same way as the stick, and its sign
            // is set by whether the target lies to the player's left or right.
            angleToRunTarget = Vector3.Angle(playerForwardTransform.forward, vectorDirectionToTarget);

            // A dot product of zero or more with the helper's right axis counts as the right side
            // and gives a positive direction. A target behind and to the right at 135 degrees
            // gives 0.5; one directly behind gives 0.
            if(!(Vector3.Dot(vectorDirectionToTarget, playerForwardTransform.right) < 0))
            { 
                    if(!(angleToRunTarget > 90))
                    {
                        playerDirection = (angleToRunTarget / 90);
                    }
                    else
                    {
                        playerDirection = ((180 - angleToRunTarget) / 90);
                    }
            }
            else
            {
                    if(!(angleToRunTarget > 90))
                    {
                        playerDirection = (-(angleToRunTarget / 90));
                    }
                    else
                    {
                        playerDirection = ((-(180 - angleToRunTarget)) / 90);
                    }
            }
    }

    /// <summary>
    /// Sends the PlayMaker event randomSqueak to the assigned FSM one frame after starting.
    /// </summary>
    public virtual System.Collections.IEnumerator footSqueak()
    {
        yield return 0;
        footSqueakFSM.Fsm.Event("randomSqueak");
    }
    
    /// <summary>
    /// Mean over the full buffer length, so zeros left by resetArrays count: slots 1, 1, 0, 0 give
    /// 0.5.
    /// </summary>
    public virtual System.Collections.IEnumerator getSpeedAverage()
    {
        yield return 0;

        var i = 0;
        var sum = 0f;

        for (; i < speedArrayLength; i++)
        {
                sum = (speedArray[i] + sum);
        }

        playerSpeedAverage = (sum / speedArrayLength);
    }

    public virtual System.Collections.IEnumerator resetTurnAround()
    {
            yield return 0;

            if(!(disableAnimatorUpdates))
            {
                anim.SetBool(flipBackParameter, false);
            }
    }

    /// <summary>
    /// Holds plantRight for two frames before clearing it, one frame longer than flipBack; the left
    /// and wrong-foot resets below follow the same pattern.
    /// </summary>
    public virtual System.Collections.IEnumerator resetPlantRight()
    {
        yield return 0;
        yield return 0;

        if(!(disableAnimatorUpdates)) {
            anim.SetBool(plantRightParameter, false);
        }
    }

    public virtual System.Collections.IEnumerator resetPlantLeft()
    {
        yield return 0;
        yield return 0;
    
        if(!(disableAnimatorUpdates))
        {
            anim.SetBool(plantLeftParameter, false);
        }
    }

    public virtual System.Collections.IEnumerator resetWrongFootRight()
    {
        yield return 0;
        yield return 0;
        
        if(!(disableAnimatorUpdates))
        {
            anim.SetBool(wrongFootRightParameter, false);
        }
    }

    public virtual System.Collections.IEnumerator resetWrongFootLeft()
    {
            yield return 0;
            yield return 0;
            
            if(!(disableAnimatorUpdates))
            {
                anim.SetBool(wrongFootLeftParameter, false);
            }
    }

    /// <summary>
    /// Same averaging over the direction buffer; left and right values cancel, so 1 and -1 average
    /// to 0.
    /// </summary>
    public virtual System.Collections.IEnumerator getDirectionAverage()
    {
            yield return 0;
    
            var i = 0;
            var sum = 0f;
            
            for(; i < directionArrayLength; i++)
            {
                    sum = (directionArray[i] + sum);
            }
    
            playerDirectionAverage = (sum / directionArrayLength);
    }

    /// <summary>
    /// Zeroes both buffers and their averages but leaves the write positions, so the next value
    /// goes into the slot after the last one written.
    /// </summary>
    public virtual void resetArrays()
    {
        var i = 0;
        
        for(; i < directionArrayLength; i++)
        {
            directionArray[i] = 0;
        }
    
        var j = 0;
        
        for(; j < speedArrayLength; j++)
        {
            speedArray[j] = 0;
        }
    
        playerDirectionAverage = 0f;
        playerSpeedAverage = 0f;
    }

    /// <summary>
    /// Sets only the stop bool; unlike the idle branches in Update, it neither sends idle intensity
    /// nor clears the buffers.
    /// </summary>
    public virtual void idlePlayer() {
        if(!(disableAnimatorUpdates))
        {
            anim.SetBool(stopParameter, true);
        }
    }

    /// <summary>
    /// Shows the speed average as text on the debug object's GUIText.
    /// </summary>
    public virtual void debug() => debugOnScreen2.guiText.text = this.playerSpeedAverage.ToString();

    public virtual void Main() {}
}
