using UnityEngine;
using System.Collections;

/// <summary>
/// Drives the player's Animator from the virtual joystick or d-pad, or, while strokeOverride is
/// set, from the distance and angle to the run target. Nothing happens in Update until
/// registerPlayer has run.
/// </summary>
[System.Serializable]
public class locomotionControlTwo : MonoBehaviour {
  //locomotion controlling the animator for the player
  private Animator anim;
  
  private GameObject playerObject;
  private Transform playerTransform;
  private Transform runTargetTransform;
  private Transform playerForwardTransform;
  
  //for the demo scene
  public GameObject dummyJoystick;
  public GameObject dummyDpad;
  //character model parents
  public GameObject joystick;
  public GameObject dpad;
  //FingerUI GameObjects
  public GameObject joystickControl;
  public GameObject dpadControl;
  public GameObject sliceButtonHighLOD;
  public GameObject sliceButtonLowLOD;
  
  //animator variables
  private int speedParameter;
  private int directionParameter;
  private int stopParameter;
  private int flipBackParameter;
  private int plantRightParameter;
  private int plantLeftParameter;
  private int wrongFootRightParameter;
  private int wrongFootLeftParameter;
  private int plantRightEndTransition;
  private int plantLeftEndTransition;
  private int wrongFootRightEndTransition;
  private int wrongFootLeftEndTransition;
  private int flipBackRightEndTransition;
  private int flipBackLeftEndTransition;
  private int locoRightState;
  private int locoLeftState;
  private int idleState;
  private int idleIntensityParameter;
  private AnimatorTransitionInfo baseLayerTransition;
  private AnimatorStateInfo baseLayerState;
  private int runBackParameter;
  
  //for the controlling
  private float playerSpeed;
  private float angleToTarget; 
  private float playerDirection;
  public float[] speedArray;
  private int speedArrayLength;
  private int speedArrayCount;
  private float playerSpeedAverage;
  public float[] directionArray;
  private int directionArrayLength;
  private int directionArrayCount;
  private float playerDirectionAverage;
  private float slowDownFactor = 3;
  private float updateTimer;
  private float distanceToTarget;
  private float runThreshold = 0.5f;
  private float angleToRunTarget;
  private float idleCalc;
  
  public GameObject debugOnScreen2;
  
  //for the strokes
  public bool strokeOverride;
  //this bool deals with the player trying to constantly readjust
  //very subtly while avenging for the same space
  public bool metTarget;
  //bool to make sure we arent constanty updating while in a stroke transition
  public bool stopUpdating;
  public bool calcedYet;
  
  //bool for the idle
  public bool returningIdle;
  
  public bool disableAnimatorUpdates;
  public bool pointOn;
  public bool preventJerkyTransitions;
  //to prevent a constant update of the player speed and
  //direction - happens for the strokes in first person
  //and forehand and backhands on targeting
  private bool playerRegistered;
  //checks to see if we need a reaction idle for player after a stroke
  public bool needReactionIdle;
  private bool gamePaused;
  private bool needAnimatorUpdate;
  //for surface influence over footstep sounds
  //fired by the surface scripts touched
  private bool isClay;
  private bool isGrass;
  //speeding up of asset control for getting skills
  private int lobGetSkill = 1;
  public float analogX;
  public float analogY;
  
  public PlayMakerFSM footSqueakFSM;
  private PlayMakerFSM assetControlFSM;
  private strokeControl strokesScript;

  public VCAnalogJoystickPlaymakerUpdater joystickScript;
  private string footSqueakString;
 
 /// <summary>
 /// The objects tagged playerStrokes and assetControl must exist when this runs, because both
 /// lookups are used with no null check.
 /// </summary>
 public void Awake() {
   strokesScript = (strokeControl) GameObject.FindWithTag ("playerStrokes").GetComponent (typeof(strokeControl));
   //tell playmaker fsm which randomSqueak to fire
   footSqueakString = "randomSqueak";
   //asset control FSM, told when the player is registered
   assetControlFSM = (PlayMakerFSM) GameObject.FindWithTag ("assetControl").GetComponent(typeof(PlayMakerFSM));
 }
 
