/*
 * Tests sound toggling, the persistence of single objects across scene loads, remains timing and
 * anchoring, each driving the engine frame by frame through the base class helpers and checking
 * scene objects or GUI.drawn after set frame counts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Effects : Game
{
	[Fact]
	public void EachPressOfMSwitchesTheMusicOnce()
	{
		Host.Load(0);
		Frames(1);
		AudioSource music = Get<AudioSource>("SoundSource(Clone)");
		Input.keys.Add(KeyCode.M);
		Frames(1);
		// One frame with M held turns the music off and its volume to zero; holding M for thirty
		// more frames leaves it off, so a held key switches only once.
		Assert.True(!SoundSource.soundOn && music.volume == 0);
		Frames(30);
		Assert.False(SoundSource.soundOn);
		// Releasing M for a frame lets the next press count as new.
		Input.keys.Clear();
		Frames(1);
		Input.keys.Add(KeyCode.M);
		Frames(1);
		Assert.True(SoundSource.soundOn && music.volume == 1);
		Input.keys.Clear();
		Frames(20);
		// The queued click is consumed by calling SoundButton directly, whose label reads "Sound
		// On" while sound is on.
		GUI.clicks.Add("Sound On");
		Get<Gui>("Gui(Clone)").SoundButton();
		Assert.Equal("Button: Sound On", GUI.drawn.Last());
		Assert.True(!SoundSource.soundOn && music.volume == 0);
	}

	[Fact]
	public void OneGuiAndOneSoundSourceThroughEveryLoad()
	{
		ToCave("Zed");
		GameObject gui = GameObject.FindGameObjectWithTag("Gui"), soundSource = GameObject.FindGameObjectWithTag("SoundSource");
		Get<Player>("Player").TakeDamage(100);
		Frames(1);
		Click("Continue");
		Frames(1);
		Click("Start Game");
		Click("Let's Go!");
		Frames(1);
		Assert.Equal(1, Application.loadedLevel);
		// Single throws on zero or several matches, so both asserts prove that death, the menu and
		// the reload kept one instance each.
		Assert.Same(gui, Host.scene.Single(o => o.tag == "Gui"));
		Assert.Same(soundSource, Host.scene.Single(o => o.tag == "SoundSource"));
	}

	[Fact]
	public void RemainsShowFadeMoveAndGoAfterTheirLifetimes()
	{
		LoadCave();
		Get<Player>("Player").TakeDamage(100);
		Enemies()[0].TakeDamage(100);
		Get<Gem>("Gem").SelfDestruct();
		Renderer faded = Get<Renderer>("Enemy Remains(Clone)");
		Transform moved = Find("Gem Remains(Clone)").transform;
		// Timeline after the deaths: enemy remains stay hidden for one frame, gem remains sit at y
		// 0 at frame 150, player remains go at frame 251, gem remains reach y 3 at frame 301,
		// enemy remains fade from alpha 1 to 0.51 by frame 351, and gem remains are destroyed by
		// frame 551 and enemy remains at frame 552.
		Frames(1);
		Assert.False(faded.enabled);
		Frames(1);
		Assert.True(faded.enabled);
		Frames(148);
		Assert.Equal(0, moved.position.y);
		Frames(100);
		Assert.Equal(1, Count("Player Remains(Clone)"));
		Frames(1);
		Assert.Equal(0, Count("Player Remains(Clone)"));
		Frames(50);
		Assert.Equal(3, moved.position.y, 2);
		Assert.Equal(1, faded.material.color.a);
		Frames(50);
		Assert.Equal(0.51, faded.material.color.a, 2);
		Frames(200);
		Assert.False(moved);
		Assert.True(faded);
		Frames(1);
		Assert.False(faded);
	}

	[Fact]
	public void AnchorsKeepBodyTurretAndWheelsAtThePlayer()
	{
		LoadCave();
		Input.axes["VerticalLeft"] = 1;
		Frames(10);
		Vector3 player = Find("Player").transform.position;
		// Six anchored objects must share the player's exact position after ten frames of driving.
		Assert.Equal(6, Host.scene.Count(o => o.GetComponent(typeof(Anchor)) && o.transform.position.Equals(player)));
	}
}
