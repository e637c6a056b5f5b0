using UnityEngine;
using System.Collections;

/// <summary>
/// A standalone version of locomotion that finds the player in Awake and always writes to the
/// Animator. There is no registration step and no disable flag.
/// </summary>
[System.Serializable]
public class locomotionControlTwo_copy : MonoBehaviour {
  //Locomotion play mode uses this script to simply let the player move
  //it takes the direction and speed of the virtual controls
  //and updates the player animations accordingly
  //this is a script only used by Locomotion, because it is just a "pasted" greater version
  //of locomotionControlTwo
  
  //PARAMETER SETUP
  //for updating parameters INSIDE THE CONTROL, independently of other scripts
  private Animator anim;
  
  private GameObject playerObject;
  private Transform playerTransform;
  private GameObject runTargetObject;
  private Transform runTargetTransform;
  private GameObject playerForwardObject;
  private Transform playerForwardTransform;
  
  //animator IDs
  //for passing to the integer parameters form this script
  private int speedParameter;
  private int directionParameter;
  private int stopParameter;
  private int flipBackParameter;
  private int plantRightParameter;
  private int plantLeftParameter;
  public int plantRightEndTransition;
  public int plantLeftEndTransition;
  public int locoRightState;
  public int locoLeftState;
  public int idleState;
  private AnimatorTransitionInfo baseLayerTransition;
  private AnimatorStateInfo baseLayerState;
  
  //for controlling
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
  private float footPlantSpeed;
  private float distanceToTarget;
  private float speedFactor = 3;
  private float runThreshold = 0.5f;
  private float angleToRunTarget;
  
  //debugging
  public GameObject debugOnScreen2;
  
  //for the strokes
  public bool strokeOverride;
  private bool footPlant;
  
  //for the dpad
  public float analogX;
  public float analogY;
  
  public PlayMakerFSM footSqueakFSM;
  private strokeControl strokesScript;
 
 public void Awake() {
   //Setup Animator parameters

   //player Object and animator

   playerObject = GameObject.FindWithTag("Player");
   anim = (Animator) playerObject.GetComponent(typeof(Animator));
   
   //the player forward transform will be used to measure the distance to a stroke target - and has a child with NavMesh Agent
   playerTransform = playerObject.transform;
   
   //the run target is an object that the player will run to for positioning for the next stroke
   //and the animations - based on the ball velocity, it will also prepare the player
   runTargetObject = GameObject.FindWithTag("runTarget");
   runTargetTransform = runTargetObject.transform;
   
   //same goes for the player forward transform, except it will track where the player should go
   //does not change with their vertical transform on the terrain
   playerForwardObject = GameObject.FindWithTag("playerForward");
   playerForwardTransform = playerForwardObject.transform;

   
   //animator variables
   speedParameter = Animator.StringToHash("speed");
   directionParameter = Animator.StringToHash("direction");
   stopParameter = Animator.StringToHash("stop");
   flipBackParameter = Animator.StringToHash("flipBack");
   plantRightParameter = Animator.StringToHash("plantRight");
   plantLeftParameter = Animator.StringToHash("plantLeft");
   plantRightEndTransition = Animator.StringToHash("Base Layer.plantsRight -> Base Layer.LocomotionLeft");
   plantLeftEndTransition = Animator.StringToHash("Base Layer.plantsLeft -> Base Layer.LocomotionRight");
   locoRightState = Animator.StringToHash("Base Layer.LocomotionRight");
   locoLeftState = Animator.StringToHash("Base Layer.LocomotionLeft");
   idleState = Animator.StringToHash("Base Layer.idle");
   
   strokesScript = (strokeControl) GameObject.FindWithTag ("playerStrokes").GetComponent (typeof(strokeControl));
 }
 
 public void Start () {
   //get the length of the speed and direction arrays
   speedArrayLength = speedArray.Length;
   directionArrayLength = directionArray.Length;
   
   //runTarget is reuseable per point - we need to start at the player
   runTargetTransform.position = playerTransform.position;
 }
 