 /// <summary>
 /// speedArray and directionArray are set in the Inspector. If either is empty, the averages divide
 /// by zero and the first ring-buffer write throws.
 /// </summary>
 public void Start () {
   //get the length of the speed and direction arrays
   speedArrayLength = speedArray.Length;
   directionArrayLength = directionArray.Length;
   
   //for winter hard court (clay)
   int tournamentIndex = PlayerPrefs.GetInt("matchIndex");
   int surfaceTournamentIndex = PlayerPrefs.GetInt("player1currentTournament");
    // The surface flags only mute the foot squeak in footSqueak. On a hard court both stay false.
    if (tournamentIndex == 4) {
      isClay = true;
    } else if (tournamentIndex == 100) {
      if (surfaceTournamentIndex == 8 || surfaceTournamentIndex == 14) {
        isGrass = true;
      } else if (surfaceTournamentIndex == 10 || surfaceTournamentIndex == 11 || surfaceTournamentIndex == 13) {
        isClay = true;
      }
    }
 }
 
 public void Update () {
   float magnitude = 0;
   // Until registerPlayer sets this flag, anim and the transforms are null, so the whole frame is
   // skipped.
   if (playerRegistered) {
    // Only the position is copied, so the forward transform keeps the rotation it was given at
    // registration.
    playerForwardTransform.position = playerTransform.position;
    analogX = joystickScript.axis.x;
    analogY = joystickScript.axis.y;
     //the forward transform will be used to measure the distance to a stroke target - and has a child with NavMesh Agent
     // this is to lose the up dowm motion of the player transform
     
     //we are in control at default
     if (!needReactionIdle) {
     // By default the joystick drives the player. With strokeOverride set, the player is steered
     // toward runTargetTransform instead.
     if (!strokeOverride) {
      // Clearing metTarget here means the next stroke run starts with the smaller arrival
      // threshold.
      metTarget = false;
      //tell animator to start using stop state
      if (analogX == 0 && analogY == 0) {
        // getIdle waits one frame, so the idleCalc written below is the value from the previous
        // call.
        StartCoroutine (getIdle());
        //allow for joystick input again 
        if (!disableAnimatorUpdates) {
          if (lobGetSkill == 1) anim.SetBool("runBack", false);
          anim.SetFloat(idleIntensityParameter, idleCalc);
          anim.SetBool(stopParameter, true);
        }
        // Zeroing the speed, the direction, their buffers and averages keeps a plant or flip-back
        // from firing off stale running data on the first frames of new input.
        playerSpeed = 0;
        playerDirection = 0;
        resetArrays();
        
      } else {
        if (!disableAnimatorUpdates) anim.SetBool(stopParameter, false);
        
        //vector 2 and its magnitude are neat as magnitude gives a value between 0 and 1
        magnitude = new Vector2(analogX, analogY).magnitude;
        //we need negative speed for going backwards on the joystick
     
        if (pointOn) {
          // With pointOn, a half tilt already gives full speed: for example, magnitude 0.8 becomes
          // 1.0. Backward speed is mirrored down to -1.
          if (analogY >= 0) {
            playerSpeed = Mathf.Clamp(1.25f * magnitude, 0f, 1f);
          } else if (analogY < 0) {
            playerSpeed = Mathf.Clamp(1.25f * -magnitude, -1f, 0f);
          }
        } else {
          // With pointOn off, forward speed is capped at 0.7 and backward speed at -0.45.
          if (analogY >= 0) {
            playerSpeed = Mathf.Clamp(magnitude, 0f, 0.7f);
          } else if (analogY < 0) {
            playerSpeed = Mathf.Clamp(-magnitude, -0.45f, 0f);
          }
        }
        
        
        // This is the angle from straight up on the stick, from 0 to 180 degrees. Directions past
        // 90 fold back, so 135 degrees gives 0.5, the same as 45 degrees.
        angleToTarget = Vector3.Angle(new Vector3(0, 1, 0), new Vector3(analogX, analogY, 0));
  
        if (analogX >= 0) {
          if (angleToTarget <= 90) {
            playerDirection = (angleToTarget/90);
          } else {
            playerDirection = (180 - angleToTarget)/90;
          }
          // analogX cannot be 0 on this path unless analogY is nonzero. Pushing straight up or
          // down gives a tiny positive direction instead of exactly 0.
          if (analogX == 0) playerDirection = 0.01f;
        } else if (analogX < 0) {
          
          if (angleToTarget <= 90) {
            playerDirection = (-(angleToTarget/90));
          } else {
            playerDirection = (-(180 - angleToTarget)/90);
          }
          
          // This assignment never runs, because this branch needs analogX < 0.
          if (analogX == 0) playerDirection = -0.01f;
        }
      /////////////////////////////////////////////////////////////////
        if (analogX != 0 && analogY != 0 && !preventJerkyTransitions) {
          //lead leg adjusting based on player speed and direction - these are the plant states
          if (playerSpeedAverage > 0.3f) {
            // Pulling back while running fast and mostly straight triggers a turn-around. Each
            // trigger is set true here and cleared by its coroutine a frame or two later.
            if (analogY <= 0 && playerDirectionAverage <= 0.6f && playerDirectionAverage >= -0.6f) { //flip back from player speed and direction
              if (!disableAnimatorUpdates) anim.SetBool(flipBackParameter, true);
              StartCoroutine (resetTurnAround());
            }
            // The averaged direction is to the right but the stick is now left, so the player
            // plants the right foot to change direction.
            if (playerDirectionAverage > 0 && analogX < 0) { //players going forward to their right while running
              if (!disableAnimatorUpdates) anim.SetBool (plantRightParameter, true);
              StartCoroutine (resetPlantRight());
            }
            if (playerDirectionAverage < 0 && analogX > 0) { //players going forward to their left while running
              if (!disableAnimatorUpdates) anim.SetBool (plantLeftParameter, true);
              StartCoroutine (resetPlantLeft());
            }
 
          }
        }
      /////////////////////////////////////////////////////////////////
      }
      
      // The circular buffer wraps at its length. The average is taken over the whole array, so the
      // slots that are still zero at the start pull it toward 0.
      speedArray[speedArrayCount] = playerSpeed;
      speedArrayCount++;
      if (speedArrayCount >= speedArrayLength) speedArrayCount = 0;
      StartCoroutine(getSpeedAverage());
      
      directionArray[directionArrayCount] = playerDirection;
      directionArrayCount++;
      if (directionArrayCount >= directionArrayLength) directionArrayCount = 0;
      StartCoroutine(getDirectionAverage());
      
      if (!disableAnimatorUpdates) {
        anim.SetFloat (speedParameter, playerSpeed);
        anim.SetFloat (directionParameter, playerDirection);
      }
     } else {
        distanceToTarget = Vector3.Distance(playerForwardTransform.position, runTargetTransform.position);
        // Hysteresis: the player starts running at 0.5 units away, but once the target has been
        // met, only a gap of 0.75 or more restarts the run. This stops small constant
        // readjustments.
        if ((distanceToTarget >= runThreshold && !metTarget) || (distanceToTarget >= 1.5f*runThreshold && metTarget)) { 
          if (!disableAnimatorUpdates) anim.SetBool(stopParameter, false);
          getSpeedAndDirection();
          if (playerSpeed > 0) {
            // Speed grows with distance: for example, 1.5 units divided by 3 gives 0.5, capped at
            // 1. The sign from getSpeedAndDirection is kept.
            playerSpeed = Mathf.Clamp(distanceToTarget/slowDownFactor, 0f, 1f); 
          } else {
            playerSpeed = Mathf.Clamp(-1*(distanceToTarget/slowDownFactor), -1f, 0f);
          }

          speedArray[speedArrayCount] = playerSpeed;
          speedArrayCount++;
          if (speedArrayCount >= speedArrayLength) speedArrayCount = 0;
          StartCoroutine(getSpeedAverage());
          
          directionArray[directionArrayCount] = playerDirection;
          directionArrayCount++;
          if (directionArrayCount >= directionArrayLength) directionArrayCount = 0;
          StartCoroutine(getDirectionAverage());
          
          //if your backstrokes are speeded up, apply a run back
          if (lobGetSkill == 1) {
            // runBack needs a near full-speed backward average and a roughly straight direction.
            // It is set even while disableAnimatorUpdates is true.
            if (playerSpeedAverage < -0.98f && Mathf.Abs(playerDirection) < 0.51f) {
              anim.SetBool("runBack", true);
            } else {
              anim.SetBool("runBack", false);
            }
          }
          
          //wrong footednesss animation bool controls 
          if (playerDirectionAverage < -0.5f && playerDirection > 0.5f) {
            if (playerSpeed > 0.3f || playerSpeed < -0.3f) {
              if (!disableAnimatorUpdates) anim.SetBool(wrongFootRightParameter, true);
              StartCoroutine (resetWrongFootRight());
              debug ();
            }
          }
          
          if (playerDirectionAverage > 0.5f && playerDirection < -0.5f) {
            if (playerSpeed > 0.3f || playerSpeed < -0.3f) {
              if (!disableAnimatorUpdates) anim.SetBool(wrongFootLeftParameter, true);
              StartCoroutine (resetWrongFootLeft());
              debug ();            
            }
          }
          
          
          baseLayerState = anim.GetCurrentAnimatorStateInfo(0);
         
          // Speed and direction are only pushed while in idle or plain locomotion, so a plant or
          // flip-back clip is not disturbed mid-move.
          if (baseLayerState.nameHash == idleState || baseLayerState.nameHash == locoRightState || baseLayerState.nameHash == locoLeftState) { 
            if (!stopUpdating || !calcedYet) {
              if (!disableAnimatorUpdates && distanceToTarget >= 1.5f*runThreshold) {
                anim.SetFloat (speedParameter, playerSpeed);
                anim.SetFloat (directionParameter, playerDirection);
              }
            }
          }
          //need calced yet for when we are moving to a new target but haven't initialized the animator parameters yet,
          //this way the second we start a new parameter, it takes over
          //instead of waiting for the transition to end
          baseLayerTransition = anim.GetAnimatorTransitionInfo(0);
          
          // When any plant, wrong-foot or flip-back clip ends, calcedYet is reset and
          // strokeControl is asked to reset the stroke.
          if (baseLayerTransition.nameHash == plantRightEndTransition ||
          baseLayerTransition.nameHash == plantLeftEndTransition ||
          baseLayerTransition.nameHash == wrongFootRightEndTransition ||
          baseLayerTransition.nameHash == wrongFootLeftEndTransition ||
          baseLayerTransition.nameHash == flipBackRightEndTransition ||
          baseLayerTransition.nameHash == flipBackLeftEndTransition) {
            calcedYet = false;
            StartCoroutine(strokesScript.resetStroke());
          }
        } else {
          StartCoroutine(getIdle());
          // The stop pose is only shown when the stick is released. Otherwise the last blend
          // values stay in place.
          if (!disableAnimatorUpdates && analogX == 0 && analogY == 0) {
            anim.SetFloat(idleIntensityParameter, idleCalc);
            anim.SetBool(stopParameter, true);
          }
          metTarget = true;
        }
     }
     } else {
      //if the player is doing a reaction idle after a stroke
       StartCoroutine (getIdle());
       anim.SetFloat(idleIntensityParameter, idleCalc);
       anim.SetBool(stopParameter, true);
       metTarget = true;
     }
   //get the footsqueak
    if (anim.IsInTransition(0)) {
      if (magnitude > 0.5f && pointOn) StartCoroutine (footSqueak());
    }
    //get the platyfooted sound
    StartCoroutine (footstepAudio());
    //send to strokesScript for crossover
    strokesScript.analogX = analogX;
    strokesScript.analogY = analogY;
  }
 }
 
