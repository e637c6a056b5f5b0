/*
 * Drives a character-creation screen. Each increase/decrease method steps one selection counter
 * through a fixed range with wraparound, then refreshes whatever depends on that counter:
 * localized labels, body texture, active body model, hair mesh and texture, animator controllers,
 * racquet placement or flag sprite. Body and hair textures are loaded from Resources by names
 * built from combinations of counters, so colorType feeds both the skin and the hair texture.
 * Building the hair texture name also stores a matching "white" texture name in a public field,
 * which saveAndExit reads right after building it. saveAndExit writes the choices to PlayerPrefs
 * and then sends "exitNow" to a PlayMaker FSM.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class playerCreatorControl : MonoBehaviour
{
	/// <summary>
	/// The two body models. Exactly one is shown at a time, chosen by modelType in updateModel and
	/// updateTexture: 1 is playerTshirtObject and 2 is playerTankObject.
	/// </summary>
	public GameObject playerTankObject;
	public GameObject playerTshirtObject;
	/// <summary>
	/// Carry the Animator components whose controllers actionAnimations and idleAnimations replace.
	/// Both animators are always set together, whichever body is currently visible.
	/// </summary>
	public GameObject playerTankParent;
	public GameObject playerTshirtParent;

	/// <summary>
	/// Selection counters, all 1-based and wrapped by their increase/decrease pairs: skin 1–4,
	/// model 1–2, color 1–5, hair 1–5, accessory 1–2, hair color 1–3. With these start values the
	/// screen opens on hair option 5 and accessory 2.
	/// </summary>
	int skinType = 1;
	int modelType = 1;
	int colorType = 1;
	int hairType = 5;
	int accessoryType = 2;
	int hairColorType = 1;

	/// <summary>
	/// updateLabels sets each key from the matching counter and then calls Localize so the shown
	/// text follows the new key.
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
	/// Hair variants indexed by hairType. updateHair activates exactly one of them and reads a
	/// hairAccessory component from it.
	/// </summary>
	public GameObject hair1;
	public GameObject hair2;
	public GameObject hair3;
	public GameObject hair4;
	public GameObject hair5;
	/// <summary>
	/// Common root of the hair variants. updateModel moves it onto the head bone of whichever body
	/// is active, so the chosen hair follows that body.
	/// </summary>
	public GameObject overallHairParent;
	public Transform tankDudeHeadTOP;
	public Transform tshirtDudeHeadTOP;

	/// <summary>
	/// One idle controller and four action controllers. actionAnimations chooses an action
	/// controller by hand (RH/LH) and backhand style (1H/2H).
	/// </summary>
	public RuntimeAnimatorController idleAnimator;
	public RuntimeAnimatorController actionAnimatorRH1H;
	public RuntimeAnimatorController actionAnimatorRH2H;
	public RuntimeAnimatorController actionAnimatorLH1H;
	public RuntimeAnimatorController actionAnimatorLH2H;

	/// <summary>
	/// updateModel and actionAnimations reparent this object onto a wrist of the active body.
	/// </summary>
	public GameObject racquet;
	public Transform tankDudeRightWrist;
	public Transform tankDudeLeftWrist;
	public Transform tshirtDudeRightWrist;
	public Transform tshirtDudeLeftWrist;

	/// <summary>
	/// For racquet parenting, 1 selects the right wrist and 2 the left. oneOrTwoHand selects the 1H
	/// or 2H action controller. Both values cycle between 1 and 2.
	/// </summary>
	int rightHandOrLeft = 1;
	int oneOrTwoHand = 1;

	/// <summary>
	/// Not assigned anywhere in this class. saveAndExit writes it unchanged to "player1name".
	/// </summary>
	public string playerName;
	/// <summary>
	/// Index from 1 to 19 into the flag tables in updateFlag and getFlagName. Both tables must list
	/// flags in the same order so the saved name matches the shown flag.
	/// </summary>
	int flagIndex = 1;
	public UISprite flagSprite;
	public UILabel flagLabel;

	public PlayMakerFSM playerCreatorFSM;

	/// <summary>
	/// Set only as a side effect of getHairTextureName. It holds the previous value until that
	/// method has run for the current selection.
	/// </summary>
	public string hairColorStringForWhite;

	/// <summary>
	/// Wraps 4 back to 1. Skin affects only the body texture, so the hair is not refreshed.
	/// </summary>
	public void increaseSkin()
	{
		skinType++;
		if(skinType > 4)
			skinType = 1;
		updateLabels();
		updateTexture();
	}
	/// <summary>
	/// Stepping down from 1 gives 0, which wraps to 4.
	/// </summary>
	public void decreaseSkin()
	{
		skinType--;
		if(skinType < 1)
			skinType = 4;
		updateLabels();
		updateTexture();
	}
	/// <summary>
	/// Rebuilds every label from all counters, not just the one that changed, so any change method
	/// can call it. A counter that matches none of the listed cases leaves that label's previous
	/// key in place, and Localize runs again with it.
	/// </summary>
	public void updateLabels()
	{
		//Skin type
		if(skinType == 1)
			skinLabel.key = "skin1";
		else if(skinType == 2)
			skinLabel.key = "skin2";
		else if(skinType == 3)
			skinLabel.key = "skin3";
		else if(skinType == 4)
			skinLabel.key = "skin4";
		skinLabel.Localize();

		//Model type
		if(modelType == 1)
			modelLabel.key = "model1";
		else if(modelType == 2)
			modelLabel.key = "model2";
		modelLabel.Localize();

		//color type
		if(colorType == 1)
			colorLabel.key = "color1";
		else if(colorType == 2)
			colorLabel.key = "color2";
		else if(colorType == 3)
			colorLabel.key = "color3";
		else if(colorType == 4)
			colorLabel.key = "color4";
		else if(colorType == 5)
			colorLabel.key = "color5";
		colorLabel.Localize();

		//hair type
		if(hairType == 1)
			hairLabel.key = "hair1";
		else if(hairType == 2)
			hairLabel.key = "hair2";
		else if(hairType == 3)
			hairLabel.key = "hair3";
		else if(hairType == 4)
			hairLabel.key = "hair4";
		else if(hairType == 5)
			hairLabel.key = "hair5";
		hairLabel.Localize();

		//accessory type
		if(accessoryType == 1)
			accessoryLabel.key = "accessory1";
		else if(accessoryType == 2)
			accessoryLabel.key = "accessory2";
		else if(accessoryType == 3)
			accessoryLabel.key = "accessory3";
		else if(accessoryType == 4)
			accessoryLabel.key = "accessory4";
		accessoryLabel.Localize();

		//hair color type
		if(hairColorType == 1)
			hairColorLabel.key = "hairColor1";
		else if(hairColorType == 2)
			hairColorLabel.key = "hairColor2";
		else if(hairColorType == 3)
			hairColorLabel.key = "hairColor3";
		hairColorLabel.Localize();

		if(rightHandOrLeft == 1)
			rightOrLeftLabel.key = "rightOrLeft1";
		else if(rightHandOrLeft == 2)
			rightOrLeftLabel.key = "rightOrLeft2";
		rightOrLeftLabel.Localize();

		if(oneOrTwoHand == 1)
			oneOrTwoLabel.key = "oneOrTwo1";
		else if(oneOrTwoHand == 2)
			oneOrTwoLabel.key = "oneOrTwo2";
		oneOrTwoLabel.Localize();
	}
	/// <summary>
	/// Chooses the body object by modelType and loads its texture by skin and color name. For
	/// example, skinType 2 with colorType 4 gives "Skin2_Red". When no resource has that name,
	/// Resources.Load returns null and the `as Texture` cast assigns null.
	/// </summary>
	public void updateTexture()
	{
		GameObject myObject = null;

		if(modelType == 1)
		{
			myObject = playerTshirtObject;
		}
		else if(modelType == 2)
		{
			myObject = playerTankObject;
		}

		string textureString = getSkinTextureName();

		// Reading renderer.material gives this renderer its own material instance, so only this
		// body's texture changes.
		myObject.renderer.material.mainTexture = Resources.Load(textureString) as Texture;
	}
	/// <summary>
	/// A coroutine, so it must be started with StartCoroutine. It updates the labels, waits for the
	/// model swap to finish, and then retextures the body that modelType now selects.
	/// </summary>
	public IEnumerator increaseModel()
	{
		modelType++;
		if(modelType > 2)
			modelType = 1;
		updateLabels();
		// updateModel yields null once, so updateTexture runs on the following frame.
		yield return StartCoroutine(updateModel());
		updateTexture();
	}
	public IEnumerator decreaseModel()
	{
		modelType--;
		if(modelType < 1)
			modelType = 2;
		updateLabels();
		yield return StartCoroutine(updateModel());
		updateTexture();

	}
	/// <summary>
	/// Swaps the visible body and moves the shared hair root onto the new body's head bone and the
	/// racquet onto its wrist. The hair's local transform is reset after reparenting so the hair
	/// sits exactly on the head point instead of keeping its offset from the old bone.
	/// </summary>
	public IEnumerator updateModel()
	{
		// The racquet's local pose is saved before reparenting. Assigning transform.parent keeps
		// the world position, so writing these local values back afterwards gives the same offset
		// on the new wrist.
		Vector3 racquetPosition = racquet.transform.localPosition;
		Vector3 racquetAngles = racquet.transform.localEulerAngles;
		if(modelType == 1)
		{
			playerTankObject.SetActive(false);
			playerTshirtObject.SetActive(true);

			overallHairParent.transform.parent = tshirtDudeHeadTOP;
			// A rightHandOrLeft of 1 picks the right wrist; any other value picks the left.
			racquet.transform.parent = rightHandOrLeft == 1 ? tshirtDudeRightWrist : tshirtDudeLeftWrist;
			overallHairParent.transform.localScale = new Vector3(1, 1, 1);
			overallHairParent.transform.localPosition = new Vector3(0, 0, 0);
			overallHairParent.transform.localEulerAngles = new Vector3(0, 0, 0);
		}
		else if(modelType == 2)
		{
			playerTshirtObject.SetActive(false);
			playerTankObject.SetActive(true);

			overallHairParent.transform.parent = tankDudeHeadTOP;
			racquet.transform.parent = rightHandOrLeft == 1 ? tankDudeRightWrist : tankDudeLeftWrist;
			overallHairParent.transform.localScale = new Vector3(1, 1, 1);
			overallHairParent.transform.localPosition = new Vector3(0, 0, 0);
			overallHairParent.transform.localEulerAngles = new Vector3(0, 0, 0);
		}
		// The racquet keeps its pose on the wrist of the same hand.
		racquet.transform.localPosition = racquetPosition;
		racquet.transform.localEulerAngles = racquetAngles;
		// Yields a single frame so callers that yield on this coroutine continue on the next
		// frame.
		yield return null;
	}

	/// <summary>
	/// Color is part of both the skin and the hair texture names, so both textures are reloaded.
	/// </summary>
	public void increaseColor()
	{
		colorType++;
		if(colorType > 5)
			colorType = 1;
		updateLabels();
		updateTexture();
		updateHair();
	}
	public void decreaseColor()
	{
		colorType--;
		if(colorType < 1)
			colorType = 5;
		updateLabels();
		updateTexture();
		updateHair();
	}

	/// <summary>
	/// Wraps 5 back to 1. Only the hair visuals depend on hairType.
	/// </summary>
	public void increaseHair()
	{
		hairType++;
		if(hairType > 5)
			hairType = 1;
		updateLabels();
		updateHair();
	}
	public void decreaseHair()
	{
		hairType--;
		if(hairType < 1)
			hairType = 5;
		updateLabels();
		updateHair();
	}

	/// <summary>
	/// Wraps at 2. updateHair passes the new value to hairAccessory.updateProp on the active hair
	/// object.
	/// </summary>
	public void increaseAccessory()
	{
		accessoryType++;
		if(accessoryType > 2)
			accessoryType = 1;
		updateLabels();
		updateHair();
	}
	public void decreaseAccessory()
	{
		accessoryType--;
		if(accessoryType < 1)
			accessoryType = 2;
		updateLabels();
		updateHair();
	}
	/// <summary>
	/// Turns off all five hair objects first, so only the selected one stays visible, whatever was
	/// active before. It passes the accessory choice to that object's hairAccessory and applies the
	/// texture named from hair style, hair color and outfit color. For example, hairType 3,
	/// hairColorType 2 and colorType 1 give "Long_Brown_Blue".
	/// </summary>
	public void updateHair()
	{
		hair1.SetActive(false);
		hair2.SetActive(false);
		hair3.SetActive(false);
		hair4.SetActive(false);
		hair5.SetActive(false);

		GameObject myHair = null;

		if(hairType == 1)
			myHair = hair1;
		else if(hairType == 2)
			myHair = hair2;
		else if(hairType == 3)
			myHair = hair3;
		else if(hairType == 4)
			myHair = hair4;
		else if(hairType == 5)
			myHair = hair5;

		myHair.SetActive(true);

		// Each hair object needs a hairAccessory component for this cast and the calls that
		// follow.
		hairAccessory myHairAccessory = (hairAccessory)myHair.GetComponent(typeof(hairAccessory));
		myHairAccessory.updateProp(accessoryType);

		Texture hairTexture = (Texture)Resources.Load(getHairTextureName());

		// If no resource matches the name, the current hair textures stay as they are.
		if(hairTexture != null)
		{
			// myHair is skipped when null. prop1 gets the texture without a null check.
			if(myHairAccessory.myHair != null)
				myHairAccessory.myHair.renderer.material.mainTexture = hairTexture;
			myHairAccessory.prop1.renderer.material.mainTexture = hairTexture;
		}
	}

	/// <summary>
	/// Hair color cycles 1 to 3. Only hair styles 1–4 use it; style 5 ignores it in
	/// getHairTextureName.
	/// </summary>
	public void increaseHairColor()
	{
		hairColorType++;
		if(hairColorType > 3)
			hairColorType = 1;
		updateLabels();
		updateHair();
	}
	public void decreaseHairColor()
	{
		hairColorType--;
		if(hairColorType < 1)
			hairColorType = 3;
		updateLabels();
		updateHair();

	}


	/// <summary>
	/// Chooses one controller from hand and backhand and gives the same one to both body animators,
	/// so the stance stays the same after a model swap. For example, rightHandOrLeft 2 with
	/// oneOrTwoHand 1 selects actionAnimatorLH1H. It then parents the racquet to the matching wrist
	/// of the current body with a fixed local pose for each hand.
	/// </summary>
	public void actionAnimations()
	{
		// The Animator is taken from the parent object, not from the body model itself.
		Animator playerTankAnimator = (Animator)playerTankParent.GetComponent(typeof(Animator));
		if(rightHandOrLeft == 1)
		{
			if(oneOrTwoHand == 1)
			{
				playerTankAnimator.runtimeAnimatorController = actionAnimatorRH1H;
			}
			else if(oneOrTwoHand == 2)
			{
				playerTankAnimator.runtimeAnimatorController = actionAnimatorRH2H;
			}
		}
		else if(rightHandOrLeft == 2)
		{
			if(oneOrTwoHand == 1)
			{
				playerTankAnimator.runtimeAnimatorController = actionAnimatorLH1H;
			}
			else if(oneOrTwoHand == 2)
			{
				playerTankAnimator.runtimeAnimatorController = actionAnimatorLH2H;
			}
		}

		// Same controller choice, applied to the second body's animator.
		Animator playerTshirtAnimator = (Animator)playerTshirtParent.GetComponent(typeof(Animator));
		if(rightHandOrLeft == 1)
		{
			if(oneOrTwoHand == 1)
			{
				playerTshirtAnimator.runtimeAnimatorController = actionAnimatorRH1H;
			}
			else if(oneOrTwoHand == 2)
			{
				playerTshirtAnimator.runtimeAnimatorController = actionAnimatorRH2H;
			}
		}
		else if(rightHandOrLeft == 2)
		{
			if(oneOrTwoHand == 1)
			{
				playerTshirtAnimator.runtimeAnimatorController = actionAnimatorLH1H;
			}
			else if(oneOrTwoHand == 2)
			{
				playerTshirtAnimator.runtimeAnimatorController = actionAnimatorLH2H;
			}
		}

		// The racquet is parented to the wrist of the current model; updateModel moves it to the
		// other model's wrist on a model change.
		if(rightHandOrLeft == 1)
		{
			// Both bodies use the same right-hand pose values. Only the wrist Transform differs.
			if(modelType == 1)
			{
				racquet.transform.parent = tshirtDudeRightWrist;
				racquet.transform.localPosition = new Vector3(-0.01111173f, -0.05193311f, 0.01447231f);
				racquet.transform.localEulerAngles = new Vector3(288.0959f, 140.8834f, 199.9177f);
			}
			else if(modelType == 2)
			{
				racquet.transform.parent = tankDudeRightWrist;
				racquet.transform.localPosition = new Vector3(-0.01111173f, -0.05193311f, 0.01447231f);
				racquet.transform.localEulerAngles = new Vector3(288.0959f, 140.8834f, 199.9177f);
			}
		}
		else if(rightHandOrLeft == 2)
		{
			// The left hand uses its own fixed pose, again shared by both bodies.
			if(modelType == 1)
			{
				racquet.transform.parent = tshirtDudeLeftWrist;
				racquet.transform.localPosition = new Vector3(0.01108122f, -0.04445047f, 0.04253265f);
				racquet.transform.localEulerAngles = new Vector3(-77.27258f, 578.2184f, -196.8407f);
			}
			else if(modelType == 2)
			{
				racquet.transform.parent = tankDudeLeftWrist;
				racquet.transform.localPosition = new Vector3(0.01108122f, -0.04445047f, 0.04253265f);
				racquet.transform.localEulerAngles = new Vector3(-77.27258f, 578.2184f, -196.8407f);
			}
		}
	}

	/// <summary>
	/// Gives both animators the idle controller. The racquet's parent and pose stay as they are.
	/// </summary>
	public void idleAnimations()
	{
		Animator playerTankAnimator = (Animator)playerTankParent.GetComponent(typeof(Animator));
		playerTankAnimator.runtimeAnimatorController = idleAnimator;
		Animator playerTshirtAnimator = (Animator)playerTshirtParent.GetComponent(typeof(Animator));
		playerTshirtAnimator.runtimeAnimatorController = idleAnimator;
	}

	/// <summary>
	/// Changing hand reruns actionAnimations, which swaps the controller and moves the racquet to
	/// the other wrist.
	/// </summary>
	public void increaseHand()
	{
		rightHandOrLeft++;
		if(rightHandOrLeft > 2)
			rightHandOrLeft = 1;
		updateLabels();
		actionAnimations();
	}
	public void decreaseHand()
	{
		rightHandOrLeft--;
		if(rightHandOrLeft < 1)
			rightHandOrLeft = 2;
		updateLabels();
		actionAnimations();
	}
	
	/// <summary>
	/// Changing backhand style reruns actionAnimations. The controller changes, and the racquet is
	/// parented again with the fixed pose for the current hand.
	/// </summary>
	public void increaseBackhand()
	{
		oneOrTwoHand++;
		if(oneOrTwoHand > 2)
			oneOrTwoHand = 1;
		updateLabels();
		actionAnimations();
	}
	public void decreaseBackhand()
	{
		oneOrTwoHand--;
		if(oneOrTwoHand < 1)
			oneOrTwoHand = 2;
		updateLabels();
		actionAnimations();

	}

	/// <summary>
	/// Wraps after 19. updateLabels is not called because updateFlag sets the flag text directly
	/// rather than through a localization key.
	/// </summary>
	public void increaseFlag()
	{
		flagIndex++;
		if(flagIndex > 19)
			flagIndex = 1;
		updateFlag();
	}
	public void decreaseFlag()
	{
		flagIndex--;
		if(flagIndex < 1)
			flagIndex = 19;
		updateFlag();
	}
	/// <summary>
	/// Sets the sprite name and a display string for the index. The sprite names are the same
	/// strings getFlagName returns, but the display text can differ: index 7 shows sprite "french"
	/// with the text "France".
	/// </summary>
	public void updateFlag()
	{
		if(flagIndex == 1)
		{
            flagSprite.spriteName = "USA";
			flagLabel.text = "USA";
		}
		else if(flagIndex == 2)
		{
            flagSprite.spriteName = "argentina";
            flagLabel.text = "Argentina";
		}
		else if(flagIndex == 3)
		{
            flagSprite.spriteName = "Australia";
            flagLabel.text = "Australia";
		}
		else if(flagIndex == 4)
		{
            flagSprite.spriteName = "canada";
            flagLabel.text = "Canada";
		}
		else if(flagIndex == 5)
		{
            flagSprite.spriteName = "china";
            flagLabel.text = "China";
		}
		else if(flagIndex == 6)
		{
            flagSprite.spriteName = "czech";
			flagLabel.text = "Czech Republic";
		}
		else if(flagIndex == 7)
		{
            flagSprite.spriteName = "french";
            flagLabel.text = "France";
		}
		else if(flagIndex == 8)
		{
            flagSprite.spriteName = "german";
            flagLabel.text = "Germany";
		}
		else if(flagIndex == 9)
		{
            flagSprite.spriteName = "india";
            flagLabel.text = "India";
		}
		else if(flagIndex == 10)
		{
            flagSprite.spriteName = "italy";
            flagLabel.text = "Italy";
		}
		else if(flagIndex == 11)
		{
            flagSprite.spriteName = "japan";
            flagLabel.text = "Japan";
		}
		else if(flagIndex == 12)
		{
            flagSprite.spriteName = "monaco";
            flagLabel.text = "Monaco";
		}
		else if(flagIndex == 13)
		{
            flagSprite.spriteName = "russia";
            flagLabel.text = "Russia";
		}
		else if(flagIndex == 14)
		{
            flagSprite.spriteName = "serbia";
            flagLabel.text = "Serbia";
		}
		else if(flagIndex == 15)
		{
            flagSprite.spriteName = "southKorea";
			flagLabel.text = "South Korea";
		}
		else if(flagIndex == 16)
		{
            flagSprite.spriteName = "spain";
            flagLabel.text = "Spain";
		}
		else if(flagIndex == 17)
		{
            flagSprite.spriteName = "switzerland";
            flagLabel.text = "Switzerland";
		}
		else if(flagIndex == 18)
		{
            flagSprite.spriteName = "UAE";
            flagLabel.text = "UAE";
		}
		else if(flagIndex == 19)
		{
            flagSprite.spriteName = "UK";
            flagLabel.text = "UK";
		}
	}

	/// <summary>
	/// Builds a name of the form "Skin&lt;skin&gt;_&lt;color&gt;", where colors 1 to 5 are Blue,
	/// Green, Purple, Red and Yellow. Returns null when either counter is outside its range.
	/// </summary>
	public string getSkinTextureName()
	{
		string newString = null;

		if(skinType == 1)
		{
			if(colorType == 1)
			{
                newString = "Skin1_Blue";
			}
			else if(colorType == 2)
			{
                newString = "Skin1_Green";
			}
			else if(colorType == 3)
			{
                newString = "Skin1_Purple";
			}
			else if(colorType == 4)
			{
                newString = "Skin1_Red";
			}
			else if(colorType == 5)
			{
                newString = "Skin1_Yellow";
			}
		}
		else if(skinType == 2)
		{
			if(colorType == 1)
			{
                newString = "Skin2_Blue";
			}
			else if(colorType == 2)
			{
                newString = "Skin2_Green";
			}
			else if(colorType == 3)
			{
                newString = "Skin2_Purple";
			}
			else if(colorType == 4)
			{
                newString = "Skin2_Red";
			}
			else if(colorType == 5)
			{
                newString = "Skin2_Yellow";
			}
		}
		else if(skinType == 3)
		{
			if(colorType == 1)
			{
                newString = "Skin3_Blue";
			}
			else if(colorType == 2)
			{
                newString = "Skin3_Green";
			}
			else if(colorType == 3)
			{
                newString = "Skin3_Purple";
			}
			else if(colorType == 4)
			{
                newString = "Skin3_Red";
			}
			else if(colorType == 5)
			{
                newString = "Skin3_Yellow";
			}
		}
		else if(skinType == 4)
		{
			if(colorType == 1)
			{
                newString = "Skin4_Blue";
			}
			else if(colorType == 2)
			{
                newString = "Skin4_Green";
			}
			else if(colorType == 3)
			{
                newString = "Skin4_Purple";
			}
			else if(colorType == 4)
			{
                newString = "Skin4_Red";
			}
			else if(colorType == 5)
			{
                newString = "Skin4_Yellow";
			}
		}
		return newString;
	}
	/// <summary>
	/// The name has the form style, hair color, outfit color. Styles 1 and 2 both map to "Short", 3
	/// to "Long" and 4 to "Ugly", and hair colors 1 to 3 are Blonde, Brown and Black. Style 5
	/// yields "Cap_&lt;color&gt;" and ignores hair color. Each branch also sets
	/// hairColorStringForWhite to the same prefix ending in "_White", whatever colorType is.
	/// </summary>
	public string getHairTextureName()
	{
		string newString = null;

		if(hairType == 1 || hairType == 2)
		{
			if(hairColorType == 1)
			{
				if(colorType == 1)
				{
                    newString = "Short_Blonde_Blue";
				}
				else if(colorType == 2)
				{
                    newString = "Short_Blonde_Green";
				}
				else if(colorType == 3)
				{
                    newString = "Short_Blonde_Purple";
				}
				else if(colorType == 4)
				{
                    newString = "Short_Blonde_Red";
				}
				else if(colorType == 5)
				{
                    newString = "Short_Blonde_Yellow";
				}
				hairColorStringForWhite = "Short_Blonde_White";
			}
			else if(hairColorType == 2)
			{
				if(colorType == 1)
				{
                    newString = "Short_Brown_Blue";
				}
				else if(colorType == 2)
				{
                    newString = "Short_Brown_Green";
				}
				else if(colorType == 3)
				{
                    newString = "Short_Brown_Purple";
				}
				else if(colorType == 4)
				{
                    newString = "Short_Brown_Red";
				}
				else if(colorType == 5)
				{
                    newString = "Short_Brown_Yellow";
				}
				hairColorStringForWhite = "Short_Brown_White";
			}
			else if(hairColorType == 3)
			{
				if(colorType == 1)
				{
                    newString = "Short_Black_Blue";
				}
				else if(colorType == 2)
				{
                    newString = "Short_Black_Green";
				}
				else if(colorType == 3)
				{
                    newString = "Short_Black_Purple";
				}
				else if(colorType == 4)
				{
                    newString = "Short_Black_Red";
				}
				else if(colorType == 5)
				{
                    newString = "Short_Black_Yellow";
				}
				hairColorStringForWhite = "Short_Black_White";
			}
		}
		else if(hairType == 3)
		{
			if(hairColorType == 1)
			{
				if(colorType == 1)
				{
                    newString = "Long_Blonde_Blue";
				}
				else if(colorType == 2)
				{
                    newString = "Long_Blonde_Green";
				}
				else if(colorType == 3)
				{
                    newString = "Long_Blonde_Purple";
				}
				else if(colorType == 4)
				{
                    newString = "Long_Blonde_Red";
				}
				else if(colorType == 5)
				{
                    newString = "Long_Blonde_Yellow";
				}
				hairColorStringForWhite = "Long_Blonde_White";
			}
			else if(hairColorType == 2)
			{
				if(colorType == 1)
				{
                    newString = "Long_Brown_Blue";
				}
				else if(colorType == 2)
				{
                    newString = "Long_Brown_Green";
				}
				else if(colorType == 3)
				{
                    newString = "Long_Brown_Purple";
				}
				else if(colorType == 4)
				{
                    newString = "Long_Brown_Red";
				}
				else if(colorType == 5)
				{
                    newString = "Long_Brown_Yellow";
				}
				hairColorStringForWhite = "Long_Brown_White";
			}
			else if(hairColorType == 3)
			{
				if(colorType == 1)
				{
                    newString = "Long_Black_Blue";
				}
				else if(colorType == 2)
				{
                    newString = "Long_Black_Green";
				}
				else if(colorType == 3)
				{
                    newString = "Long_Black_Purple";
				}
				else if(colorType == 4)
				{
                    newString = "Long_Black_Red";
				}
				else if(colorType == 5)
				{
                    newString = "Long_Black_Yellow";
				}
				hairColorStringForWhite = "Long_Black_White";
			}
		}
		else if(hairType == 4)
		{
			if(hairColorType == 1)
			{
				if(colorType == 1)
				{
                    newString = "Ugly_Blonde_Blue";
				}
				else if(colorType == 2)
				{
                    newString = "Ugly_Blonde_Green";
				}
				else if(colorType == 3)
				{
                    newString = "Ugly_Blonde_Purple";
				}
				else if(colorType == 4)
				{
                    newString = "Ugly_Blonde_Red";
				}
				else if(colorType == 5)
				{
                    newString = "Ugly_Blonde_Yellow";
				}
				hairColorStringForWhite = "Ugly_Blonde_White";
			}
			else if(hairColorType == 2)
			{
				if(colorType == 1)
				{
                    newString = "Ugly_Brown_Blue";
				}
				else if(colorType == 2)
				{
                    newString = "Ugly_Brown_Green";
				}
				else if(colorType == 3)
				{
                    newString = "Ugly_Brown_Purple";
				}
				else if(colorType == 4)
				{
                    newString = "Ugly_Brown_Red";
				}
				else if(colorType == 5)
				{
                    newString = "Ugly_Brown_Yellow";
				}
				hairColorStringForWhite = "Ugly_Brown_White";
			}
			else if(hairColorType == 3)
			{
				if(colorType == 1)
				{
                    newString = "Ugly_Black_Blue";
				}
				else if(colorType == 2)
				{
                    newString = "Ugly_Black_Green";
				}
				else if(colorType == 3)
				{
                    newString = "Ugly_Black_Purple";
				}
				else if(colorType == 4)
				{
                    newString = "Ugly_Black_Red";
				}
				else if(colorType == 5)
				{
                    newString = "Ugly_Black_Yellow";
				}
				hairColorStringForWhite = "Ugly_Black_White";
			}
		}
		else if(hairType == 5)
		{
			if(colorType == 1)
			{
                newString = "Cap_Blue";
			}
			else if(colorType == 2)
			{
                newString = "Cap_Green";
			}
			else if(colorType == 3)
			{
                newString = "Cap_Purple";
			}
			else if(colorType == 4)
			{
                newString = "Cap_Red";
			}
			else if(colorType == 5)
			{
                newString = "Cap_Yellow";
			}
			hairColorStringForWhite = "Cap_White";
		}
		return newString;
	}
	/// <summary>
	/// Returns the same sprite-name strings that updateFlag assigns, in the same index order.
	/// saveAndExit stores this value.
	/// </summary>
	public string getFlagName()
	{
		string flagString = null;

		if(flagIndex == 1)
		{
            flagString = "USA";
		}
		else if(flagIndex == 2)
		{
            flagString = "argentina";
		}
		else if(flagIndex == 3)
		{
            flagString = "Australia";
		}
		else if(flagIndex == 4)
		{
            flagString = "canada";
		}
		else if(flagIndex == 5)
		{
            flagString = "china";
		}
		else if(flagIndex == 6)
		{
            flagString = "czech";
		}
		else if(flagIndex == 7)
		{
            flagString = "french";
		}
		else if(flagIndex == 8)
		{
            flagString = "german";
		}
		else if(flagIndex == 9)
		{
            flagString = "india";
		}
		else if(flagIndex == 10)
		{
            flagString = "italy";
		}
		else if(flagIndex == 11)
		{
            flagString = "japan";
		}
		else if(flagIndex == 12)
		{
            flagString = "monaco";
		}
		else if(flagIndex == 13)
		{
            flagString = "russia";
		}
		else if(flagIndex == 14)
		{
            flagString = "serbia";
		}
		else if(flagIndex == 15)
		{
            flagString = "southKorea";
		}
		else if(flagIndex == 16)
		{
            flagString = "spain";
		}
		else if(flagIndex == 17)
		{
            flagString = "switzerland";
		}
		else if(flagIndex == 18)
		{
            flagString = "UAE";
		}
		else if(flagIndex == 19)
		{
            flagString = "UK";
		}
		return flagString;
	}

	/// <summary>
	/// Stores skin, hair texture and flag as resource or sprite names, and model, hair, accessory,
	/// hand and backhand as their integer counters. The "_white" skin name depends only on
	/// skinType.
	/// </summary>
	public void saveAndExit()
	{
		string newSkinString = getSkinTextureName();
		if(skinType == 1)
		{
            PlayerPrefs.SetString("player1skin_white", "Skin1_White");
		}
		else if(skinType == 2)
		{
            PlayerPrefs.SetString("player1skin_white", "Skin2_White");
		}
		else if(skinType == 3)
		{
            PlayerPrefs.SetString("player1skin_white", "Skin3_White");
		}
		else if(skinType == 4)
		{
            PlayerPrefs.SetString("player1skin_white", "Skin4_White");
		}

		// This call must stay before the next line, because it is what sets
		// hairColorStringForWhite for the current hair style and color.
		string newHairColorString = getHairTextureName();
		PlayerPrefs.SetString("player1hairColor_white", hairColorStringForWhite);

		string flagString = getFlagName();

		PlayerPrefs.SetString("player1skin", newSkinString);
		PlayerPrefs.SetInt("player1model", modelType);
		PlayerPrefs.SetInt("player1hair", hairType);
		PlayerPrefs.SetInt("player1accessory", accessoryType);
		PlayerPrefs.SetString("player1hairColor", newHairColorString);
		PlayerPrefs.SetInt("player1RightOrLeft", rightHandOrLeft);
		PlayerPrefs.SetInt("player1OneOrTwoHand", oneOrTwoHand);
		PlayerPrefs.SetString("player1name", playerName);
		PlayerPrefs.SetString("player1flag", flagString);
		PlayerPrefs.SetInt("player1createdYet", 22222);
		// Writes the preferences to disk before the FSM event below, so the stored values are
		// already saved when "exitNow" is handled.
		PlayerPrefs.Save();

        playerCreatorFSM.Fsm.Event("exitNow");
	}
}
