/*
 * Drives the menu, intro, intermission, triary, video and persistent objects through Play.Run. It
 * checks printed screens, the scene list Loaded extracts, and objects fetched by Find, which takes
 * the last object of a name in Engine.Objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class SceneTests {
	[Fact]
	public void MenuModesPickTheLevelThatPlayLoads() {
		// Picking several modes, each followed by Play, is expected to load only the last choice,
		// random. With no choice, Play loads solo.
		Assert.Equal(new[] { "menu", "random" }, Loaded(Run("menu", "click Status;click Play;click Rank Status;click Play;click Random;click Play")));
		Assert.Equal(new[] { "menu", "ranked" }, Loaded(Run("menu", "click Ranked;click Play")));
		Assert.Equal(new[] { "menu", "solo" }, Loaded(Run("menu", "click Play")));
		Assert.Equal(new[] { "menu", "intro" }, Loaded(Run("menu", "click Intro")));
	}

	[Fact]
	public void TokenPanelShowsThisDevicesIdAndCopiesIt() {
		// The Copy button is absent until the m key is pressed; after that it puts the device
		// identifier on the system clipboard.
		var output = Run("menu", "wait 0.1;click Copy;key m;wait 0.1;click Copy;show");
		Assert.Contains("no button Copy on screen", output);
		Assert.Contains("Token: " + SystemInfo.deviceUniqueIdentifier + "\n", Screen(output));
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, GUIUtility.systemCopyBuffer);
	}

	[Fact]
	public void IntroTypesTheStoryAndNextMovesItOnToTheEasyLevel() {
		var output = Run("intro", "wait 0.2;show");
		// After 0.2 seconds only the start of the story is typed; the optional e allows for frame
		// timing.
		Assert.Matches("IntroText: An inte?\n", Screen(output));
		Assert.Equal("voice1", Find("VoiceOver").GetComponent<AudioSource>().clip.name);
		output = Run("intro", "wait 5;show;click Next;click Next;wait 5;show;click Next;click Next;click Next;wait 6.5");
		Assert.Contains("IntroText: An intergalactic federation has sent an ambassador. And you just happen to be the first person the Alien runs into!\n", output);
		Assert.Contains("ClickHint: Click a symbol", Screen(output));
		Assert.Contains("IntroPanel bits: 00000000", Screen(output));
		// These are the values the intro leaves behind: the highway raised to y 5, the alien
		// turned to 80 degrees, the light at 0.5 within two decimals and the planet past 100
		// degrees.
		Assert.Equal(5, Find("Highway2").transform.position.y);
		Assert.True(Find("BeamMeDown").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(80, Find("alienParent").transform.rotation.eulerAngles.y);
		Assert.Equal(0.5f, Find("Light").GetComponent<Light>().intensity, 2);
		Assert.True(Find("Planet").transform.rotation.eulerAngles.y > 100);
		// Seven Next clicks from the start, or a single Skip, both end in easy_level.
		Assert.Equal(new[] { "intro", "easy_level" }, Loaded(Run("intro", "wait 0.1;click Next;click Next;click Next;click Next;click Next;click Next;click Next")));
		Assert.Equal(new[] { "intro", "easy_level" }, Loaded(Run("intro", "wait 0.1;click Skip")));
	}

	[Fact]
	public void IntermissionExplainsTheChosenLevelThenLoadsIt() {
		var output = Run("intermission", "click SetLevelRandom;wait 6;show;click Continue;wait 5;show;click Continue;wait 7;show;click Continue");
		Assert.Contains("IntermissionText: Yes, well, that was just to test", output);
		Assert.Contains("IntermissionText: You are not the only one trying to save mankind. After your 5th attempt, I’ll allow you to see a suggestion from another player.\n", output);
		Assert.Contains("IntermissionText: Keep in mind", Screen(output));
		Assert.Equal(new[] { "intermission", "random" }, Loaded(output));
		Assert.Equal(new[] { "intermission", "solo" }, Loaded(Run("intermission", "click SetLevelSolo;wait 6;click Continue")));
		// Replay loads intermission again, and LoadStatusLevel goes straight to status.
		Assert.Equal(new[] { "intermission", "intermission", "status" }, Loaded(Run("intermission", "click Replay;click LoadStatusLevel")));
	}

	[Fact]
	public void TriarySubmitScoresAndKeepsTheBestSoFar() {
		// Each Slot 1 click moves the second position to its next symbol, from 0 to 1 to 2. The
		// layout with 1 scores 10 and the one with 2 scores 8, so BestSoFar keeps the 10 layout.
		var output = Run("triary", "wait 0.1;click Submit;click Slot 1;click Submit;show;click Slot 1;click Submit;show");
		Assert.Contains("Score: score:10\nTries: tries:2\nBest: Best so far:10", output);
		Assert.Contains("Score: score:8\nTries: tries:3\nBest: Best so far:10", Screen(output));
		Assert.Contains("Panel symbols: 02000000\nBestSoFar symbols: 01000000", Screen(output));
		Assert.Equal(new[] { 0, 1, 0, 0, 0, 0, 0, 0 }, Find("BestSoFar").GetComponent<TripplePanelBehaviour>().getSymbolsArray());
	}

	[Fact]
	public void VideoEndsWithReplayWhichPlaysItAgain() {
		var output = Run("win", "wait 2;show");
		var sound = Find("Video").GetComponent<AudioSource>();
		// At 2 seconds the video plays with no buttons. Replay appears by 3.5 seconds, and
		// clicking it restarts both the sound and the movie.
		Assert.Contains("buttons: \n", Screen(output));
		Assert.True(sound.isPlaying);
		output = Run("win", "wait 3.5;show;click Replay;wait 0.1");
		Assert.Contains("buttons: Replay\n", Screen(output));
		Assert.True(Find("Video").GetComponent<AudioSource>().isPlaying);
		Assert.True(Find("Video").GetComponent<playVideo>().mov.isPlaying);
	}

	[Fact]
	public void MusicOutlivesTheMenuAndAnalyticsHidesUnlessUsed() {
		Run("menu", "wait 0.1;click Play");
		// After leaving the menu, Music is still active in solo while MenuLogic is gone.
		// GameAnalytics stays inactive unless useGA is set to true.
		Assert.Equal("solo", Application.loadedLevelName);
		Assert.True(Find("Music").activeInHierarchy);
		Assert.DoesNotContain(Engine.Objects, g => g.name == "MenuLogic");
		Run("menu", "wait 0.1");
		Assert.False(Find("GameAnalytics").activeSelf);
		Run("menu", "set GameAnalytics useGA true;wait 0.1");
		Assert.True(Find("GameAnalytics").activeSelf);
	}
}