 /// <summary>
 /// This waits one frame, then sets pitch and volume from the rigidbody speed. For example, a speed
 /// of 2 gives pitch 1.2 and volume 0.1.
 /// </summary>
 public IEnumerator footstepAudio() {
  yield return null;
  float playerVelocity = playerObject.rigidbody.velocity.magnitude;
  //turn off when not moving much - idle range is 1.088
  if (playerVelocity > 1.1f && !gamePaused) {
  if (!audio.isPlaying) audio.Play ();
    audio.pitch = Mathf.Clamp(playerVelocity*0.6f, 0.8f, 1.5f);
    audio.volume = Mathf.Clamp(playerVelocity*.05f, 0f, .1f);
  } else {
    audio.Pause ();
  }
 }
 
 public void pauseFootstepAudio() {
   // Muting here and setting gamePaused stops the next footstepAudio from playing again. The
   // volume is set again on the first frame after unpause.
   audio.volume = 0f;
   gamePaused = true;
 }
 
 public void unpauseFootstepAudio() {
   gamePaused = false;
 }

  /// <summary>
  /// returningIdle takes priority over anything else. Otherwise idleCalc is 0.5 when the player is
  /// within 8 units of z = 0, and 0 when farther away.
  /// </summary>
  public IEnumerator getIdle() {
    yield return null;
      if (!returningIdle) {
        if (Mathf.Abs(playerForwardTransform.position.z) < 8) {
          idleCalc = 0.5f;
        } else {
          idleCalc = 0f;
        }
      } else if (returningIdle) {
        idleCalc = 1f;
      }
  }
 