 public void Update () {
   //the forward transform will be used to measure the distance to a stroke target - and has a child with NavMesh Agent
   // this is to lose the up dowm motion of the player transform
   playerForwardTransform.position = playerTransform.position;
   
   //we are in control at default
   float magnitude = 0;
   Vector3 relative;
   if (!strokeOverride) {
    //tell animator to start using stop state
    if (analogX == 0 && analogY == 0) {
      anim.SetBool(stopParameter, true);
      footPlant = false;
    } else {
      anim.SetBool(stopParameter, false);
      //set speed based on dpad magnitude
      //it's simpler to do that using the Vector2 magnitude output than other calculations
      magnitude = new Vector2(analogX, analogY).magnitude;
      //vector 2 and its magnitude are neat as magnitude gives a value between 0 and 1
      //we need negative speed for going backwards on the joystick
      if (analogY > 0) {
        playerSpeed = magnitude;
      } else {
        playerSpeed = -magnitude;
      }
      
      //by comparing a normalized "idle" vector as a reference, we get the angle between the two
      //orienting the dpad forward makes this idle vector Vector3(0, 1, 0) for a normalized front facing vector
      //this is useful for getting the angle between the idle vector and the dpad position relatively 
      angleToTarget = Vector3.Angle(new Vector3(0, 1, 0), new Vector3(analogX, analogY, 0));
      //now that we have this angle, we need to convert it to a value between (-1, 1)
      //based on this angle, we will know how much the control is in a direction for blendtree
      //great explaination here: http://answers.unity3d.com/questions/415150/angle-between-player-velocity-and-target-direction.html
  
      //if we are to the right on the dpad
      if (analogX > 0) {
        if (angleToTarget < 90) {
          playerDirection = (angleToTarget/90);
        } else {
          playerDirection = (180 - angleToTarget)/90;
        }
        //idle 
        if (analogX == 0) playerDirection = 0.01f;
      } else {
        
        if (angleToTarget < 90) {
          playerDirection = (-(angleToTarget/90));
        } else {
          playerDirection = (-(180 - angleToTarget)/90);
        }
        
        //idle 
        if (analogX == 0) playerDirection = -0.01f;
      }
    /////////////////////////////////////////////////////////////////
      //since the speed and direction are smoothed over the speed and direction arrays
      //we need to update the direction averages over those arrays.
      //so lets check direction - if the player has been accelerating away
      //say, to the left - we need to give lead foot cues so he "plants" the left foot
      //to do this we need to be moving fast at least
      if (playerSpeedAverage > 0.3f) {

        if (analogY < 0 && playerDirectionAverage < 0.6f && playerDirectionAverage > -0.6f) { //flip back from player speed and direction
          anim.SetBool(flipBackParameter, true);
          StartCoroutine (resetTurnAround());
        }

        // Releasing the stick to the center (analogX = 0) also counts as a reversal, so a plant
        // can fire on release.
        if (playerDirectionAverage > 0 && analogX <= 0) { //players going forward to their right while running
          anim.SetBool (plantRightParameter, true);
          footPlant = true;
          StartCoroutine (resetPlantRight());
        } else if (playerDirectionAverage < 0 && analogX >= 0) { //players going forward to their left while running
          anim.SetBool (plantLeftParameter, true);
          footPlant = true;
          StartCoroutine (resetPlantLeft());
        }

      } else if (playerSpeedAverage < -0.3f) { //playerSpeedAverage is negative - the player is running backwards
        
        if (playerDirectionAverage > 0 && analogX <= 0) { //player is running backwards and turning to their right
          anim.SetBool(plantRightParameter, true);
          footPlant = true;
          StartCoroutine (resetPlantRight());
        } else if (playerDirectionAverage < 0 && analogX >= 0) { //player is running backwards and turning to their left
          anim.SetBool (plantLeftParameter, true);
          footPlant = true;
          StartCoroutine (resetPlantLeft());
        }
        
     }
    /////////////////////////////////////////////////////////////////
    }
    
    //assign speed and direction variable to speed arrays for smoothing out jerky dpad movements
    //will use the smoothed out calced averages from these arrays to get cleaner acceleration
    //and cleaner character animations
    speedArray[speedArrayCount] = playerSpeed;
    speedArrayCount++;
    if (speedArrayCount >= speedArrayLength) speedArrayCount = 0;
    StartCoroutine(getSpeedAverage());
    
    directionArray[directionArrayCount] = playerDirection;
    directionArrayCount++;
    if (directionArrayCount >= directionArrayLength) directionArrayCount = 0;
    StartCoroutine(getDirectionAverage());
    
    //update locomotion blend tree
    anim.SetFloat (speedParameter, playerSpeed);
    anim.SetFloat (directionParameter, playerDirection);
   } else {
    distanceToTarget = Vector3.Distance(playerForwardTransform.position, runTargetTransform.position);
      if (distanceToTarget > runThreshold) { 
        anim.SetBool(stopParameter, false);

        //since we are setting these animation values manually for the player
        //we can set when a player should move differently
        //the speed follows the distance away from the target, kept between 0.2 and 1
        playerSpeed = distanceToTarget/1.35f;
        if (playerSpeed > 1) {
          playerSpeed = 1;
        } else if (playerSpeed < 0.2f) {
          playerSpeed = 0.2f;
        }

        //get the facing angle based on the target positional differences
        //between where the target is and where the agent is pointing where the contact point is on left /right axis
        //calculate angle to run target
        
        relative = runTargetTransform.position - playerForwardTransform.position;
        angleToRunTarget = Vector3.Angle(playerForwardTransform.forward, relative);

        //convert this to a value between -1 and 1, a target behind the player makes the speed negative
        if (Vector3.Dot(relative, playerForwardTransform.right) > 0) { //target to the player's right
            if (angleToRunTarget < 90) {
              playerDirection = (angleToRunTarget/90);
            } else {
              playerDirection = (180 - angleToRunTarget)/90;
              // Past 90 degrees the target is behind the player, so the speed is negated to run
              // backwards.
              playerSpeed *= -1;
            }
        } else if (Vector3.Dot(relative, playerForwardTransform.right) <= 0) { //target to the player's left
            if (angleToRunTarget < 90) {
              playerDirection = (-(angleToRunTarget/90));
            } else {
              playerDirection = (-(180 - angleToRunTarget)/90);
              playerSpeed = -playerSpeed;
            }
        }
        
        // While a plant is playing, the speed is frozen at the value captured in resetPlant. The
        // plant ends at its end transition or when the Animator reaches idle.
        if (footPlant) {
          playerSpeed = footPlantSpeed;
          //check for when the player plants his foot 
          //and get rid of the footplant to let the locomotion 
          //do its thing
          baseLayerTransition = anim.GetAnimatorTransitionInfo(0);
          baseLayerState = anim.GetCurrentAnimatorStateInfo(0);
          //foot plants have ended
          if (baseLayerTransition.nameHash == plantRightEndTransition || baseLayerTransition.nameHash == plantLeftEndTransition || baseLayerState.nameHash == idleState) footPlant = false;
        }
         
       //update locomotion blend tree
        anim.SetFloat (speedParameter, playerSpeed);
        anim.SetFloat (directionParameter, playerDirection);
      } else {
        anim.SetBool(stopParameter, true);
        footPlant = false;
      }
   }
   //get the footsqueak
    if (anim.IsInTransition(0)) {
      if (magnitude > 0.5f) StartCoroutine (footSqueak());
    }
    
    //send to strokesScript for crossover
    strokesScript.analogX = analogX;
    strokesScript.analogY = analogY;
 }
  
  public IEnumerator footSqueak () {
    yield return null;
    //set randomSqueak string as a state in the music playmakerFSM
    footSqueakFSM.Fsm.Event("randomSqueak");
  }
  
  public IEnumerator getSpeedAverage() {
    //averages all the speed in the speedArray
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
    anim.SetBool(flipBackParameter, false);
  }
  
  public IEnumerator resetPlantRight() {
    yield return null;
    // The speed is captured one frame after the trigger. The strokeOverride branch then holds this
    // value until the plant ends.
    footPlantSpeed = playerSpeed;
    anim.SetBool(plantRightParameter, false);
  }
  
  public IEnumerator resetPlantLeft() {
    yield return null;
    footPlantSpeed = playerSpeed;
    anim.SetBool(plantLeftParameter, false);
  }
  
    public IEnumerator getDirectionAverage() {
    //averages all the directions in the directionArray
    yield return null;
    var i = 0;
    var sum = 0f;
    for (i = 0; i < directionArrayLength; i++) {
      sum = directionArray[i] + sum;
    }
    playerDirectionAverage = sum / directionArrayLength;
  }
    
}
