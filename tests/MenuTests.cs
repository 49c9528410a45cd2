/*
 * Runs the splash, menu and end scenes through timed engine steps and clicks. It checks the menu's
 * panel slides, options, sound and portal sign-in. Page.handler sets how the hosting page answers
 * the game, and Page.calls records what the game asks of the page.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
	[Fact]
	public void SplashWaitsFadesThenLoadsTheMenuWithOneManager()
	{
		Engine.Start();
		Renderer flash = Find("flash").renderer;
		// At 1.5 seconds the flash is still clear. At 2.5 seconds it is partway faded and the
		// level hasn't changed yet; by 3.2 seconds it has.
		Engine.Run(1.5f);
		Assert.Equal(0, flash.material.color.a);
		Engine.Run(1);
		Assert.Equal("splash", Application.loadedLevelName);
		Assert.InRange(flash.material.color.a, 0.3f, 0.7f);
		Engine.Run(0.7f);
		Assert.Equal("menuInit", Application.loadedLevelName);
		Engine.Run(1);
		// A second later only one gameManager object exists in the menu.
		Assert.Single(Engine.Objects, o => o.name == "gameManager");
		AudioSource music = Find("Main Camera").audio;
		Assert.True(music.isPlaying);
		// Two seconds later the music is at full volume.
		Engine.Run(2);
		Assert.Equal(1, music.volume);
	}

	[Fact]
	public void PanelsSlideAndASecondClickWithinHalfASecondIsIgnored()
	{
		ToMenu();
		Transform menu = Find("menu").transform;
		Assert.Equal(0, Find("flash").renderer.material.color.a);
		Click("options");
		Assert.Equal(1, Find("options").renderer.material.color.a);
		// This click comes 0.2 seconds after the first, inside the half second, so it is ignored
		// and the panel stays on options.
		Engine.Run(0.2f);
		Click("creditos");
		Engine.Run(1.5f);
		Assert.Equal("options", menu.GetComponent<menuManager>().state);
		Assert.Equal(-15, menu.position.x, 1);
		Click("init");
		Engine.Run(1.5f);
		Assert.Equal(0, menu.position.x, 1);
	}

	[Fact]
	public void QualityStopsAtFantasticAndFastAndLaserSwitches()
	{
		ToMenu();
		Click("qualityPlus");
		Click("qualityPlus");
		Assert.Equal("Fantastic", Text("quality"));
		Click("qualityMinus");
		Click("qualityMinus");
		Click("qualityMinus");
		Assert.Equal("Fast", Text("quality"));
		Click("laserFast");
		Assert.Equal("Fast", Text("laser"));
		Assert.False(gameManager.laserGood);
		Click("laserGood");
		Assert.Equal("Good", Text("laser"));
	}

	[Fact]
	public void SoundToggleMutesAndShowsItsIcon()
	{
		ToMenu();
		Click("audio");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("sound off", Find("icon").GetComponent<GUITexture>().texture.name);
		Click("audio");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal("sound on", Find("icon").GetComponent<GUITexture>().texture.name);
		// After the two toggles, the audio button's red channel reads 0.5.
		Assert.Equal(0.5f, Find("audio").guiTexture.color.r);
	}

	[Fact]
	public void PortalCallbackSignsInAndAShortStringChangesNothing()
	{
		// The page answers the API load with the id, name and token joined by bars.
		Page.handler = Program.Portal("7|bob|secret");
		ToMenu();
		kongregateAPI portal = Find("KongregateAPI").GetComponent<kongregateAPI>();
		Assert.Equal(7, portal.userId);
		Assert.Equal("bob", kongregateAPI.username);
		Assert.Equal("secret", portal.gameAuthToken);

		// Two fields in place of three leave the signed-in user as it was.
		portal.SendMessage("OnKongregateAPILoaded", "8|eve");

		Assert.Equal("bob", kongregateAPI.username);
		Assert.Equal(7, portal.userId);
	}

	[Fact]
	public void OutsideThePortalNobodyAnswers()
	{
		ToMenu();
		// The init request is the only page call, and with no reply the name stays Guest.
		Assert.Contains("initAPI('KongregateAPI', 'OnKongregateAPILoaded')", Page.calls.Single());
		Assert.Equal("Guest", kongregateAPI.username);
	}

	[Fact]
	public void EndSceneNoStartGoesBackToTheMenu()
	{
		ToMenu();
		Application.LoadLevel("end");
		Engine.Run(1.2f);
		Click("noStart");
		Engine.Run(1.1f);
		Assert.Equal("menuInit", Application.loadedLevelName);
	}
}