 /// <summary>
 /// The sign of the speed depends on the court side. On either side, a target farther from the net
 /// than the player gives negative speed, meaning the player runs backwards. At exactly z = 0 the
 /// speed stays positive.
 /// </summary>
 public void getSpeedAndDirection() {
      playerSpeed = Mathf.Clamp(distanceToTarget/slowDownFactor, 0f, 1f);
      if (playerTransform.position.z < 0) {
        // On the near side (z < 0), a target with a lower z is farther from the net.
        if (runTargetTransform.position.z < playerForwardTransform.position.z) playerSpeed *= -1;
      } else if (playerTransform.position.z > 0) {
        if (runTargetTransform.position.z > playerForwardTransform.position.z) playerSpeed *= -1;
      }
      //calculate angle to run target
      Vector3 relative = runTargetTransform.position - playerForwardTransform.position;
      // This angle is measured against the forward transform's facing, so the rotation copied in
      // registerPlayer sets what "forward" means.
      angleToRunTarget = Vector3.Angle(playerForwardTransform.forward, relative);
      //calculate the direction the player needs to run to - left or right
      if (Vector3.Dot(relative, playerForwardTransform.right) >= 0) { //player going forward to their right
          if (angleToRunTarget <= 90) {
            playerDirection = (angleToRunTarget/90);
          } else {
            playerDirection = (180 - angleToRunTarget)/90;
          }
      } else if (Vector3.Dot(relative, playerForwardTransform.right) < 0) { //player going forward to their left
          if (angleToRunTarget <= 90) {
            playerDirection = (-(angleToRunTarget/90));
          } else {
            playerDirection = (-(180 - angleToRunTarget)/90);
          }
      }
  }
  
