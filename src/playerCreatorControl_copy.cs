/*
 * Steps appearance and playing-style counters through paired increase and decrease methods that
 * wrap within fixed ranges, then refreshes localized labels and applies the result to the scene.
 * Body and hair textures are loaded from Resources by names built from the skin, colour and hair
 * counters. The model switch shows one body and moves the hair group onto its head, and hand and
 * backhand pick an animator controller for both bodies and put the racquet on a wrist. The update
 * methods share these counters, so changing a range means editing every ladder that maps it.
 * saveAndExit writes the result to PlayerPrefs and fires an FSM event.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class playerCreatorControl_copy : MonoBehaviour
{
	/// <summary>
	/// Body shown when modelType is 2. updateTexture writes into its material, and updateModel
	/// toggles it against playerTshirtObject, which is the body for modelType 1.
	/// </summary>
	public GameObject playerTankObject;
	public GameObject playerTshirtObject;
	/// <summary>
	/// The parents hold the Animator components whose controllers actionAnimations and
	/// idleAnimations replace. Both are set on every call, so the hidden body already matches when
	/// it is shown.
	/// </summary>
	public GameObject playerTankParent;
	public GameObject playerTshirtParent;
	/// <summary>
	/// Cycles 1..4 through increaseSkin and decreaseSkin. Together with colorType it forms the body
	/// texture name, for example 3 and 4 give Skin3_Red.
	/// </summary>
	private int skinType;
	/// <summary>
	/// A value of 1 selects the t-shirt body and head and 2 the tank body. It is read by
	/// updateTexture, updateModel, the racquet placement and the save.
	/// </summary>
	private int modelType;
	/// <summary>
	/// Cycles 1..5, and in body texture names 1 is Blue, 2 Green, 3 Purple, 4 Red and 5 Yellow. For
	/// hair and cap textures only 4 picks a Red variant, and every other value uses Blue.
	/// </summary>
	private int colorType;
	/// <summary>
	/// Cycles 1..5 and picks hair1..hair5. Values 1 and 2 use short-hair textures, 3 long, 4
	/// bandana and 5 cap.
	/// </summary>
	private int hairType;
	/// <summary>
	/// Passed to the active hair's updateProp. The cycle methods keep it in 1..2, while
	/// updateLabels also has keys for 3 and 4.
	/// </summary>
	private int accessoryType;
	/// <summary>
	/// Cycles 1..3. A value of 1 picks Blonde and 2 picks Brown textures for short and long hair,
	/// while 3 matches no branch for hair types 1 to 4, so that hair keeps its current texture.
	/// </summary>
	private int hairColorType;
	/// <summary>
	/// Name of the last hair texture that updateHair applied, saved as player1hairColor. It starts
	/// at the name the default hair and colour would load, so a save before any hair update still
	/// stores a matching name.
	/// </summary>
	private string hairColorString;
	/// <summary>
	/// Each label gets a key built from its counter in updateLabels, for example skin3 when
	/// skinType is 3.
	/// </summary>
	public UILocalize skinLabel;
	public UILocalize modelLabel;
	public UILocalize colorLabel;
	public UILocalize hairLabel;
	public UILocalize accessoryLabel;
	public UILocalize hairColorLabel;
	public UILocalize rightOrLeftLabel;
	public UILocalize oneOrTwoLabel;
	/// <summary>
	/// Indexed by hairType, and each one must carry a hairAccessory component for updateHair.
	/// </summary>
	public GameObject hair1;
	public GameObject hair2;
	public GameObject hair3;
	public GameObject hair4;
	public GameObject hair5;
	/// <summary>
	/// Reparented between tshirtDudeHeadTOP and tankDudeHeadTOP by updateModel.
	/// </summary>
	public GameObject overallHairParent;
	public Transform tankDudeHeadTOP;
	public Transform tshirtDudeHeadTOP;
	/// <summary>
	/// idleAnimator is assigned by idleAnimations. The four action controllers are chosen by hand
	/// and backhand in actionAnimations.
	/// </summary>
	public RuntimeAnimatorController idleAnimator;
	public RuntimeAnimatorController actionAnimatorRH1H;
	public RuntimeAnimatorController actionAnimatorRH2H;
	public RuntimeAnimatorController actionAnimatorLH1H;
	public RuntimeAnimatorController actionAnimatorLH2H;
	/// <summary>
	/// Reparented to one of the four wrist transforms by actionAnimations.
	/// </summary>
	public GameObject racquet;
	public Transform tankDudeRightWrist;
	public Transform tankDudeLeftWrist;
	public Transform tshirtDudeRightWrist;
	public Transform tshirtDudeLeftWrist;
	/// <summary>
	/// A value of 1 puts the racquet on the right wrist and 2 on the left. Together with
	/// oneOrTwoHand it selects one of four action controllers.
	/// </summary>
	private int rightHandOrLeft;
	private int oneOrTwoHand;
	/// <summary>
	/// Saved unchanged as player1name.
	/// </summary>
	public string playerName;
	/// <summary>
	/// Cycles 1..11. updateFlag and saveAndExit map it to the same sprite names, so the two ladders
	/// must stay in step.
	/// </summary>
	private int flagIndex;
	public UISprite flagSprite;
	/// <summary>
	/// Receives the exitNow event once saveAndExit has written every preference.
	/// </summary>
	public PlayMakerFSM playerCreatorFSM;

	
	/// <summary>
	/// Starting selection: skin 1, t-shirt model, colour 1, hair 5 (the cap branch in updateHair,
	/// Cap_Blue), accessory 2, right hand, one-handed backhand, flag 1. Any value outside the ranges
	/// the cycle methods keep would leave labels and textures unchanged.
	/// </summary>
	public playerCreatorControl_copy()
	{
		this.skinType = 1;
		this.modelType = 1;
		this.colorType = 1;
		this.hairType = 5;
		this.accessoryType = 2;
		this.hairColorType = 1;
		this.hairColorString = "Cap_Blue";
		this.rightHandOrLeft = 1;
		this.oneOrTwoHand = 1;
		this.flagIndex = 1;
	}
	
	public virtual void Awake()
	{
	}

	public virtual void Start()
	{	
		
	}
//increase skin
	public virtual void increaseSkin()
	{
		// Skin changes only the label and the body texture, because hair textures do not depend on
		// skinType.
		skinType++;
		if (skinType > 4)
		{
			skinType = 1;
		}
		updateLabels();
		updateTexture();
	}
//decrease skin
	public virtual void decreaseSkin()
	{
		skinType--;
		if (skinType < 1)
		{
			skinType = 4;
		}
		updateLabels();
		updateTexture();
	}
//update labels
	public virtual void updateLabels()
	{
		// Each ladder sets a key only for the values it lists, and any other value leaves the
		// previous key. Localize still runs, so the text follows whatever key is current. All
		// eight labels are refreshed on every call, not just the one that changed.
		if (skinType == 1)
		{
			skinLabel.key = "skin1";
		}
		else
		{
			if (skinType == 2)
			{
				skinLabel.key = "skin2";
			}
			else
			{
				if (skinType == 3)
				{
					skinLabel.key = "skin3";
				}
				else
				{
					if (skinType == 4)
					{
						skinLabel.key = "skin4";
					}
				}
			}
		}
		skinLabel.Localize();
		if (modelType == 1)
		{
			modelLabel.key = "model1";
		}
		else
		{
			if (modelType == 2)
			{
				modelLabel.key = "model2";
			}
		}
		modelLabel.Localize();
		if (colorType == 1)
		{
			colorLabel.key = "color1";
		}
		else
		{
			if (colorType == 2)
			{
				colorLabel.key = "color2";
			}
			else
			{
				if (colorType == 3)
				{
					colorLabel.key = "color3";
				}
				else
				{
					if (colorType == 4)
					{
						colorLabel.key = "color4";
					}
					else
					{
						if (colorType == 5)
						{
							colorLabel.key = "color5";
						}
					}
				}
			}
		}
		colorLabel.Localize();
		if (hairType == 1)
		{
			hairLabel.key = "hair1";
		}
		else
		{
			if (hairType == 2)
			{
				hairLabel.key = "hair2";
			}
			else
			{
				if (hairType == 3)
				{
					hairLabel.key = "hair3";
				}
				else
				{
					if (hairType == 4)
					{
						hairLabel.key = "hair4";
					}
					else
					{
						if (hairType == 5)
						{
							hairLabel.key = "hair5";
						}
					}
				}
			}
		}
		hairLabel.Localize();
		if (accessoryType == 1)
		{
			accessoryLabel.key = "accessory1";
		}
		else
		{
			if (accessoryType == 2)
			{
				accessoryLabel.key = "accessory2";
			}
			else
			{
				if (accessoryType == 3)
				{
					accessoryLabel.key = "accessory3";
				}
				else
				{
					if (accessoryType == 4)
					{
						accessoryLabel.key = "accessory4";
					}
				}
			}
		}
		accessoryLabel.Localize();
		if (hairColorType == 1)
		{
			hairColorLabel.key = "hairColor1";
		}
		else
		{
			if (hairColorType == 2)
			{
				hairColorLabel.key = "hairColor2";
			}
			else
			{
				if (hairColorType == 3)
				{
					hairColorLabel.key = "hairColor3";
				}
			}
		}
		hairColorLabel.Localize();
		if (rightHandOrLeft == 1)
		{
			rightOrLeftLabel.key = "rightOrLeft1";
		}
		else
		{
			if (rightHandOrLeft == 2)
			{
				rightOrLeftLabel.key = "rightOrLeft2";
			}
		}
		rightOrLeftLabel.Localize();
		if (oneOrTwoHand == 1)
		{
			oneOrTwoLabel.key = "oneOrTwo1";
		}
		else
		{
			if (oneOrTwoHand == 2)
			{
				oneOrTwoLabel.key = "oneOrTwo2";
			}
		}
		oneOrTwoLabel.Localize();
	}
//update texture
	public virtual void updateTexture()
	{
//------------------------------------determin texture for shirt or tank
		GameObject playerObject = null;
		// Only the visible body's material is written, so after a model switch the texture must be
		// applied again, which increaseModel and decreaseModel do after updateModel. The renderer
		// access below depends on the cycle methods keeping modelType in 1..2.
		if (modelType == 1)
		{
			playerObject = this.playerTshirtObject;
		}
		else
		{
			if (modelType == 2)
			{
				playerObject = this.playerTankObject;
			}
		}
//------------------------------------determin skin type
		if (skinType == 1)
		{
//------------------------------------determin skin color
			if (colorType == 1)
			{
				playerObject.renderer.material.mainTexture = Resources.Load("Skin1_Blue") as Texture;
			}
			else
			{
				if (colorType == 2)
				{
					playerObject.renderer.material.mainTexture = Resources.Load("Skin1_Green") as Texture;
				}
				else
				{
					if (colorType == 3)
					{
						playerObject.renderer.material.mainTexture = Resources.Load("Skin1_Purple") as Texture;
					}
					else
					{
						if (colorType == 4)
						{
							playerObject.renderer.material.mainTexture = Resources.Load("Skin1_Red") as Texture;
						}
						else
						{
							if (colorType == 5)
							{
								playerObject.renderer.material.mainTexture = Resources.Load("Skin1_Yellow") as Texture;
							}
						}
					}
				}
			}
		}
		else
		{
			if (skinType == 2)
			{
				if (colorType == 1)
				{
					playerObject.renderer.material.mainTexture = Resources.Load("Skin2_Blue") as Texture;
				}
				else
				{
					if (colorType == 2)
					{
						playerObject.renderer.material.mainTexture = Resources.Load("Skin2_Green") as Texture;
					}
					else
					{
						if (colorType == 3)
						{
							playerObject.renderer.material.mainTexture = Resources.Load("Skin2_Purple") as Texture;
						}
						else
						{
							if (colorType == 4)
							{
								playerObject.renderer.material.mainTexture = Resources.Load("Skin2_Red") as Texture;
							}
							else
							{
								if (colorType == 5)
								{
									playerObject.renderer.material.mainTexture = Resources.Load("Skin2_Yellow") as Texture;
								}
							}
						}
					}
				}
			}
			else
			{
				if (skinType == 3)
				{
					if (colorType == 1)
					{
						playerObject.renderer.material.mainTexture = Resources.Load("Skin3_Blue") as Texture;
					}
					else
					{
						if (colorType == 2)
						{
							playerObject.renderer.material.mainTexture = Resources.Load("Skin3_Green") as Texture;
						}
						else
						{
							if (colorType == 3)
							{
								playerObject.renderer.material.mainTexture = Resources.Load("Skin3_Purple") as Texture;
							}
							else
							{
								if (colorType == 4)
								{
									playerObject.renderer.material.mainTexture = Resources.Load("Skin3_Red") as Texture;
								}
								else
								{
									if (colorType == 5)
									{
										playerObject.renderer.material.mainTexture = Resources.Load("Skin3_Yellow") as Texture;
									}
								}
							}
						}
					}
				}
				else
				{
					if (skinType == 4)
					{
						if (colorType == 1)
						{
							playerObject.renderer.material.mainTexture = Resources.Load("Skin4_Blue") as Texture;
						}
						else
						{
							if (colorType == 2)
							{
								playerObject.renderer.material.mainTexture = Resources.Load("Skin4_Green") as Texture;
							}
							else
							{
								if (colorType == 3)
								{
									playerObject.renderer.material.mainTexture = Resources.Load("Skin4_Purple") as Texture;
								}
								else
								{
									if (colorType == 4)
									{
										playerObject.renderer.material.mainTexture = Resources.Load("Skin4_Red") as Texture;
									}
									else
									{
										if (colorType == 5)
										{
											playerObject.renderer.material.mainTexture = Resources.Load("Skin4_Yellow") as Texture;
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}
//increase model
	public virtual IEnumerator increaseModel()
	{
		// Runs as a coroutine. The yield waits until updateModel has switched bodies and finished
		// its one-frame wait, so updateTexture then writes to the newly active body. Hair textures
		// and the racquet's wrist are not changed here.
		modelType++;
		if (modelType > 2)
		{
			modelType = 1;
		}
		updateLabels();
		yield return StartCoroutine_Auto(updateModel());
		updateTexture();
	}
//decrease model
	public virtual IEnumerator decreaseModel()
	{
		modelType--;
		if (modelType < 1)
		{
			modelType = 2;
		}
		updateLabels();
		yield return StartCoroutine_Auto(updateModel());
		updateTexture();
	}
//update model
	public virtual IEnumerator updateModel()
	{
//------------------------deactivate tk or shirt
		if (modelType == 1)
		{
			playerTankObject.SetActive(false);
			playerTshirtObject.SetActive(true);
			overallHairParent.transform.parent = tshirtDudeHeadTOP;
			overallHairParent.transform.localScale = new Vector3(1, 1, 1);
			overallHairParent.transform.localPosition = new Vector3(0, 0, 0);
			overallHairParent.transform.localEulerAngles = new Vector3(0, 0, 0);
		}
		else
		{
			if (modelType == 2)
			{
				playerTshirtObject.SetActive(false);
				playerTankObject.SetActive(true);
				overallHairParent.transform.parent = tankDudeHeadTOP;
				overallHairParent.transform.localScale = new Vector3(1, 1, 1);
				overallHairParent.transform.localPosition = new Vector3(0, 0, 0);
				overallHairParent.transform.localEulerAngles = new Vector3(0, 0, 0);
			}
		}
		// Ends after one frame, which is what the yield in increaseModel and decreaseModel waits
		// for.
		yield return null;
	}
//color
	public virtual void increaseColor()
	{
		// Colour feeds both the body texture and the hair or cap texture, so both are reapplied.
		colorType++;
		if (colorType > 5)
		{
			colorType = 1;
		}
		updateLabels();
		updateTexture();
		updateHair();
	}

	public virtual void decreaseColor()
	{
		colorType--;
		if (colorType < 1)
		{
			colorType = 5;
		}
		updateLabels();
		updateTexture();
		updateHair();
	}
//increase hair
	public virtual void increaseHair()
	{
		// Changes only which hair object shows and its texture, and the body is untouched.
		hairType++;
		if (hairType > 5)
		{
			hairType = 1;
		}
		updateLabels();
		updateHair();
	}
//decrease hair
	public virtual void decreaseHair()
	{
		hairType--;
		if (hairType < 1)
		{
			hairType = 5;
		}
		updateLabels();
		updateHair();
	}
//increase accessory
	public virtual void increaseAccessory()
	{
		// Wraps at 2, so only accessories 1 and 2 can be reached from here. updateHair hands the
		// value to the active hair's own prop logic.
		accessoryType++;
		if (accessoryType > 2)
		{
			accessoryType = 1;
		}
		updateLabels();
		updateHair();
	}
//decrease accessory
	public virtual void decreaseAccessory()
	{
		accessoryType--;
		if (accessoryType < 1)
		{
			accessoryType = 2;
		}
		updateLabels();
		updateHair();
	}
//update hair
	public virtual void updateHair()
	{
//---determine which hair
		hair1.SetActive(false);
		hair2.SetActive(false);
		hair3.SetActive(false);
		hair4.SetActive(false);
		hair5.SetActive(false);
		GameObject currentHair = null;
		if (hairType == 1)
		{
			currentHair = hair1;
		}
		else
		{
			if (hairType == 2)
			{
				currentHair = hair2;
			}
			else
			{
				if (hairType == 3)
				{
					currentHair = hair3;
				}
				else
				{
					if (hairType == 4)
					{
						currentHair = hair4;
					}
					else
					{
						if (hairType == 5)
						{
							currentHair = hair5;
						}
					}
				}
			}
		}
		currentHair.SetActive(true);
		// updateProp gets the accessory number, and the component's myHair and prop1 receive the
		// colour texture chosen below.
		var currentHairScript = (hairAccessory)currentHair.GetComponent(typeof(hairAccessory));
		//update accessory
		currentHairScript.updateProp(accessoryType);
//---determine hair color
		Texture hairColorTexture = null;
//---short
		if (hairType == 1 || hairType == 2)
		{
			if (hairColorType == 1)
			{
				if (colorType == 1)
				{
					hairColorTexture = (Texture)Resources.Load("Short_Blonde_Blue");
				}
				else
				{
					if (colorType == 2)
					{
						hairColorTexture = (Texture)Resources.Load("Short_Blonde_Blue");
					}
					else
					{
						if (colorType == 3)
						{
							hairColorTexture = (Texture)Resources.Load("Short_Blonde_Blue");
						}
						else
						{
							if (colorType == 4)
							{
								hairColorTexture = (Texture)Resources.Load("Short_Blonde_Red");
							}
							else
							{
								if (colorType == 5)
								{
									hairColorTexture = (Texture)Resources.Load("Short_Blonde_Blue");
								}
							}
						}
					}
				}
			}
			else
			{
				if (hairColorType == 2)
				{
					if (colorType == 1)
					{
						hairColorTexture = (Texture)Resources.Load("Short_Brown_Blue");
					}
					else
					{
						if (colorType == 2)
						{
							hairColorTexture = (Texture)Resources.Load("Short_Brown_Blue");
						}
						else
						{
							if (colorType == 3)
							{
								hairColorTexture = (Texture)Resources.Load("Short_Brown_Blue");
							}
							else
							{
								if (colorType == 4)
								{
									hairColorTexture = (Texture)Resources.Load("Short_Brown_Red");
								}
								else
								{
									if (colorType == 5)
									{
										hairColorTexture = (Texture)Resources.Load("Short_Brown_Blue");
									}
								}
							}
						}
					}
				}
			}
		}
		else
		{
//---long
			if (hairType == 3)
			{
				if (hairColorType == 1)
				{
					if (colorType == 1)
					{
						hairColorTexture = (Texture)Resources.Load("Long_Blonde_Blue");
					}
					else
					{
						if (colorType == 2)
						{
							hairColorTexture = (Texture)Resources.Load("Long_Blonde_Blue");
						}
						else
						{
							if (colorType == 3)
							{
								hairColorTexture = (Texture)Resources.Load("Long_Blonde_Blue");
							}
							else
							{
								if (colorType == 4)
								{
									hairColorTexture = (Texture)Resources.Load("Long_Blonde_Red");
								}
								else
								{
									if (colorType == 5)
									{
										hairColorTexture = (Texture)Resources.Load("Long_Blonde_Blue");
									}
								}
							}
						}
					}
				}
				else
				{
					if (hairColorType == 2)
					{
						if (colorType == 1)
						{
							hairColorTexture = (Texture)Resources.Load("Long_Brown_Blue");
						}
						else
						{
							if (colorType == 2)
							{
								hairColorTexture = (Texture)Resources.Load("Long_Brown_Blue");
							}
							else
							{
								if (colorType == 3)
								{
									hairColorTexture = (Texture)Resources.Load("Long_Brown_Blue");
								}
								else
								{
									if (colorType == 4)
									{
										hairColorTexture = (Texture)Resources.Load("Long_Brown_Red");
									}
									else
									{
										if (colorType == 5)
										{
											hairColorTexture = (Texture)Resources.Load("Long_Brown_Blue");
										}
									}
								}
							}
						}
					}
				}
			}
			else
			{
//---bandana
				if (hairType == 4)
				{
					if (hairColorType == 1)
					{
						if (colorType == 1)
						{
							hairColorTexture = (Texture)Resources.Load("hairBandanaTexture");
						}
						else
						{
							if (colorType == 2)
							{
								hairColorTexture = (Texture)Resources.Load("hairBandanaTexture");
							}
							else
							{
								if (colorType == 3)
								{
									hairColorTexture = (Texture)Resources.Load("hairBandanaTexture");
								}
								else
								{
									if (colorType == 4)
									{
										hairColorTexture = (Texture)Resources.Load("hairBandanaTexture");
									}
									else
									{
										if (colorType == 5)
										{
											hairColorTexture = (Texture)Resources.Load("hairBandanaTexture");
										}
									}
								}
							}
						}
					}
					else
					{
						if (hairColorType == 2)
						{
							if (colorType == 1)
							{
								hairColorTexture = (Texture)Resources.Load("hairBandanaTexture");
							}
							else
							{
								if (colorType == 2)
								{
									hairColorTexture = (Texture)Resources.Load("hairBandanaTexture");
								}
								else
								{
									if (colorType == 3)
									{
										hairColorTexture = (Texture)Resources.Load("hairBandanaTexture");
									}
									else
									{
										if (colorType == 4)
										{
											hairColorTexture = (Texture)Resources.Load("hairBandanaTexture");
										}
										else
										{
											if (colorType == 5)
											{
												hairColorTexture = (Texture)Resources.Load("hairBandanaTexture");
											}
										}
									}
								}
							}
						}
					}
				}
				else
				{
//---cap
					if (hairType == 5)
					{
						if (colorType == 1)
						{
							hairColorTexture = (Texture)Resources.Load("Cap_Blue");
						}
						else
						{
							if (colorType == 2)
							{
								hairColorTexture = (Texture)Resources.Load("Cap_Blue");
							}
							else
							{
								if (colorType == 3)
								{
									hairColorTexture = (Texture)Resources.Load("Cap_Blue");
								}
								else
								{
									if (colorType == 4)
									{
										hairColorTexture = (Texture)Resources.Load("Cap_Red");
									}
									else
									{
										if (colorType == 5)
										{
											hairColorTexture = (Texture)Resources.Load("Cap_Blue");
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// A null texture skips this block, leaving hairColorString and both materials at their
		// previous values. myHair is checked before use, but prop1 is written unconditionally, so
		// every hair object needs a prop1 with a renderer.
		if (hairColorTexture != null)
		{
			// The asset name is what saveAndExit stores, for example Long_Blonde_Red.
			hairColorString = hairColorTexture.name;
			if (currentHairScript.myHair != null)
			{
				currentHairScript.myHair.renderer.material.mainTexture = hairColorTexture;
			}
			currentHairScript.prop1.renderer.material.mainTexture = hairColorTexture;
		}
	}

	/// <summary>
	/// Cycles 1..3. The third value loads no new texture for hair types 1 to 4, so for them it
	/// changes only the label.
	/// </summary>
	public virtual void increaseHairColor()
	{
		hairColorType++;
		if (hairColorType > 3)
		{
			hairColorType = 1;
		}
		updateLabels();
		updateHair();
	}

	public virtual void decreaseHairColor()
	{
		hairColorType--;
		if (hairColorType < 1)
		{
			hairColorType = 3;
		}
		updateLabels();
		updateHair();
	}
//action animations 'change rh,lh,and one/two handed'
	public virtual void actionAnimations()
	{
		// Both bodies get the same controller, so the hidden one is already correct when
		// updateModel shows it. Hand 1 with backhand 1 or 2 gives RH1H or RH2H, and hand 2 gives
		// LH1H or LH2H. Any other values leave the controller as it was.
		var currentTankDudeAnimator = (Animator)playerTankParent.GetComponent(typeof(Animator));
		if (rightHandOrLeft == 1)
		{
			if (oneOrTwoHand == 1)
			{
				currentTankDudeAnimator.runtimeAnimatorController = actionAnimatorRH1H;
			}
			else
			{
				if (oneOrTwoHand == 2)
				{
					currentTankDudeAnimator.runtimeAnimatorController = actionAnimatorRH2H;
				}
			}
		}
		else
		{
			if (rightHandOrLeft == 2)
			{
				if (oneOrTwoHand == 1)
				{
					currentTankDudeAnimator.runtimeAnimatorController = actionAnimatorLH1H;
				}
				else
				{
					if (oneOrTwoHand == 2)
					{
						currentTankDudeAnimator.runtimeAnimatorController = actionAnimatorLH2H;
					}
				}
			}
		}
		var currentTshirtDudeAnimator = (Animator)playerTshirtParent.GetComponent(typeof(Animator));
		if (rightHandOrLeft == 1)
		{
			if (oneOrTwoHand == 1)
			{
				currentTshirtDudeAnimator.runtimeAnimatorController = actionAnimatorRH1H;
			}
			else
			{
				if (oneOrTwoHand == 2)
				{
					currentTshirtDudeAnimator.runtimeAnimatorController = actionAnimatorRH2H;
				}
			}
		}
		else
		{
			if (rightHandOrLeft == 2)
			{
				if (oneOrTwoHand == 1)
				{
					currentTshirtDudeAnimator.runtimeAnimatorController = actionAnimatorLH1H;
				}
				else
				{
					if (oneOrTwoHand == 2)
					{
						currentTshirtDudeAnimator.runtimeAnimatorController = actionAnimatorLH2H;
					}
				}
			}
		}
//------------------------------------handle the racquet parent...uh
		if (rightHandOrLeft == 1)
{
			if (modelType == 1)
			{
				racquet.transform.parent = tshirtDudeRightWrist;
				racquet.transform.localPosition = new Vector3(-0.01111173f, -0.05193311f, 0.01447231f);
				racquet.transform.localEulerAngles = new Vector3(288.0959f, 140.8834f, 199.9177f);
			}
			else
			{
				if (modelType == 2)
				{
					racquet.transform.parent = tankDudeRightWrist;
					racquet.transform.localPosition = new Vector3(-0.01111173f, -0.05193311f, 0.01447231f);
					racquet.transform.localEulerAngles = new Vector3(288.0959f, 140.8834f, 199.9177f);
				}
			}
}
else
{
			if (rightHandOrLeft == 2)
			{
				if (modelType == 1)
				{
					racquet.transform.parent = tshirtDudeLeftWrist;
					racquet.transform.localPosition = new Vector3(0.01108122f, -0.04445047f, 0.04253265f);
					racquet.transform.localEulerAngles = new Vector3(-77.27258f, 578.2184f, -196.8407f);
				}
				else
				{
					if (modelType == 2)
					{
						racquet.transform.parent = tankDudeLeftWrist;
						racquet.transform.localPosition = new Vector3(0.01108122f, -0.04445047f, 0.04253265f);
						racquet.transform.localEulerAngles = new Vector3(-77.27258f, 578.2184f, -196.8407f);
					}
				}
			}
}
	}
//idle animations
	public virtual void idleAnimations()
	{
		// Puts both bodies on the idle controller and leaves the racquet's parent and pose as they
		// are.
		var currentTankDudeAnimator = (Animator)playerTankParent.GetComponent(typeof(Animator));
		currentTankDudeAnimator.runtimeAnimatorController = idleAnimator;
		var currentTshirtDudeAnimator = (Animator)playerTshirtParent.GetComponent(typeof(Animator));
		currentTshirtDudeAnimator.runtimeAnimatorController = idleAnimator;
	}
//right hand or left
	public virtual void increaseHand()
	{
		// Labels update before the controller swap. actionAnimations then gives both bodies an
		// action controller and re-places the racquet, replacing any idle controller.
		rightHandOrLeft++;
		if (rightHandOrLeft > 2)
		{
			rightHandOrLeft = 1;
		}
		updateLabels();
		actionAnimations();
	}

	public virtual void decreaseHand()
	{
		rightHandOrLeft--;
		if (rightHandOrLeft < 1)
		{
			rightHandOrLeft = 2;
		}
		updateLabels();
		actionAnimations();
	}
//one or two handed
	public virtual void increaseBackhand()
	{
		// Follows the same flow as the hand methods. The racquet placement does not depend on this
		// value but is reapplied anyway.
		oneOrTwoHand++;
		if (oneOrTwoHand > 2)
		{
			oneOrTwoHand = 1;
		}
		updateLabels();
		actionAnimations();
	}

	public virtual void decreaseBackhand()
	{
		oneOrTwoHand--;
		if (oneOrTwoHand < 1)
		{
			oneOrTwoHand = 2;
		}
		updateLabels();
		actionAnimations();
	}

//increase flag
	public virtual void increaseFlag()
	{
		// Cycles through eleven flags, and only the sprite changes because no localized label is
		// involved.
		flagIndex++;
		if (flagIndex > 11)
		{
			flagIndex = 1;
		}
		updateFlag();
	}
//decrease flag
	public virtual void decreaseFlag()
	{
		flagIndex--;
		if (flagIndex < 1)
		{
			flagIndex = 11;
		}
		updateFlag();
	}
//update flag selection
	public virtual void updateFlag()
	{
		// The names must match sprites available to flagSprite and the strings saveAndExit stores
		// for the same index.
		if (flagIndex == 1)
		{
			flagSprite.spriteName = "USA";
		}
		else
		{
			if (flagIndex == 2)
			{
				flagSprite.spriteName = "Australia";
			}
			else
			{
				if (flagIndex == 3)
				{
					flagSprite.spriteName = "canada";
				}
				else
				{
					if (flagIndex == 4)
					{
						flagSprite.spriteName = "china";
					}
					else
					{
						if (flagIndex == 5)
						{
							flagSprite.spriteName = "french";
						}
						else
						{
							if (flagIndex == 6)
							{
								flagSprite.spriteName = "german";
							}
							else
							{
								if (flagIndex == 7)
								{
									flagSprite.spriteName = "italy";
								}
								else
								{
									if (flagIndex == 8)
									{
										flagSprite.spriteName = "japan";
									}
									else
									{
										if (flagIndex == 9)
										{
											flagSprite.spriteName = "southKorea";
										}
										else
										{
											if (flagIndex == 10)
											{
												flagSprite.spriteName = "spain";
											}
											else
											{
												if (flagIndex == 11)
												{
													flagSprite.spriteName = "UK";
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}
//save and exit
	public virtual void saveAndExit()
	{
		// Rebuilds the body texture name from skinType and colorType with the same ladder as
		// updateTexture, for example skin 2 and colour 3 give Skin2_Purple. An unmatched pair
		// leaves it null.
		string player1clothes = null;
		if (skinType == 1)
		{
			if (colorType == 1)
			{
				player1clothes = "Skin1_Blue";
			}
			else
			{
				if (colorType == 2)
				{
					player1clothes = "Skin1_Green";
				}
				else
				{
					if (colorType == 3)
					{
						player1clothes = "Skin1_Purple";
					}
					else
					{
						if (colorType == 4)
						{
							player1clothes = "Skin1_Red";
						}
						else
						{
							if (colorType == 5)
							{
								player1clothes = "Skin1_Yellow";
							}
						}
					}
				}
			}
		}
		else
		{
			if (skinType == 2)
			{
				if (colorType == 1)
				{
					player1clothes = "Skin2_Blue";
				}
				else
				{
					if (colorType == 2)
					{
						player1clothes = "Skin2_Green";
					}
					else
					{
						if (colorType == 3)
						{
							player1clothes = "Skin2_Purple";
						}
						else
						{
							if (colorType == 4)
							{
								player1clothes = "Skin2_Red";
							}
							else
							{
								if (colorType == 5)
								{
									player1clothes = "Skin2_Yellow";
								}
							}
						}
					}
				}
			}
			else
			{
				if (skinType == 3)
				{
					if (colorType == 1)
					{
						player1clothes = "Skin3_Blue";
					}
					else
					{
						if (colorType == 2)
						{
							player1clothes = "Skin3_Green";
						}
						else
						{
							if (colorType == 3)
							{
								player1clothes = "Skin3_Purple";
							}
							else
							{
								if (colorType == 4)
								{
									player1clothes = "Skin3_Red";
								}
								else
								{
									if (colorType == 5)
									{
										player1clothes = "Skin3_Yellow";
									}
								}
							}
						}
					}
				}
				else
				{
					if (skinType == 4)
					{
						if (colorType == 1)
						{
							player1clothes = "Skin4_Blue";
						}
						else
						{
							if (colorType == 2)
							{
								player1clothes = "Skin4_Green";
							}
							else
							{
								if (colorType == 3)
								{
									player1clothes = "Skin4_Purple";
								}
								else
								{
									if (colorType == 4)
									{
										player1clothes = "Skin4_Red";
									}
									else
									{
										if (colorType == 5)
										{
											player1clothes = "Skin4_Yellow";
										}
									}
								}
							}
						}
					}
				}
			}
		}
		
		// Uses the same index-to-name mapping as updateFlag, so the stored flag is the sprite name
		// that was on screen.
		string player1flag = null;
		if (flagIndex == 1)
		{
			player1flag = "USA";
		}
		else
		{
			if (flagIndex == 2)
			{
				player1flag = "Australia";
			}
			else
			{
				if (flagIndex == 3)
				{
					player1flag = "canada";
				}
				else
				{
					if (flagIndex == 4)
					{
						player1flag = "china";
					}
					else
					{
						if (flagIndex == 5)
						{
							player1flag = "french";
						}
						else
						{
							if (flagIndex == 6)
							{
								player1flag = "german";
							}
							else
							{
								if (flagIndex == 7)
								{
									player1flag = "italy";
								}
								else
								{
									if (flagIndex == 8)
									{
										player1flag = "japan";
									}
									else
									{
										if (flagIndex == 9)
										{
											player1flag = "southKorea";
										}
										else
										{
											if (flagIndex == 10)
											{
												player1flag = "spain";
											}
											else
											{
												if (flagIndex == 11)
												{
													player1flag = "UK";
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		
		// Skin and flag are stored as names, while model, hair, accessory, hand and backhand are
		// stored as raw counters. The hair colour is stored as the last applied texture name, not
		// as hairColorType.
		PlayerPrefs.SetString("player1skin", player1clothes);
		PlayerPrefs.SetInt("player1model", modelType);
		PlayerPrefs.SetInt("player1hair", hairType);
		PlayerPrefs.SetInt("player1accessory", accessoryType);
		PlayerPrefs.SetString("player1hairColor", hairColorString);
		PlayerPrefs.SetInt("player1RightOrLeft", rightHandOrLeft);
		PlayerPrefs.SetInt("player1OneOrTwoHand", oneOrTwoHand);
		PlayerPrefs.SetString("player1name", playerName);
		PlayerPrefs.SetString("player1flag", player1flag);
		// Written alongside the other keys as a fixed marker value.
		PlayerPrefs.SetInt("player1createdYet", 22222);
		// Sent only after every key is set, so whatever the FSM does on exitNow sees the saved
		// values.
		this.playerCreatorFSM.Fsm.Event("exitNow");
	}
}
