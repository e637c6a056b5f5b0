/*
 * Checks the character creator. One test runs the whole scene job with console output captured,
 * then proves the chosen profile was written to a file by reloading PlayerPrefs from it. The
 * others build the scene in memory, press its buttons through CreatorScene.Press, and read
 * textures, labels, parents and active flags back.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class CreatorTests
{
	/// <summary>
	/// Name of the texture on the object's renderer material, which the assertions use to see which
	/// skin, hair and colour were applied.
	/// </summary>
	static string Tex(GameObject g) { return g.renderer.material.mainTexture.name; }

	[Fact]
	public void JobSavesTheProfileALaterStartReadsBack()
	{
		string path = Path.Combine(Path.GetTempPath(), "creator-" + Guid.NewGuid() + ".txt");
		// Points PlayerPrefs at a fresh temporary file so this run's profile is read back alone
		// and can be deleted afterwards.
		PlayerPrefs.path = path;
		var output = new StringWriter();
		TextWriter before = Console.Out;
		// Output is captured for the label and event lines asserted below; the finally restores
		// the real writer even if the run throws.
		Console.SetOut(output);
		try { CreatorScene.Run(new[] { "increaseHair", "increaseHairColor", "decreaseFlag", "increaseHand", "decreaseBackhand", "name=Ana" }); }
		finally { Console.SetOut(before); }
		Assert.Contains("hairLabel=Short 1", output.ToString());
		Assert.Contains("flagLabel=UK", output.ToString());
		Assert.Contains("tshirt LH2H, tank LH2H; racquet on tshirtDudeLeftWrist", output.ToString());
		Assert.Contains("playerCreator:exitNow", output.ToString());

		// Clearing memory and then loading from the file means every value asserted below must
		// have been saved by the job.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Load();
		File.Delete(path);
		Assert.Equal("Skin1_Blue", PlayerPrefs.GetString("player1skin"));
		Assert.Equal("Skin1_White", PlayerPrefs.GetString("player1skin_white"));
		Assert.Equal(1, PlayerPrefs.GetInt("player1hair"));
		Assert.Equal("Short_Brown_Blue", PlayerPrefs.GetString("player1hairColor"));
		Assert.Equal("Short_Brown_White", PlayerPrefs.GetString("player1hairColor_white"));
		Assert.Equal(2, PlayerPrefs.GetInt("player1RightOrLeft"));
		Assert.Equal(2, PlayerPrefs.GetInt("player1OneOrTwoHand"));
		Assert.Equal("UK", PlayerPrefs.GetString("player1flag"));
		Assert.Equal("Ana", PlayerPrefs.GetString("player1name"));
		Assert.Equal(22222, PlayerPrefs.GetInt("player1createdYet"));
	}

	[Fact]
	public void SkinWrapsAndTheTextureFollowsSkinAndColour()
	{
		Scene.New();
		var c = CreatorScene.Build();
		// Four increases from the start come back to skin 1, and one decrease from there wraps
		// down to skin 4.
		for (int i = 0; i < 4; i++) CreatorScene.Press(c, "increaseSkin");
		Assert.Equal("Skin1_Blue", Tex(c.control.playerTshirtObject));
		Assert.Equal("Skin 1", c.labels[0].text);
		CreatorScene.Press(c, "decreaseSkin");
		CreatorScene.Press(c, "decreaseColor");
		Assert.Equal("Skin4_Yellow", Tex(c.control.playerTshirtObject));
		Assert.Equal("Cap_Yellow", Tex(c.control.hair5.GetComponent<hairAccessory>().prop1));
	}

	[Fact]
	public void ModelChangeMovesTheHairToTheOtherHead()
	{
		Scene.New();
		var c = CreatorScene.Build();
		CreatorScene.Press(c, "decreaseModel");
		Assert.Same(c.control.tankDudeHeadTOP, c.control.overallHairParent.transform.parent);
		Assert.Equal(c.control.tankDudeHeadTOP.position, c.control.overallHairParent.transform.position);
		Assert.False(c.control.playerTshirtObject.activeSelf);
		Assert.Equal("Skin1_Blue", Tex(c.control.playerTankObject));
		CreatorScene.Press(c, "increaseModel");
		Assert.Same(c.control.tshirtDudeHeadTOP, c.control.overallHairParent.transform.parent);
		Assert.True(c.control.playerTshirtObject.activeSelf);
	}

	[Fact]
	public void HairShowsOnlyTheChosenStyleWithItsAccessory()
	{
		Scene.New();
		var c = CreatorScene.Build();
		CreatorScene.Press(c, "increaseAccessory");
		// After decreaseHair only the fourth style is active, and with the accessory stepped up
		// that style hides its prop until the accessory is stepped back.
		CreatorScene.Press(c, "decreaseHair");
		hairAccessory a = c.control.hair4.GetComponent<hairAccessory>();
		Assert.Equal(new[] { false, false, false, true, false }, Array.ConvertAll(c.hairs, h => h.activeSelf));
		Assert.False(a.prop1.activeSelf);
		Assert.Equal("Ugly_Blonde_Blue", Tex(a.myHair));
		CreatorScene.Press(c, "decreaseAccessory");
		Assert.True(a.prop1.activeSelf);
	}
}
