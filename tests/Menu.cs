/*
 * Tests the main menu, the name screen and the HUD by clicking buttons by label and matching the
 * strings in GUI.drawn.
 */
using UnityEngine;
using Xunit;

public class Menu : Game
{
	[Fact]
	public void StartGameShowsTheNameScreenWithAGeneratedName()
	{
		Host.Load(0);
		Frames(1);
		Assert.Contains("Button: Start Game", GUI.drawn);
		Assert.Contains("Box: Created by", Drawn);
		Click("Start Game");
		Assert.Contains("Box: What's you name, Commander?", GUI.drawn);
		// A generated name is one capital and one to fourteen lowercase letters.
		Assert.Matches("TextField: [A-Z][a-z]{1,14}\n", Drawn);
	}

	[Fact]
	public void NameScreenTakesANameThenLoadsTheCaveWithTheTutorial()
	{
		Host.Load(0);
		Frames(1);
		Click("Start Game");
		GUI.typed = "Bartholomew Longname";
		Frames(1);
		// The twenty-character name shows cut to its first fifteen characters.
		Assert.Contains("TextField: Bartholomew Lon", GUI.drawn);
		Click("Random Name");
		Assert.DoesNotContain("TextField: Bartholomew Lon", GUI.drawn);
		Click("Let's Go!");
		Assert.Equal(new[] { "Box: Loading" }, GUI.drawn);
		Assert.Equal(1, Application.loadedLevel);
		Host.scene.Remove(Find("EnemyController"));
		// The tutorial text is still drawn 499 frames after loading and is gone on the 500th.
		Frames(499);
		Assert.Matches("Commander [A-Z][a-z]+!\nWe've crashed in this cave!\nFind 20 Replacement Parts", Drawn);
		Frames(1);
		Assert.DoesNotContain("Replacement Parts", Drawn);
	}

	[Fact]
	public void HudShowsHullPartsAndCommander()
	{
		ToCave("Zed");
		Assert.Equal(new[] { "Box: Hull-Integrity: 100%", "Box: Parts Found: 0", "Box: Cmdr. Zed" }, GUI.drawn.GetRange(0, 3));
	}
}
