/*
 * Drives the game levels through Play.Run with scripted clicks, toggles and waits, then checks the
 * printed screens, the backend records and the loaded scenes. Output is split on "on screen in ",
 * so piece 0 is what came before the first show and piece n is the n-th show; Screen takes the
 * last. Tests that check uploads empty ParseObject first and prefix Upload, which sets the
 * GameLogic debug flag to false. Run(null, ...) keeps going in the scene an earlier call started.
 */
using System.Linq;
using Parse;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class LevelTests {
	static string Upload = "set GameLogic debug false;";

	[Fact]
	public void EasyLevelScoresTheLastFourBitsAndWinsAtTwelve() {
		// Toggles stay on between submissions. The first submit has panels 4 and 5 on, giving
		// xxxx1100 and 4 points. The second adds 6 and 7, giving xxxx1111 and reaching the goal of
		// 12.
		var output = Run("easy_level", "show;wait 2;show;toggle AnswerPanel 4;toggle AnswerPanel 5;click Submit;wait 1;show;wait 1.1;"
			+ "toggle AnswerPanel 6;toggle AnswerPanel 7;click Submit;wait 1;show;click Continue");
		var screens = output.Split("on screen in ");
		Assert.Contains("LoadingBar: Loading...", screens[1]);
		Assert.DoesNotContain("Submit", screens[1]);
		Assert.Contains("buttons: Submit, Start Game,", screens[2]);
		Assert.DoesNotContain("LoadingBar", screens[2]);
		Assert.Contains("SpeechScore: 4 points !", screens[3]);
		Assert.Contains("ScoreBarText: 4/12", screens[3]);
		Assert.Contains("Answer1 bits: xxxx1100", screens[3]);
		Assert.Contains("AnswerCount: Answer: 2/25", screens[4]);
		Assert.Contains("GameWon: You won!\nFinalScore: 12\n", screens[4]);
		Assert.Contains("ScoreBarText: 12/12", screens[4]);
		Assert.Contains("Answer2 bits: xxxx1111", screens[4]);
		Assert.DoesNotContain("Submit", screens[4]);
		Assert.Equal("intermission", Loaded(output).Last());
		// Winning on the first submission and clicking Replay is expected to reload easy_level
		// instead of going on to intermission.
		Assert.Equal("easy_level", Loaded(Run("easy_level", "wait 2;" + "toggle AnswerPanel 4;toggle AnswerPanel 5;toggle AnswerPanel 6;toggle AnswerPanel 7;click Submit;click Replay")).Last());
	}

	[Fact]
	public void SoloUploadsEachAnswerUnderANewSessionEachGame() {
		ParseObject.Clear();
		// The first game submits 10010110 for the winning 42. After Menu and Play, a second game
		// submits all zeros for 18. The session rises from 1 to 2, while submissionOrder starts
		// again at 1.
		var output = Run("solo", Upload + "wait 2;toggle AnswerPanel 0;toggle AnswerPanel 3;toggle AnswerPanel 5;toggle AnswerPanel 6;click Submit;wait 0.1;show;"
			+ "click Menu;click Play;" + Upload + "wait 2;click Submit;wait 0.1");
		var player = "playerId=" + SystemInfo.deviceUniqueIdentifier;
		Assert.Contains("GameWon: You won!\nFinalScore: 42\n", Screen(output));
		Assert.Contains("ScoreBarText: 42/42", Screen(output));
		Assert.Contains("backend: saved Answer " + player + " session=1 guess=[1,0,0,1,0,1,1,0] score=42 submissionOrder=1 level=1 usedHelp=False", output);
		Assert.Contains("backend: saved Answer " + player + " session=2 guess=[0,0,0,0,0,0,0,0] score=18 submissionOrder=1 level=1", output);
		Assert.Equal(new[] { "solo", "menu", "solo" }, Loaded(output));
	}

	[Fact]
	public void AnswerPanelHoldsOneBitPerToggleBesideOtherChildren() {
		Host.Start("solo");
		// An extra child with no toggle is added to AnswerPanel; the answer must still read
		// exactly the eight toggled bits.
		new GameObject("Caption", typeof(RectTransform)).transform.parent = Find("AnswerPanel").transform;
		Run(null, "wait 2;toggle AnswerPanel 0;toggle AnswerPanel 3;toggle AnswerPanel 5;toggle AnswerPanel 6;click Submit;wait 0.1");
		Assert.Equal("10010110", Find("Answer1").GetComponent<PanelBehaviour>().getBits().ToBitString());
		Assert.Equal("score:42", Find("Score1").GetComponent<Text>().text);
		Assert.True(Find("GameWon").activeSelf);
	}

	[Fact]
	public void GameEndsAfterTwentyFiveAnswersWithTheBestScore() {
		// The first answer has bit 0 set and scores 20. Bit 0 is then turned off, and 24 all-zero
		// answers follow, so the game ends at 25 with 20 as the best. The Submit after game over
		// must leave the count at 25/25.
		var output = Run("solo", "wait 2;toggle AnswerPanel 0;" + Submits(1) + "toggle AnswerPanel 0;" + Submits(24) + "show;click Submit;wait 0.1;show");
		Assert.Contains("GameOver: Game Over\nFinalScore: 20\n", Screen(output));
		Assert.Contains("AnswerCount: Answer: 25/25", Screen(output));
		Assert.Contains("Answer25 bits: 00000000", Screen(output));
	}

	[Fact]
	public void NotesButtonHidesAndShowsTheClipboard() {
		// The first click changes the label to Show Notes; the second changes it back to Hide
		// Notes and plays clipboardUp.
		var output = Run("solo", "wait 2;click Consult Notes;show;click Consult Notes");
		Assert.Contains("NotesLabel: Show Notes", Screen(output));
		Assert.Equal("Hide Notes", Find("NotesLabel").GetComponent<Text>().text);
		Assert.Equal("clipboardUp", Find("NotesClipboard").GetComponent<Animation>().clip);
	}

	[Fact]
	public void HelpClipboardOffersTheSuggestionAfterTheFifthAnswer() {
		// After five answers, no Submit button shows until the suggestion is handled. Looking for
		// about a second and then using it commits 10011010, tinted, as answer 6. Frame timing
		// leaves the logged look time at 1 or 0.99, and answer 7 logs no help.
		var output = Run("random", Upload + "wait 2;" + Submits(4) + "click Submit;wait 0.1;show;click Look;wait 1;click Use Suggestion;wait 2.1;show;click Submit");
		Assert.Contains("Suggestion bits: 10011010", output);
		Assert.DoesNotContain("Submit", output.Split("on screen in ")[1]);
		Assert.Contains("Answer6 bits: 10011010 tinted 189,0,255,100", Screen(output));
		Assert.Contains("Score6: score:30", Screen(output));
		Assert.Contains("buttons: Submit,", Screen(output));
		Assert.DoesNotContain("Suggestion", Screen(output));
		Assert.Matches("guess=\\[1,0,0,1,1,0,1,0\\] score=30 submissionOrder=6 level=2 usedHelp=True lookedAtHelp=2 timeLookingAtHelp=(1|0.99)", output);
		Assert.Contains("submissionOrder=7 level=2 usedHelp=False lookedAtHelp=0", output);
	}

	[Fact]
	public void DiscardedSuggestionIsRecordedAsLookedAtAndPlayGoesOn() {
		// Discarding after five answers still logs the look (lookedAtHelp=3 here) and brings
		// Submit back.
		var output = Run("ranked", Upload + "wait 2;" + Submits(5) + "click Discard Suggestion;wait 0.1;show;click Submit");
		Assert.Contains("buttons: Submit,", Screen(output));
		Assert.Contains("submissionOrder=6 level=3 usedHelp=False lookedAtHelp=3", output);
	}

	[Fact]
	public void RandomHelpAnimatesSuggestionsAndUseCommitsOne() {
		// One second after Help, the readout shows "3 x Help" and there is no Use button yet.
		// After another 1.1 seconds, 10100101 appears with Use and Discard, and Use submits it as
		// the first answer.
		var output = Run("random", "wait 2;click Help;wait 1;show;wait 1.1;show;click Use;wait 2.1;show");
		var screens = output.Split("on screen in ");
		Assert.Contains("HelpReadout: 3 x Help", screens[1]);
		Assert.DoesNotContain("Use", screens[1]);
		Assert.Contains("HelpAnswer bits: 10100101", screens[2]);
		Assert.Contains("Use, Discard", screens[2]);
		Assert.Contains("Answer1 bits: 10100101", screens[3]);
		Assert.Contains("AnswerCount: Answer: 1/25", screens[3]);
		Assert.Contains("Try Again", screens[3]);
	}

	[Fact]
	public void HelpersHideTheirButtonAtTheirCap() {
		// Only the buttons line of the last screen is checked, because the readout also contains
		// the word Help. Ranked Help disappears after a single use.
		var output = Run("random", "wait 2;click Help;click Help;click Help;show;click Help;show");
		Assert.Contains("HelpReadout: 1 x Help", output);
		Assert.DoesNotContain("Help", Screen(output).Split("buttons: ")[1].Split('\n')[0]);
		output = Run("ranked", "wait 2;click Ranked Help;show;click Ranked Help;show");
		Assert.Contains("RankedHelpReadout: 1 x Ranked Help", output);
		Assert.DoesNotContain("Ranked Help", Screen(output));
	}

	[Fact]
	public void RankedHelpShowsAnotherPlayersAnswerAtTheSameOrder() {
		ParseObject.Clear();
		// A record from another device is seeded at submissionOrder 1 so that, after one answer,
		// Ranked Help with onlineHelp on finds it. The loading bar is still up at half a second,
		// and the guess 11010110 is shown by three seconds.
		var other = new ParseObject("Answer");
		other["playerId"] = "another device";
		other["guess"] = new[] { 1, 1, 0, 1, 0, 1, 1, 0 };
		other["submissionOrder"] = 1;
		other["score"] = 30;
		other.SaveAsync();
		var output = Run("ranked", "set RankedHelp onlineHelp true;wait 2;" + Submits(1) + "click Ranked Help;wait 0.5;show;wait 3;show");
		Assert.Contains("LoadingBar: Loading...", output.Split("on screen in ")[1]);
		Assert.Contains("HelpAnswer bits: 11010110", Screen(output));
		Assert.DoesNotContain("LoadingBar", Screen(output));
		Assert.Equal("1 x Ranked Help", Find("RankedHelpReadout").GetComponent<Text>().text);
		Assert.Contains("Answered", Screen(output));
		// In a fresh scene without onlineHelp set, the same click shows 10100101 instead.
		output = Run("ranked", "wait 2;click Ranked Help;wait 3.1;show");
		Assert.Contains("HelpAnswer bits: 10100101", Screen(output));
	}

	[Fact]
	public void AlienAnswersWithARandomResponseAndSpeech() {
		ParseObject.Clear();
		// With the backend empty, no match is found and the alien answers all zeros, with 20 to 29
		// capital letters of speech and a response from 1 to 4.
		var output = Run("ranked", "set RankedHelp onlineHelp true;wait 2;click Ranked Help;wait 3.1;show");
		Assert.Contains("no results found", output);
		Assert.Contains("HelpAnswer bits: 00000000", Screen(output));
		Assert.Matches("AlienSpeech: [A-Z]{20,29}\n", Screen(output));
		Assert.Matches("alien character animator: state , trigger Answered, randomResponse [1-4]\n", Screen(output));
		Assert.Contains("buttons: Submit,", Screen(output));
	}

	[Fact]
	public void StatusHelpFillsAndRecordsTheTablesAnswerOnce() {
		// Status Help commits 10100101 (score 26) as Answer1 at once, brings its readout to 0 and
		// hides the button.
		var output = Run("status", "wait 2;click Status Help;wait 1.1;show");
		Assert.Contains("AnswerPanel bits: 10100101", Screen(output));
		Assert.Contains("Answer1 bits: 10100101", Screen(output));
		Assert.Contains("Score1: score:26", Screen(output));
		Assert.DoesNotContain("Status Help", Screen(output));
		Assert.Equal("0 x Status Help", Find("StatusHelpReadout").GetComponent<Text>().text);
		// With onlineHelp on, the test sets the status answer and clears the waiting flag itself.
		// It expects 11000011 to be committed 1.1 seconds later.
		Run("status", "set StatusHelp onlineHelp true;wait 2;click Status Help");
		var status = Find("StatusHelp").GetComponent<StatusHelp>();
		status.setStatusAnswer(new[] { 1, 1, 0, 0, 0, 0, 1, 1 });
		status.setWaitingOnParse(false);
		Assert.Contains("Answer1 bits: 11000011", Screen(Run(null, "wait 1.1;show")));
	}

	[Fact]
	public void RankStatusLetsThePlayerChooseTheHelper() {
		// Switching from Ranked Helper to Status Helper before using the suggestion is expected to
		// show 10011010 and log level 5 with lookedAtHelp=4.
		var output = Run("rank_status", Upload + "wait 2;" + Submits(5) + "click Ranked Helper;show;click Status Helper;click Use Suggestion");
		Assert.Contains("Suggestion bits: 10011010", Screen(output));
		Assert.Contains("submissionOrder=6 level=5 usedHelp=True lookedAtHelp=4", output);
	}
}
