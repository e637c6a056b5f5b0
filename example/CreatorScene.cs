// The player creator scene: the t-shirt and tank-top bodies (animators, head and wrist bones), the five hair
// objects with their props under one hair root, the labels, the flag, the racquet and the creator's state
// machine, in the look the creator's starting selection stands for. Buttons are messages sent by name.
using System;
using System.Linq;
using UnityEngine;

public static class CreatorScene
{
	/// <summary>
	/// Build's result: the creator control, the five hair objects in style order (index 0 is hair1,
	/// which is p.hair1), and nine labels for Run to print, the eight localized ones followed by
	/// the flag label.
	/// </summary>
	public class Creator
	{
		public playerCreatorControl control;
		public GameObject[] hairs;
		public UILabel[] labels;
	}

	// One body: the parent with the animator, the mesh object, and the head and wrist bones.
	static GameObject Body(string name, out GameObject mesh, out Transform head, out Transform rightWrist, out Transform leftWrist)
	{
		GameObject parent = Scene.Make(name);
		Scene.Add<Animator>(parent);
		mesh = Scene.Make(name + "Mesh", null, parent.transform);
		Scene.Add<SkinnedMeshRenderer>(mesh).material.mainTexture = Resources.Load("Skin1_Blue") as Texture;
		// The head and wrist bones hang under the mesh object, not the parent, so deactivating a
		// mesh also hides its bones and everything attached to them, such as the hair root and the
		// racquet.
		head = Scene.Make(name + "HeadTOP", null, mesh.transform, new Vector3(0, 1.8f, 0)).transform;
		rightWrist = Scene.Make(name + "RightWrist", null, mesh.transform, new Vector3(0.5f, 1, 0)).transform;
		leftWrist = Scene.Make(name + "LeftWrist", null, mesh.transform, new Vector3(-0.5f, 1, 0)).transform;
		return parent;
	}

	/// <summary>
	/// Returns the UILocalize rather than the UILabel on the same object; Build finds the label
	/// again through GetComponent when it fills Creator.labels.
	/// </summary>
	static UILocalize Label(string name, string key)
	{
		GameObject g = Scene.Make(name);
		Scene.Add<UILabel>(g);
		UILocalize l = Scene.Add<UILocalize>(g);
		l.key = key;
		l.Localize();
		return l;
	}

	public static Creator Build(string playerName = "Player")
	{
		var c = new Creator();
		// The control and its state machine exist before the bodies, labels and hair are assigned
		// to its fields, and Run reads the created objects back through those same fields.
		playerCreatorControl p = c.control = Scene.Add<playerCreatorControl>(Scene.Make("playerCreator"));
		p.playerName = playerName;
		p.playerCreatorFSM = Scene.Add<PlayMakerFSM>(p.gameObject);
		p.playerCreatorFSM.FsmName = "playerCreator";

		p.playerTshirtParent = Body("tshirtDude", out p.playerTshirtObject, out p.tshirtDudeHeadTOP, out p.tshirtDudeRightWrist, out p.tshirtDudeLeftWrist);
		p.playerTankParent = Body("tankDude", out p.playerTankObject, out p.tankDudeHeadTOP, out p.tankDudeRightWrist, out p.tankDudeLeftWrist);
		// Only the t-shirt mesh stays active, matching the model1 label; Run later reports
		// whichever of the two meshes is active.
		p.playerTankObject.SetActive(false);
		string[] controllers = { "idle", "RH1H", "RH2H", "LH1H", "LH2H" };
		// The controllers carry only names, in the order of the array, so ctl[0] is idle and
		// ctl[4] is LH2H; the printed animator names come straight from here.
		var ctl = controllers.Select(n => new RuntimeAnimatorController { name = n }).ToArray();
		p.idleAnimator = ctl[0]; p.actionAnimatorRH1H = ctl[1]; p.actionAnimatorRH2H = ctl[2]; p.actionAnimatorLH1H = ctl[3]; p.actionAnimatorLH2H = ctl[4];
		p.playerTshirtParent.GetComponent<Animator>().runtimeAnimatorController = p.idleAnimator;
		p.playerTankParent.GetComponent<Animator>().runtimeAnimatorController = p.idleAnimator;

		// The hair root on the t-shirt head; styles 1-4 have a hair mesh and a prop, the cap (5) only its prop.
		p.overallHairParent = Scene.Make("overallHairParent", null, p.tshirtDudeHeadTOP);
		p.overallHairParent.transform.localPosition = Vector3.zero;
		string[] textures = { "Short_Blonde_Blue", "Short_Blonde_Blue", "Long_Blonde_Blue", "Ugly_Blonde_Blue", "Cap_Blue" };
		c.hairs = new GameObject[5];
		// Each style gets a hairN object with a hairAccessory; for i = 4 the mesh branch is
		// skipped, so hair5 keeps a null myHair and only its prop, and Tex later prints "-" for
		// it.
		for (int i = 0; i < 5; i++)
		{
			GameObject hair = c.hairs[i] = Scene.Make("hair" + (i + 1), null, p.overallHairParent.transform);
			hairAccessory a = Scene.Add<hairAccessory>(hair);
			Texture t = Resources.Load(textures[i]) as Texture;
			if (i < 4)
			{
				a.myHair = Scene.Make("hair" + (i + 1) + "Mesh", null, hair.transform);
				Scene.Add<SkinnedMeshRenderer>(a.myHair).material.mainTexture = t;
			}
			a.prop1 = Scene.Make("hair" + (i + 1) + "Prop", null, hair.transform);
			Scene.Add<MeshRenderer>(a.prop1).material.mainTexture = t;
			// Only hair5 (i == 4) starts active, matching the hair5 label, so exactly one style is
			// shown before any press.
			hair.SetActive(i == 4);
		}
		p.hair1 = c.hairs[0]; p.hair2 = c.hairs[1]; p.hair3 = c.hairs[2]; p.hair4 = c.hairs[3]; p.hair5 = c.hairs[4];

		p.skinLabel = Label("skinLabel", "skin1");
		p.modelLabel = Label("modelLabel", "model1");
		p.colorLabel = Label("colorLabel", "color1");
		p.hairLabel = Label("hairLabel", "hair5");
		p.accessoryLabel = Label("accessoryLabel", "accessory2");
		p.hairColorLabel = Label("hairColorLabel", "hairColor1");
		p.rightOrLeftLabel = Label("rightOrLeftLabel", "rightOrLeft1");
		p.oneOrTwoLabel = Label("oneOrTwoLabel", "oneOrTwo1");
		p.flagSprite = Scene.Add<UISprite>(Scene.Make("flagSprite"));
		p.flagSprite.spriteName = "USA";
		p.flagLabel = Scene.Add<UILabel>(Scene.Make("flagLabel"));
		p.flagLabel.text = "USA";
		// The eight UILocalize results are mapped to their UILabels and the flag label is
		// appended, giving nine entries.
		c.labels = new[] { p.skinLabel, p.modelLabel, p.colorLabel, p.hairLabel, p.accessoryLabel, p.hairColorLabel, p.rightOrLeftLabel, p.oneOrTwoLabel }
			.Select(l => l.GetComponent<UILabel>()).Concat(new[] { p.flagLabel }).ToArray();

		// The racquet in the t-shirt body's right hand, as the right-handed selection places it.
		p.racquet = Scene.Make("racquet", null, p.tshirtDudeRightWrist);
		p.racquet.transform.localPosition = new Vector3(-0.01111173f, -0.05193311f, 0.01447231f);
		p.racquet.transform.localEulerAngles = new Vector3(288.0959f, 140.8834f, 199.9177f);
		// One frame is stepped after everything is wired, so the scene has run once before the
		// first press.
		Engine.Step();
		return c;
	}