  public IEnumerator footSqueak () {
    yield return null;
    //set randomSqueak string as a state in the music playmakerFSM
   if (!isClay && !isGrass) footSqueakFSM.Fsm.Event(footSqueakString);
  }
  
  public IEnumerator getSpeedAverage() {
    yield return null;
    var i = 0;
    var sum = 0f;
    for (i = 0; i < speedArrayLength; i++) {
      sum = speedArray[i] + sum;
    }
    playerSpeedAverage = sum / speedArrayLength;
  }
  
  public IEnumerator resetTurnAround() {
    yield return null;
    if (!disableAnimatorUpdates) anim.SetBool(flipBackParameter, false);
  }
  
  public IEnumerator resetPlantRight() {
    yield return null;
    yield return null;
    if (!disableAnimatorUpdates) anim.SetBool(plantRightParameter, false);
  }
  
  public IEnumerator resetPlantLeft() {
    yield return null;
    yield return null;
    if (!disableAnimatorUpdates) anim.SetBool(plantLeftParameter, false);
  }
  
  public IEnumerator resetWrongFootRight() {
    yield return null;
    yield return null;
    if (!disableAnimatorUpdates) anim.SetBool(wrongFootRightParameter, false);
  }
  
  public IEnumerator resetWrongFootLeft() {
    yield return null;
    yield return null;
    if (!disableAnimatorUpdates) anim.SetBool(wrongFootLeftParameter, false);
  }
  
    public IEnumerator getDirectionAverage() {
    yield return null;
    var i = 0;
    var sum = 0f;
    for (i = 0; i < directionArrayLength; i++) {
      sum = directionArray[i] + sum;
    }
    playerDirectionAverage = sum / directionArrayLength;
  }
  
  public void resetArrays() {
    var i = 0;
    for (i = 0; i < directionArrayLength; i++) {
      directionArray[i] = 0;
    }
    var j = 0;
    for (j = 0; j < speedArrayLength; j++) {
      speedArray[j] = 0;
    }
    playerDirectionAverage = 0;
    playerSpeedAverage = 0;
}

  public void idlePlayer() {
    if (!disableAnimatorUpdates) anim.SetBool(stopParameter, true);
  }
  
