/*
 * Drives the player's Animator from a virtual joystick or from a target object the player runs to,
 * and plays footstep sound. Each Update copies the joystick axis into analogX and analogY;
 * strokeOverride then picks stick mode or target mode. Stick mode scales the deflection into a
 * signed speed and direction. Target mode uses getSpeedAndDirection to derive them from distance
 * and bearing to the runTarget object. Both modes fill ring buffers averaged by coroutines a frame
 * later, and every Animator write is skipped while disableAnimatorUpdates is set.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class locomotionControlTwo_copy3 : MonoBehaviour
{
    /// <summary>
    /// Animator found on the Player-tagged object; every parameter write in this class goes to it.
    /// </summary>
    private Animator anim; 
    private GameObject playerObject;
    private Transform playerTransform; 
    private Transform runTargetTransform;
    private Transform playerForwardTransform;

    /// <summary>
    /// Parameter hashes built once in Awake from the controller's parameter names.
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
    /// Full-path hashes compared in target mode with layer 0's current state and transition; they
    /// must match the controller's names exactly.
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
    /// Current values in -1..1: negative speed means backward, negative direction means left.
    /// </summary>
    private float playerSpeed;
    private float angleToTarget;
    private float playerDirection;

    /// <summary>
    /// Inspector-sized ring buffer; it needs at least one slot, because Update writes it by index
    /// and the average divides by its length.
    /// </summary>
    public float[] speedArray;
    private int speedArrayLength;
    private int speedArrayCount;
    /// <summary>
    /// Mean over every slot, zeros included.
    /// </summary>
    private float playerSpeedAverage;

    public float[] directionArray;
    private int directionArrayLength;
    private int directionArrayCount;
    private float playerDirectionAverage;

    /// <summary>
    /// Target-mode speed is distance / 2.4: 1.2 units gives 0.5, and 2.4 or more gives 1.
    /// </summary>
    private float slowDownFactor = 2.4f;
    private float distanceToTarget;
    /// <summary>
    /// Arrival distance; once arrived, the target must be 1.4 units away before running restarts.
    /// </summary>
    private float runThreshold = 0.7f;
    private float angleToRunTarget;

    private float idleCalc;
 
    public GameObject debugOnScreen2;

    public bool strokeOverride;
    /// <summary>
    /// Set on arrival and cleared on every stick-mode frame; while set, the restart distance is
    /// doubled.
    /// </summary>
    public bool metTarget;
    public bool stopUpdating;
    public bool calcedYet;
    public bool returningIdle;

    public bool disableAnimatorUpdates;

    /// <summary>
    /// Picks the stick speed curve. On gives 1.25 times the deflection, up to 1 either way. Off
    /// caps forward speed at 0.7 and backward speed at -0.45.
    /// </summary>
    public bool pointOn;
    public bool preventJerkyTransitions;

    /// <summary>
    /// Overwritten from joystickScript at the start of every Update, so values set from outside do
    /// not last; both are passed on to the stroke script at the end.
    /// </summary>
    public float analogX; 
    public float analogY;

    public PlayMakerFSM footSqueakFSM;

    private strokeControl strokesScript;

    /// <summary>
    /// Virtual joystick whose axis is read every frame; it must be assigned before the first
    /// Update.
    /// </summary>
    public VCAnalogJoystickPlaymakerUpdater joystickScript;

    /// <summary>
    /// Event name set in Awake and sent by footSqueak.
    /// </summary>
    private string footSqueakString;

    /// <summary>
    /// Each FindWithTag must find its object, or the member access after it throws; the helper
    /// copies the player's rotation only here.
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

        footSqueakString = "randomSqueak";
    }

    /// <summary>
    /// Buffer lengths are fixed here; placing the run target on the player makes target mode start
    /// out as already arrived.
    /// </summary>
    public virtual void Start()
    {
        speedArrayLength = speedArray.Length;
        directionArrayLength = directionArray.Length;

        runTargetTransform.position = playerTransform.position;
    }

    public virtual void Update()
    {
        playerForwardTransform.position = playerTransform.position;

        // Reading the joystick first means both modes and the stroke script use this frame's
        // input.
        analogX = joystickScript.axis.x;
        analogY = joystickScript.axis.y;

        // Stays 0 in target mode and when the stick is centred, so the foot squeak only fires in
        // stick mode with a deflection over 0.5.
        var analogMagnitude = default(float);

            if(!strokeOverride)
            { 
                    metTarget = false;
                    
                    // Only an exact (0, 0) counts as idle; any other input takes the moving
                    // branch.
                    if(((analogX == 0) && (analogY == 0)))
                    {
                        // getIdle yields before it computes, so the idle intensity sent next comes
                        // from an earlier call.
                        StartCoroutine(getIdle());
                        if(!(disableAnimatorUpdates))
                        {
                                anim.SetFloat(idleIntensityParameter, idleCalc);
                                anim.SetBool(stopParameter, true);
                        }

                        // Zeroing the values and buffers makes averaging start from rest for the
                        // next input.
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

                            analogMagnitude = new Vector2(analogX,analogY).magnitude;
                            
                            // Examples: a deflection of 0.6 gives 0.75 with pointOn and 0.6
                            // without; 0.9 gives 1.0 with pointOn and 0.7 without. Pulled back at
                            // 0.9, it gives -1.0 or -0.45.
                            if(pointOn)
                            {
                                if(!(analogY < 0))
                                {
                                    playerSpeed = Mathf.Clamp(1.25f * analogMagnitude, 0f, 1f);
                                }
                                else
                                {
                                    playerSpeed = Mathf.Clamp((1.25f * (-analogMagnitude)), -1f, 0f);
                                }
                            }
                            else
                            {
                                if(!(analogY < 0))
                                {
                                    playerSpeed = Mathf.Clamp(analogMagnitude, 0f, 0.7f);
                                }
                                else
                                {
                                    playerSpeed = Mathf.Clamp((-analogMagnitude), -0.45f, 0f);
                                }
                            }

                            // The angle from stick-up is folded into 0..1 and signed by analogX:
                            // 90 degrees gives 1, and 45 or 135 degrees give 0.5.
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

                                // A stick pointing straight up or straight down both fold to 0 and
                                // then become 0.01.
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
                    }

                    // Ring-buffer write: the slot at the count is overwritten, then the count
                    // wraps to 0 at the length.
                    speedArray[speedArrayCount] = playerSpeed;
                    speedArrayCount++;
                    
                    if(speedArrayCount >= speedArrayLength)
                    {
                            speedArrayCount = 0;
                    }
                    
                    // The coroutine reads the buffer next frame, after another value has been
                    // written.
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
            
            // Hysteresis: an approaching player runs until it is within 0.7; after arriving, it
            // waits until the target is 1.4 away. A target 1.0 away therefore keeps an arrived
            // player idle.
            if(((!(distanceToTarget < runThreshold) && !(metTarget)) || (!(distanceToTarget < (2 * runThreshold)) && metTarget)))
            {
                    if(!(disableAnimatorUpdates))
                    {
                        anim.SetBool(stopParameter, false);
                    }

                    // Supplies the speed sign and the direction; the magnitude is recalculated
                    // next with the same formula.
                    getSpeedAndDirection();

                    // Examples: 3.6 units gives 1.5, clamped to 1; 1.2 units with a backward sign
                    // gives -0.5.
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

                    // Speed and the raw direction are sent only in the idle state or either
                    // locomotion state, and not while stopUpdating and calcedYet are both set.
                    baseLayerState = anim.GetCurrentAnimatorStateInfo(0);
                    if(((baseLayerState.nameHash == idleState) || ((baseLayerState.nameHash == locoRightState) || ((baseLayerState.nameHash == locoLeftState)))))
                    {
                            if(!(stopUpdating) || !(calcedYet))
                            {
                                    if(!(disableAnimatorUpdates))
                                    {
                                        anim.SetFloat(speedParameter, playerSpeed);
                                        anim.SetFloat(directionParameter, playerDirection);
                                    }
                            }
                    }

                    // During any plant, wrong-foot or flip-back transition into locomotion,
                    // calcedYet is cleared and the stroke script's resetStroke coroutine starts,
                    // once per frame of that transition.
                    baseLayerTransition = anim.GetAnimatorTransitionInfo(0);
                    if(((baseLayerTransition.nameHash == plantRightEndTransition) || ((baseLayerTransition.nameHash == plantLeftEndTransition) || ((baseLayerTransition.nameHash == wrongFootRightEndTransition) || ((baseLayerTransition.nameHash == wrongFootLeftEndTransition) || ((baseLayerTransition.nameHash == flipBackRightEndTransition) || (baseLayerTransition.nameHash == flipBackLeftEndTransition)))))))
                    {
                            calcedYet = false;
                            StartCoroutine(strokesScript.resetStroke());
                    }
            }
            else
            {
                // On arrival, idle intensity and stop are set, the buffers are kept, and metTarget
                // raises the restart distance.
                StartCoroutine(getIdle());
                
                if(!(disableAnimatorUpdates))
                {
                    anim.SetFloat(idleIntensityParameter, idleCalc);
                    anim.SetBool(stopParameter, true);
                }
                
                metTarget = true;
            }
    }

        // IsInTransition(0) is true for any layer 0 transition, so a squeak can start on each such
        // frame.
        if((anim.IsInTransition(0) && (analogMagnitude > 0.5f)))
        {
            StartCoroutine(footSqueak());
        }
        // Started every frame; each run samples the velocity one frame later.
        StartCoroutine(footstepAudio());

        strokesScript.analogX = analogX;
        strokesScript.analogY = analogY;
}

    /// <summary>
    /// Above 1.1 units per second the clip plays, with pitch equal to 0.6 times speed within
    /// 0.8..1.5 and volume equal to 0.1 times speed within 0..0.4; for example, a speed of 2 gives
    /// 1.2 and 0.2. At 1.1 or below the clip is paused.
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
    /// idleCalc is 1 while returningIdle is set; otherwise it is 0.5 when the helper's z lies
    /// strictly between -8 and 8, and 0 beyond that.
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
        else if(returningIdle)
        {
            idleCalc = 1f;
        }
    }

    /// <summary>
    /// Speed size is distance / 2.4 clamped to 0.1..1. For a player z below 1, speed is negative
    /// when the target's z is less than the helper's; at 1 or more, it is negative when the
    /// target's z is greater.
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
            angleToRunTarget = Vector3.Angle(playerForwardTransform.forward, vectorDirectionToTarget);

            // The sign comes from the dot product with the helper's right axis, and zero counts as
            // right. A target directly behind gives 180 degrees and a direction of 0.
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
    /// Sends the cached event name to the PlayMaker FSM one frame after starting.
    /// </summary>
    public virtual System.Collections.IEnumerator footSqueak()
    {
        yield return 0;
        footSqueakFSM.Fsm.Event(footSqueakString);
    }
    
    /// <summary>
    /// Mean over the full buffer length, so zeros count: slots 0.7, 0.7, 0, 0 give 0.35.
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

    /// <summary>
    /// Clears flipBack one frame after starting.
    /// </summary>
    public virtual System.Collections.IEnumerator resetTurnAround()
    {
            yield return 0;

            if(!(disableAnimatorUpdates))
            {
                anim.SetBool(flipBackParameter, false);
            }
    }

    /// <summary>
    /// Holds plantRight for two frames before clearing it; the left and wrong-foot resets below
    /// follow the same form.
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
    /// Same averaging over the direction buffer; left and right values cancel each other.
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
    /// Zeroes both buffers and their averages but leaves the write positions where they are.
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
    /// Sets only the stop bool, without sending idle intensity or clearing the buffers.
    /// </summary>
    public virtual void idlePlayer() {
        if(!(disableAnimatorUpdates))
        {
            anim.SetBool(stopParameter, true);
        }
    }

    /// <summary>
    /// Shows a fixed message on the debug GUIText for five seconds, then clears it. It must be
    /// started with StartCoroutine; calling it directly only returns an iterator.
    /// </summary>
    public virtual System.Collections.IEnumerator debug()
    {
        debugOnScreen2.guiText.text = "flip back transition";
        yield return new WaitForSeconds(5);
        debugOnScreen2.guiText.text = String.Empty;
    }

    public virtual void Main() {}
}
