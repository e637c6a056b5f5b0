/*
 * Drives a player character's Animator from either an analog stick or a run target, and also plays
 * footstep audio. Update does nothing until registerPlayer finds the tagged player, run target and
 * forward marker, hashes the Animator names and sets playerRegistered. Each frame it turns the
 * stick axes, or the target's position when strokeOverride is set, into a signed speed and a
 * direction from -1 to 1. It pushes both into ring buffers whose averages arrive one frame late
 * and decide when the plant, flip-back and wrong-foot bools fire; coroutines clear those bools a
 * frame or two later. Update reads joystickScript every registered frame, so
 * activateActualControls or the inspector must assign it first.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class locomotionControlTwo_copy4 : MonoBehaviour
{
		private Animator anim;
		private GameObject playerObject;
		private Transform playerTransform;
		private Transform runTargetTransform;
		private Transform playerForwardTransform;
		public GameObject dummyJoystick;
		public GameObject dummyDpad;
		public GameObject joystick;
		public GameObject dpad;
		public GameObject joystickControl;
		public GameObject dpadControl;
		/// <summary>
		/// Animator parameter hashes. They are filled by registerPlayer and are only valid after it
		/// has run.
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
		/// Hashes of the transitions that hand a plant, wrong-foot or flip-back clip back to
		/// locomotion. Update matches the current base-layer transition against them to know when a
		/// special move has finished.
		/// </summary>
		private int plantRightEndTransition;
		private int plantLeftEndTransition;
		private int wrongFootRightEndTransition;
		private int wrongFootLeftEndTransition;
		private int flipBackRightEndTransition;
		private int flipBackLeftEndTransition;
		/// <summary>
		/// In run-target mode, speed and direction are written to the Animator only while the base
		/// layer is in one of these states.
		/// </summary>
		private int locoRightState;
		private int locoLeftState;
		private int idleState;
		private AnimatorTransitionInfo baseLayerTransition;
		private AnimatorStateInfo baseLayerState;
		private float playerSpeed;
		private float angleToTarget;
		private float playerDirection;
		/// <summary>
		/// Ring buffer of recent speeds. Its inspector length, cached in Start, sets the averaging
		/// window, and speedArrayCount is the next slot to write.
		/// </summary>
		public float[] speedArray;
		private int speedArrayLength;
		private int speedArrayCount;
		private float playerSpeedAverage;
		/// <summary>
		/// Ring buffer of recent directions, handled the same way as speedArray.
		/// </summary>
		public float[] directionArray;
		private int directionArrayLength;
		private int directionArrayCount;
		private float playerDirectionAverage;
		/// <summary>
		/// Speed is distance divided by this and clamped to 1. A target 1.5 units away gives 0.5,
		/// and full speed needs 3 units.
		/// </summary>
		private float slowDownFactor = 3f;
		private float distanceToTarget;
		/// <summary>
		/// The run starts at 0.5 units, but once the target has been met it needs 0.75 units. The
		/// gap stops the player toggling between running and idle at the edge.
		/// </summary>
		private float runThreshold = 0.5f;
		private float angleToRunTarget;
		private float idleCalc;
		public GameObject debugOnScreen2;
		public bool strokeOverride;
		public bool metTarget;
		public bool stopUpdating;
		public bool calcedYet;
		public bool returningIdle;
		public bool disableAnimatorUpdates;
		public bool pointOn;
		public bool preventJerkyTransitions;
		private bool playerRegistered;
		public float analogX;
		public float analogY;
		public PlayMakerFSM footSqueakFSM;
		private PlayMakerFSM assetControlFSM;
		private strokeControl strokesScript;
		public VCAnalogJoystickPlaymakerUpdater joystickScript;
		private string footSqueakString;

		/// <summary>
		/// Both tags must exist in the scene, or the GetComponent call runs on a null object and
		/// Awake throws.
		/// </summary>
		public virtual void Awake ()
		{
				strokesScript = (strokeControl)GameObject.FindWithTag ("playerStrokes").GetComponent (typeof(strokeControl));
				footSqueakString = "randomSqueak";
				assetControlFSM = (PlayMakerFSM)GameObject.FindWithTag ("assetControl").GetComponent (typeof(PlayMakerFSM));
		}

		public virtual void Start ()
		{
				speedArrayLength = speedArray.Length;
				directionArrayLength = directionArray.Length;
		}

		public virtual void Update ()
		{
				// magn stays 0 in run-target mode and when the stick is released, so the foot
				// squeak check further down can only fire while the stick is held.
				float magn = 0;
				if (playerRegistered) {
						// Only the position is copied. The marker keeps the rotation set once in
						// registerPlayer, so getSpeedAndDirection measures angles against a fixed
						// heading.
						playerForwardTransform.position = playerTransform.position;
						analogX = joystickScript.axis.x;
						analogY = joystickScript.axis.y;
						if (!strokeOverride) {
								// Clearing this means run-target mode, when it resumes, uses the
								// shorter 0.5 start distance.
								metTarget = false;
								// An exact zero on both axes counts as released. Clearing the
								// speed, the direction, their buffers and averages stops a stale
								// run average from firing a plant or flip on the next touch.
								if (analogX == 0 && analogY == 0) {
										StartCoroutine (getIdle ());
										if (!disableAnimatorUpdates) {
												anim.SetFloat (idleIntensityParameter, idleCalc);
												anim.SetBool (stopParameter, true);
										}
										playerSpeed = 0;
										playerDirection = 0;
										resetArrays ();
								} else {
										if (!disableAnimatorUpdates) {
												anim.SetBool (stopParameter, false);
										}
										magn = new Vector2 (analogX, analogY).magnitude;
										// With pointOn, a factor of 1.25 reaches full speed at 0.8
										// deflection, so a magnitude of 0.6 gives 0.75. Without
										// it, forward speed is capped at 0.7 and backward speed at
										// -0.45.
										if (pointOn) {
												if (analogY >= 0) {
														playerSpeed = Mathf.Clamp ((1.25f * magn), 0, 1);
												} else {
														playerSpeed = Mathf.Clamp ((1.25f * -magn), -1, 0);
												}
										} else if (analogY >= 0) {
												playerSpeed = Mathf.Clamp (magn, 0, 0.7f);
										} else {
												playerSpeed = Mathf.Clamp (-magn, -0.45f, 0);
										}
										// This is the angle from straight up, from 0 to 180.
										// Folding it about 90 makes the direction measure sideways
										// share only. Stick (1,1) gives 45 and so 0.5; (1,-1)
										// gives 135, then (180-135)/90 = 0.5; full right gives 1.
										// The sign comes from X.
										angleToTarget = Vector3.Angle (new Vector3 (0, 1, 0), new Vector3 (analogX, analogY, 0));
										if (analogX >= 0) {
												if (angleToTarget <= 90) {
														playerDirection = (angleToTarget / 90);
												} else {
														playerDirection = ((180 - angleToTarget) / 90);
												}
												// A purely vertical stick would give 0 here, so the
												// direction is held slightly positive instead.
												if (analogX == 0) {
														playerDirection = 0.01f;
												}
										} else {
												if (angleToTarget <= 90) {
														playerDirection = -(angleToTarget / 90);
												} else {
														playerDirection = -((180 - angleToTarget) / 90);
												}
												if (analogX == 0) {
														playerDirection = -0.01f;
												}
										}
										// Triggers fire only while both axes are nonzero, jerky
										// transitions are not suppressed, and the average speed is
										// above 0.3. Because the averages trail the stick, a plant
										// fires when the recent lean was one way and the stick now
										// points the other way. A flip-back fires when the stick
										// is pulled down while the recent direction stayed within
										// ±0.6. A flip-back and a plant can both fire in the same
										// frame.
										if (analogX != 0 && analogY != 0 && !preventJerkyTransitions && !(playerSpeedAverage <= 0.3f)) {
												if (analogY <= 0 && (!(playerDirectionAverage > 0.6f) && !(playerDirectionAverage < -0.6f))) {
														if (!disableAnimatorUpdates) {
																anim.SetBool (flipBackParameter, true);
														}
														// The flip-back bool is cleared after one frame and
														// the plant bools after two, so they act as short
														// pulses.
														StartCoroutine (resetTurnAround ());
												}
												if (playerDirectionAverage > 0 && analogX < 0) {
														if (!disableAnimatorUpdates) {
																anim.SetBool (plantRightParameter, true);
														}
														StartCoroutine (resetPlantRight ());
												}
												if (playerDirectionAverage < 0 && analogX > 0) {
														if (!disableAnimatorUpdates) {
																anim.SetBool (plantLeftParameter, true);
														}
														StartCoroutine (resetPlantLeft ());
												}
										}
								}
								// The write slot wraps to 0 at the buffer length. The average is
								// recomputed by a coroutine on the next frame, so the trigger
								// checks always see values one frame old.
								speedArray [speedArrayCount] = playerSpeed;
								speedArrayCount++;
								if (speedArrayCount >= speedArrayLength) {
										speedArrayCount = 0;
								}
								StartCoroutine (getSpeedAverage ());
								directionArray [directionArrayCount] = playerDirection;
								directionArrayCount++;
								if (directionArrayCount >= directionArrayLength) {
										directionArrayCount = 0;
								}
								StartCoroutine (getDirectionAverage ());
								if (!disableAnimatorUpdates) {
										anim.SetFloat (speedParameter, playerSpeed);
										anim.SetFloat (directionParameter, playerDirection);
								}
						} else {
								// The distance is measured from the forward marker, which sits at
								// the player's position.
								distanceToTarget = Vector3.Distance (playerForwardTransform.position, runTargetTransform.position);
								if ((distanceToTarget >= runThreshold && !metTarget) || (distanceToTarget >= 1.5f * runThreshold && metTarget)) {
										if (!disableAnimatorUpdates) {
												anim.SetBool (stopParameter, false);
										}
										// getSpeedAndDirection picks the sign and the direction.
										// The speed is then recomputed with the same magnitude and
										// that sign kept, so a distance of 0.9 gives 0.3 or -0.3.
										getSpeedAndDirection ();
										if (playerSpeed > 0) {
												playerSpeed = Mathf.Clamp ((distanceToTarget / slowDownFactor), 0, 1);
										} else {
												playerSpeed = Mathf.Clamp ((-1 * (distanceToTarget / slowDownFactor)), -1, 0);
										}
										speedArray [speedArrayCount] = playerSpeed;
										speedArrayCount++;
										if (speedArrayCount >= speedArrayLength) {
												speedArrayCount = 0;
										}
										StartCoroutine (getSpeedAverage ());
										directionArray [directionArrayCount] = playerDirection;
										directionArrayCount++;
										if (directionArrayCount >= directionArrayLength) {
												directionArrayCount = 0;
										}
										StartCoroutine (getDirectionAverage ());
										// A wrong-foot fires when the recent direction leaned past
										// 0.5 to one side but the target is now past 0.5 to the
										// other. It also needs a speed magnitude above 0.3, which
										// means a distance above 0.9.
										if ((playerDirectionAverage < -0.5f && playerDirection > 0.5f) && (playerSpeed > 0.3f || playerSpeed < -0.3f)) {
												if (!disableAnimatorUpdates) {
														anim.SetBool (wrongFootRightParameter, true);
												}
												StartCoroutine (resetWrongFootRight ());
												debug ();
										}
										if ((playerDirectionAverage > 0.5f && playerDirection < -0.5f) && (playerSpeed > 0.3f || playerSpeed < -0.3f)) {
												if (!disableAnimatorUpdates) {
														anim.SetBool (wrongFootLeftParameter, true);
												}
												StartCoroutine (resetWrongFootLeft ());
												debug ();
										}
										// New values are written only in idle or locomotion
										// states, while not both stopUpdating and calcedYet are
										// set, and when the target is at least 0.75 away. During
										// special clips the parameters keep their last values.
										baseLayerState = anim.GetCurrentAnimatorStateInfo (0);
										if ((baseLayerState.nameHash == idleState || baseLayerState.nameHash == locoRightState || baseLayerState.nameHash == locoLeftState) && (!stopUpdating || !calcedYet) && !disableAnimatorUpdates && !(distanceToTarget < 1.5f * runThreshold)) {
												anim.SetFloat (speedParameter, playerSpeed);
												anim.SetFloat (directionParameter, playerDirection);
										}
										baseLayerTransition = anim.GetAnimatorTransitionInfo (0);
										// This runs on every frame the matching transition is
										// active, so the stroke reset can start more than once.
										if (baseLayerTransition.nameHash == plantRightEndTransition || baseLayerTransition.nameHash == plantLeftEndTransition || baseLayerTransition.nameHash == wrongFootRightEndTransition || baseLayerTransition.nameHash == wrongFootLeftEndTransition || baseLayerTransition.nameHash == flipBackRightEndTransition || baseLayerTransition.nameHash == flipBackLeftEndTransition) {
												calcedYet = false;
												StartCoroutine (strokesScript.resetStroke ());
										}
								} else {
										// Near the target the idle intensity still updates, but
										// stop is set only when the stick is released.
										StartCoroutine (getIdle ());
										if ((!disableAnimatorUpdates && analogX == 0 && analogY == 0)) {
												anim.SetFloat (idleIntensityParameter, idleCalc);
												anim.SetBool (stopParameter, true);
										}
										metTarget = true;
								}
						}
						// A squeak fires during any base-layer transition, but only in pointOn
						// mode with the stick deflected past 0.5.
						if (anim.IsInTransition (0) && (!(magn <= 0.5f) && pointOn)) {
								StartCoroutine (footSqueak ());
						}
						StartCoroutine (footstepAudio ());
						strokesScript.analogX = analogX;
						strokesScript.analogY = analogY;
				}
		}

		/// <summary>
		/// The clip is played through this object's AudioSource one frame later. Above 1.1 units
		/// per second, pitch is 0.6×speed clamped to 0.8–1.5 and volume is 0.1×speed capped at 0.4,
		/// so a speed of 2 gives pitch 1.2 and volume 0.2. Below that the audio pauses.
		/// </summary>
		public virtual IEnumerator footstepAudio ()
		{
				yield return null;
				float playerVelocity = playerObject.rigidbody.velocity.magnitude;
				if (!(playerVelocity <= 1.1f)) {
						if (!audio.isPlaying) {
								audio.Play ();
						}
						audio.pitch = Mathf.Clamp ((playerVelocity * 0.6f), 0.8f, 1.5f);
						audio.volume = Mathf.Clamp ((playerVelocity * 0.1f), 0, 0.4f);
				} else {
						audio.Pause ();
				}
		}

		/// <summary>
		/// Sets 1 while returningIdle. Otherwise it sets 0.5 when the forward marker is within 8
		/// units of z = 0, and 0 when it is farther out.
		/// </summary>
		public virtual IEnumerator getIdle ()
		{
				yield return null;
				if (!returningIdle) {
						if (Mathf.Abs (playerForwardTransform.position.z) < 8) {
								idleCalc = 0.5f;
						} else {
								idleCalc = 0;
						}
				} else if (returningIdle) {
						idleCalc = 1;
				}
		}

		/// <summary>
		/// The sign is flipped when the target lies farther from z = 0 than the player on the same
		/// side, so moving away from the middle counts as negative speed. With the player exactly
		/// at z = 0, the speed is never negated.
		/// </summary>
		public virtual void getSpeedAndDirection ()
		{
				playerSpeed = Mathf.Clamp ((distanceToTarget / slowDownFactor), 0, 1);
				if (playerTransform.position.z < 0) {
						if (runTargetTransform.position.z < playerForwardTransform.position.z) {
								playerSpeed *= -1;
						}
				} else if (playerTransform.position.z > 0) {
						if (runTargetTransform.position.z > playerForwardTransform.position.z) {
								playerSpeed *= -1;
						}
				}
				Vector3 vectorToRunTarget = runTargetTransform.position - playerForwardTransform.position;
				angleToRunTarget = Vector3.Angle (playerForwardTransform.forward, vectorToRunTarget);
				// Same angle folding as the stick path. The sign comes from whether the target
				// lies to the player's right (or straight ahead) or left.
				if (Vector3.Dot (vectorToRunTarget, playerForwardTransform.right) >= 0) {
						if (angleToRunTarget <= 90) {
								playerDirection = (angleToRunTarget / 90);
						} else {
								playerDirection = ((180 - angleToRunTarget) / 90);
						}
				} else {
						if (angleToRunTarget <= 90) {
								playerDirection = -(angleToRunTarget / 90);
						} else {
								playerDirection = -((180 - angleToRunTarget) / 90);
						}
				}
		}

		/// <summary>
		/// The named event is sent to the footstep FSM one frame after the call.
		/// </summary>
		public virtual IEnumerator footSqueak ()
		{
				yield return null;
				footSqueakFSM.Fsm.Event (footSqueakString);
		}

		/// <summary>
		/// This takes the mean over the whole buffer, zero-filled slots included. A length of 5
		/// holding 0.5, 0.5, 0, 0, 0 averages 0.2.
		/// </summary>
		public virtual IEnumerator getSpeedAverage ()
		{
				yield return null;
				int i = 0;
				float sum = 0;
				for (i = 0; i < speedArrayLength; i++) {
						sum = speedArray [i] + sum;
				}
				playerSpeedAverage = sum / speedArrayLength;
		}

		/// <summary>
		/// If disableAnimatorUpdates turns on before this runs, the bool stays true in the
		/// Animator.
		/// </summary>
		public virtual IEnumerator resetTurnAround ()
		{
				yield return null;
				if (!disableAnimatorUpdates) {
						anim.SetBool (flipBackParameter, false);
				}
		}

		public virtual IEnumerator resetPlantRight ()
		{
				yield return null;
				yield return null;
				if (!disableAnimatorUpdates) {
						anim.SetBool (plantRightParameter, false);
				}
		}

		public virtual IEnumerator resetPlantLeft ()
		{
				yield return null;
				yield return null;
				if (!disableAnimatorUpdates) {
						anim.SetBool (plantLeftParameter, false);
				}
		}

		public virtual IEnumerator resetWrongFootRight ()
		{
				yield return null;
				yield return null;
				if (!disableAnimatorUpdates) {
						anim.SetBool (wrongFootRightParameter, false);
				}
		}

		public virtual IEnumerator resetWrongFootLeft ()
		{
				yield return null;
				yield return null;
				if (!disableAnimatorUpdates) {
						anim.SetBool (wrongFootLeftParameter, false);
				}
		}

		public virtual IEnumerator getDirectionAverage ()
		{
				yield return null;
				int i = 0;
				float sum = 0;
				for (i = 0; i < directionArrayLength; i++) {
						sum = directionArray [i] + sum;
				}
				playerDirectionAverage = sum / directionArrayLength;
		}

		/// <summary>
		/// Zeroes both buffers and averages. The write indices are left where they are.
		/// </summary>
		public virtual void resetArrays ()
		{
				int i = 0;
				for (i = 0; i < directionArrayLength; i++) {
						directionArray [i] = 0;
				}
				int j = 0;
				for (j = 0; j < speedArrayLength; j++) {
						speedArray [j] = 0;
				}
				playerDirectionAverage = 0;
				playerSpeedAverage = 0;
		}

		/// <summary>
		/// Sets only the stop bool; speed, direction and the buffers are untouched.
		/// </summary>
		public virtual void idlePlayer ()
		{
				if (!disableAnimatorUpdates) {
						anim.SetBool (stopParameter, true);
				}
		}

		/// <summary>
		/// The run target is placed on the player, so the distance starts at 0 and run-target mode
		/// begins idle. The transition and state strings have to match the Animator controller's
		/// names exactly, or those hashes never match. The FSM event is sent last, after everything
		/// else is set up.
		/// </summary>
		public virtual void registerPlayer ()
		{
				playerObject = GameObject.FindWithTag ("Player");
				anim = (Animator)playerObject.GetComponent (typeof(Animator));
				playerTransform = playerObject.transform;
				runTargetTransform = GameObject.FindWithTag ("runTarget").transform;
				playerForwardTransform = GameObject.FindWithTag ("playerForward").transform;
				playerForwardTransform.localEulerAngles = playerTransform.localEulerAngles;
				runTargetTransform.position = playerTransform.position;
				speedParameter = Animator.StringToHash ("speed");
				directionParameter = Animator.StringToHash ("direction");
				stopParameter = Animator.StringToHash ("stop");
				flipBackParameter = Animator.StringToHash ("flipBack");
				plantRightParameter = Animator.StringToHash ("plantRight");
				plantLeftParameter = Animator.StringToHash ("plantLeft");
				wrongFootRightParameter = Animator.StringToHash ("wrongFootRight");
				wrongFootLeftParameter = Animator.StringToHash ("wrongFootLeft");
				idleIntensityParameter = Animator.StringToHash ("idleSetting");
				plantRightEndTransition = Animator.StringToHash ("Base Layer.plantsRight -> Base Layer.LocomotionLeft");
				plantLeftEndTransition = Animator.StringToHash ("Base Layer.plantsLeft -> Base Layer.LocomotionRight");
				wrongFootRightEndTransition = Animator.StringToHash ("Base Layer.wrongFootRight -> Base Layer.LocomotionRight");
				wrongFootLeftEndTransition = Animator.StringToHash ("Base Layer.wrongFootLeft -> Base Layer.LocomotionLeft");
				flipBackRightEndTransition = Animator.StringToHash ("Base Layer.flipBackRight -> Base Layer.LocomotionRight");
				flipBackLeftEndTransition = Animator.StringToHash ("Base Layer.flipBackLeft -> Base Layer.LocomotionLeft");
				locoRightState = Animator.StringToHash ("Base Layer.LocomotionRight");
				locoLeftState = Animator.StringToHash ("Base Layer.LocomotionLeft");
				idleState = Animator.StringToHash ("Base Layer.idle");
				playerRegistered = true;
				assetControlFSM.Fsm.Event ("locomotionRegisteredPlayer");
		}

		public virtual void activateDummyControls ()
		{
				// A controlsIndex of 0, which is also the default when the key is unset, selects
				// the joystick, and 1 selects the dpad. Any other value leaves the objects as they
				// are.
				int controlsNum = PlayerPrefs.GetInt ("controlsIndex");
				if (controlsNum == 0) {
						dummyDpad.SetActive (false);
						dummyJoystick.SetActive (true);
				} else if (controlsNum == 1) {
						dummyDpad.SetActive (true);
						dummyJoystick.SetActive (false);
				}
		}

		public virtual void activateActualControls ()
		{
				int controlsNum = PlayerPrefs.GetInt ("controlsIndex");
				if (controlsNum == 0) {
						dpadControl.SetActive (false);
						dpad.SetActive (false);
						joystick.SetActive (true);
						joystickControl.SetActive (true);
						// Both control types are read through the same updater component, so
						// Update does not depend on which one is active.
						joystickScript = (VCAnalogJoystickPlaymakerUpdater)joystickControl.GetComponent (typeof(VCAnalogJoystickPlaymakerUpdater));
				} else if (controlsNum == 1) {
						joystickControl.SetActive (false);
						joystick.SetActive (false);
						dpad.SetActive (true);
						dpadControl.SetActive (true);
						joystickScript = (VCAnalogJoystickPlaymakerUpdater)dpadControl.GetComponent (typeof(VCAnalogJoystickPlaymakerUpdater));
				}
		}

		public virtual void debug ()
		{
		}

		public virtual void Main ()
		{
		}
}