  //right after the analog joystick is registered, this will set the player
  public void registerPlayer() {
    playerObject = GameObject.FindWithTag("Player");
    anim = (Animator) playerObject.GetComponent(typeof(Animator));
   
   playerTransform = playerObject.transform;
   //the run target is an object that the player will run to for positioning for the next stroke
   //and the animations - based on the ball velocity, it will also prepare the player
   runTargetTransform = GameObject.FindWithTag("runTarget").transform;
   
   //same goes for the player forward transform, except it will track where the player should go
   //does not change with their vertical transform on the terrain
   playerForwardTransform = GameObject.FindWithTag("playerForward").transform;
   // The forward transform copies the player's heading once. Later calls to Update copy only the
   // position.
   playerForwardTransform.localEulerAngles = playerTransform.localEulerAngles;

   //the run target needs to start where the player is
   runTargetTransform.position = playerTransform.position;
   
   //animator variables
   speedParameter = Animator.StringToHash("speed");
   directionParameter = Animator.StringToHash("direction");
   stopParameter = Animator.StringToHash("stop");
   flipBackParameter = Animator.StringToHash("flipBack");
   plantRightParameter = Animator.StringToHash("plantRight");
   plantLeftParameter = Animator.StringToHash("plantLeft");
   wrongFootRightParameter = Animator.StringToHash("wrongFootRight");
   wrongFootLeftParameter = Animator.StringToHash("wrongFootLeft");
   idleIntensityParameter = Animator.StringToHash("idleSetting");
   // These transition hashes must match the controller's state names exactly, or the end of the
   // clip is never detected.
   plantRightEndTransition = Animator.StringToHash("Base Layer.plantsRight -> Base Layer.LocomotionLeft");
   plantLeftEndTransition = Animator.StringToHash("Base Layer.plantsLeft -> Base Layer.LocomotionRight");
   wrongFootRightEndTransition = Animator.StringToHash("Base Layer.wrongFootRight -> Base Layer.LocomotionRight");
   wrongFootLeftEndTransition = Animator.StringToHash("Base Layer.wrongFootLeft -> Base Layer.LocomotionLeft");
   flipBackRightEndTransition = Animator.StringToHash("Base Layer.flipBackRight -> Base Layer.LocomotionRight");
   flipBackLeftEndTransition = Animator.StringToHash("Base Layer.flipBackLeft -> Base Layer.LocomotionLeft");
   locoRightState = Animator.StringToHash("Base Layer.LocomotionRight");
   locoLeftState = Animator.StringToHash("Base Layer.LocomotionLeft");
   idleState = Animator.StringToHash("Base Layer.idle");
   runBackParameter = Animator.StringToHash ("runBack");
    
   playerRegistered = true;
   
   //okay the player is here so we need to let assetControl know
   assetControlFSM.Fsm.Event("locomotionRegisteredPlayer");
   
  }
  
    public void activateDummyControls () {
      // controlsIndex 0 selects the joystick and 1 selects the d-pad. Any other value changes
      // nothing.
      int controlsPreference = PlayerPrefs.GetInt("controlsIndex");
      if (controlsPreference == 0) {
        dummyDpad.SetActive(false);
        dummyJoystick.SetActive(true);
      } else if (controlsPreference == 1) {
        dummyDpad.SetActive(true);
        dummyJoystick.SetActive(false);
      }
    }
    
    public void activateActualControls() {
      int controlsPreference = PlayerPrefs.GetInt("controlsIndex");
      if (controlsPreference == 0) {
        dpadControl.SetActive(false);
        dpad.SetActive(false);
        joystick.SetActive(true);
        joystickControl.SetActive(true);
        // joystickScript is only set here, so Update depends on this having run with index 0 or 1.
        joystickScript = (VCAnalogJoystickPlaymakerUpdater) joystickControl.GetComponent(typeof(VCAnalogJoystickPlaymakerUpdater));
      } else if (controlsPreference == 1) {
        joystickControl.SetActive(false);
        joystick.SetActive(false);
        dpad.SetActive(true);
        dpadControl.SetActive(true);
        joystickScript = (VCAnalogJoystickPlaymakerUpdater) dpadControl.GetComponent(typeof(VCAnalogJoystickPlaymakerUpdater));
      }
    }
    
    public void hideSliceButton() {
      sliceButtonHighLOD.SetActive(false);
      sliceButtonLowLOD.SetActive(false);
    }
    
    public IEnumerator showSliceButton() {
      sliceButtonHighLOD.SetActive(true);
      // The button starts at a tenth of its scale. Three frames are waited before the scaleIn
      // event, so the FSM is active when the event arrives.
      sliceButtonHighLOD.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
      yield return null;
      yield return null;
      yield return null;
      PlayMakerFSM sliceFSM = (PlayMakerFSM) sliceButtonHighLOD.GetComponent(typeof(PlayMakerFSM));
      sliceFSM.Fsm.Event("scaleIn");
      sliceButtonLowLOD.SetActive(false);
    }
    
    
    public void updateDirectionParameter() {
      anim.SetFloat (directionParameter, playerDirection);
    }
  
  public void debug() {
    
  }
    
}