	// Presses a button: its message to the creator, then a few frames for a coroutine (the model swap) to end.
	public static void Press(Creator c, string button)
	{
		c.control.gameObject.SendMessage(button);
		Engine.Run(0.1f);
	}

	/// <summary>
	/// Gives "-" for a missing object (the cap's myHair), "null" for a material with no texture,
	/// and otherwise the texture's name.
	/// </summary>
	static string Tex(GameObject g) { return g == null ? "-" : g.renderer.material.mainTexture == null ? "null" : g.renderer.material.mainTexture.name; }

	[Job("creator", "[clicks...] [name=N]: presses the creator's buttons (increaseSkin, decreaseModel, increaseFlag, ...), saves, prints the look and the profile")]
	public static void Run(string[] args)
	{
		Scene.New();
		Creator c = Build(Scene.Arg(args, "name", "Player"));
		playerCreatorControl p = c.control;
		// Every argument without '=' is a button name, pressed in the order given; name=N was
		// already used by Build, and saveAndExit always comes last so the look is saved before
		// printing.
		foreach (string click in args.Where(a => !a.Contains('='))) Press(c, click);
		Press(c, "saveAndExit");

		Console.WriteLine("labels: " + string.Join(" | ", c.labels.Select(l => l.name + "=" + l.text)) + " | flagSprite=" + p.flagSprite.spriteName);
		GameObject body = p.playerTshirtObject.activeSelf ? p.playerTshirtObject : p.playerTankObject;
		// First throws if no hair object is active, so the presses are expected to leave one style
		// showing.
		GameObject hair = c.hairs.First(h => h.activeSelf);
		hairAccessory a = hair.GetComponent<hairAccessory>();
		Console.WriteLine("body: " + body.name + " texture " + Tex(body) + "; hair: " + hair.name + " on " + p.overallHairParent.transform.parent.gameObject.name
			+ " texture " + Tex(a.myHair) + "; prop " + (a.prop1.activeSelf ? "shown" : "hidden") + " texture " + Tex(a.prop1));
		Console.WriteLine("animators: tshirt " + p.playerTshirtParent.GetComponent<Animator>().runtimeAnimatorController.name
			+ ", tank " + p.playerTankParent.GetComponent<Animator>().runtimeAnimatorController.name + "; racquet on " + p.racquet.transform.parent.gameObject.name);
		// Lists every state machine event recorded so far and the number of PlayerPrefs saves;
		// each stored key and value follows on its own line.
		Console.WriteLine("events: " + string.Join(" ", HutongGames.PlayMaker.Fsm.all) + "; saves " + PlayerPrefs.saves);
		foreach (var kv in PlayerPrefs.All) Console.WriteLine("  " + kv.Key + " = " + kv.Value);
	}
}
