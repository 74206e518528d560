// The scenes the host builds: each holds just the objects, components and field values that the
// scripts use, under the names they look up. Art (sounds, the movie, textures) is blank.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

	/// <summary>
	/// Called through Engine.BuildScene after Engine.Load has dropped the old scene; a name not
	/// listed builds nothing, leaving only the objects kept with DontDestroyOnLoad.
	/// </summary>
	public static void Build(string name) {
		switch (name) {
		case "menu": Menu(); break;
		case "intro": Intro(); break;
		case "intermission": Intermission(); break;
		case "win": Win(); break;
		case "triary": Triary(); break;
		// These six scenes share one builder; the name decides the GameLogic tag and which helpers
		// are added.
		case "easy_level": case "solo": case "random": case "ranked": case "status": case "rank_status": Level(name); break;
		}
	}

	static void Menu() {
		var menu = Add<MenuLogic>("MenuLogic");
		// Each button binds a method of this MenuLogic instance when the scene is built.
		Button("Solo", null, true, menu.soloButtonClicked);
		Button("Random", null, true, menu.randomButtonClicked);
		Button("Ranked", null, true, menu.rankedButtonClicked);
		Button("Status", null, true, menu.statusButtonClicked);
		Button("Rank Status", null, true, menu.ranked_statusButtonClicked);
		Button("Play", null, true, menu.playButtonClicked);
		Button("Intro", null, true, menu.loadIntro);
		var token = Add<TokenProvider>("TokenProvider");
		// TokenHolder is zero-scaled, so the Token label and Copy button under it stay off the
		// host's screen until something restores its scale.
		var holder = Hidden(Obj("TokenHolder"));
		token.TokenPanel = R(Label("Token", holder.transform));
		Button("Copy", holder.transform, true, token.CopyTokenToClipboard);
		Add<DontUseGA>("GameAnalytics");
		Add<AudioSource>("Music").gameObject.AddComponent<DontDestroyOnLoad>();
	}

	static void Intro() {
		var logic = Add<IntroLogic>("IntroLogic");
		// Hidden keeps an object active, so GameObject.Find and its behaviours still reach it, but
		// its zero scale keeps it and its children out of the host's on-screen lists.
		var background = Hidden(Obj("TextBackground"));
		logic.textBackground = R(background);
		logic.introText = Label("IntroText", background.transform);
		logic.clickHint = Label("ClickHint", null, "Click a symbol to change it", false);
		logic.introPanel = Bits("IntroPanel", null, false);
		// The panel is both inactive and zero-scaled; both must be undone before the host shows
		// it.
		Hidden(logic.introPanel.gameObject);
		logic.clipBoardRect = R(Hidden(Obj("Clipboard", null, false)));
		logic.openTextSound = Add<AudioSource>("OpenTextSound");
		logic.skip = R(Button("Skip", null, false, logic.skipButton));
		logic.highway = Obj("Highway").transform;
		// Three children of Highway at local x 0, 10 and 20, all at y 20.
		for (int i = 0; i < 3; i++) Obj("Highway" + i, logic.highway).transform.localPosition = new Vector3(i * 10, 20, 0);
		logic.voiceOver = Add<IntroVoiceOver>("VoiceOver");
		logic.voiceOver.gameObject.AddComponent<AudioSource>();
		// Six clips named voice1 to voice6.
		logic.voiceOver.voices = Enumerable.Range(1, 6).Select(i => new AudioClip { name = "voice" + i }).ToList();
		var alien = Obj("alien", Obj("alienParent").transform);
		// Playing a state now gives GetCurrentAnimatorStateInfo a nonzero hash from the first
		// frame.
		alien.AddComponent<Animator>().Play("Base Layer.idle");
		var alienIntro = alien.AddComponent<AlienIntro>();
		// One button serves both scripts: a click runs logic.startIntro, then
		// alienIntro.handleNext.
		alienIntro.next = Button("Next", null, false, logic.startIntro, alienIntro.handleNext);
		logic.next = R(alienIntro.next);
		var quad = Obj("Quad");
		quad.AddComponent<Renderer>().sharedMaterial = new Material();
		quad.AddComponent<SimpleParallax>().scrollSpeed = 0.1f;
		// Parented under Sound so GameObject.Find("Sound/BeamMeDown") resolves.
		Add<AudioSource>("BeamMeDown", Obj("Sound").transform);
		Add<Light>("Light").gameObject.AddComponent<FadeInLight>();
		Add<Rotator>("Planet").y_rotSpeed = 10;
	}

	static void Intermission() {
		var logic = Add<IntermissionLogic>("IntermissionLogic");
		var background = Hidden(Obj("TextBackground"));
		logic.textBackground = R(background);
		logic.intermissionText = Label("IntermissionText", background.transform);
		logic.openTextSound = Add<AudioSource>("OpenTextSound");
		logic.continueButton = R(Button("Continue", null, false, logic.continueButtonPressed));
		Add<Animator>("alien character");
		foreach (var level in new[] { "Solo", "Random", "Ranked", "Status", "RankedStatus" }) {
			// Method binds by name, e.g. SetLevelRankedStatus and LoadRankedStatusLevel for the
			// last entry; a missing method fails the whole scene build.
			Button("SetLevel" + level, null, true, Method(logic, "SetLevel" + level));
			Button("Load" + level + "Level", null, true, Method(logic, "Load" + level + "Level"));
		}
		Button("Replay", null, true, logic.ReloadIntermissionLvL);
	}

	static void Win() {
		var video = Add<playVideo>("Video");
		video.rawImage = Add<RawImage>("Screen");
		// Three seconds of Time.time is 90 frames at the host's 1/30 step.
		video.mov = new MovieTexture { name = "movie", duration = 3 };
		video.sound = video.gameObject.AddComponent<AudioSource>();
		video.sound.Play();
		video.replayButton = R(Button("Replay", null, true, video.ReplayVideo));
	}

	static void Triary() {
		var logic = Add<TriaryGameLogic>("TriaryGameLogic");
		logic.panel = R(Symbols("Panel", true));
		logic.bestSoFar = R(Symbols("BestSoFar", false));
		logic.scoreReadOut = R(Label("Score"));
		logic.triesReadOut = R(Label("Tries"));
		logic.bestReadOut = R(Label("Best"));
		Button("Submit", null, true, logic.submitAnswerEventHandler);
	}

	/// <summary>Eight slots of three symbols; with buttons, "Slot N" moves slot N to its next symbol.</summary>
	static TripplePanelBehaviour Symbols(string name, bool buttons) {
		var panel = Add<TripplePanelBehaviour>(name);
		for (int i = 0; i < 8; i++) {
			var slot = Add<TrippleSymbol>(name + i, panel.transform);
			// Only symbol 0 is active, so each slot starts on symbol 0.
			for (int s = 0; s < 3; s++) Obj("Symbol" + s, slot.transform, s == 0);
			// slot is declared inside the loop, so each lambda keeps its own slot; a slot on
			// symbol 2 wraps to (2 + 1) % 3 = 0.
			if (buttons) Button("Slot " + i, null, true, () => slot.setSymbol((slot.getCurrentSymbol() + 1) % 3));
		}
		return panel;
	}

	/// <summary>easy_level and the five tagged levels; the help levels get the helpers too.</summary>
	static void Level(string name) {
		var game = Add<GameLogic>("GameLogic");
		// easy_level stays "Untagged"; the other five carry their scene name as tag.
		if (name != "easy_level") game.gameObject.tag = name;
		var gui = game.gameObject.AddComponent<GUIHandler>();
		gui.master = game;
		game.answerPanel = Bits("AnswerPanel", null, false);
		game.loadingBar = R(Label("LoadingBar", null, "Loading..."));
		game.loadingBar.gameObject.AddComponent<Animation>().Play("loading");
		game.answerCountReadOut = R(Label("AnswerCount"));
		// GameLogic and GUIHandler share the one bubble, which starts inactive and zero-scaled.
		game.speechBubble = gui.AlienSpeechBubble = R(Hidden(Obj("SpeechBubble", null, false)));
		game.AlienSpeechScore = R(Label("SpeechScore", game.speechBubble));
		// Submit runs GameLogic's handler, then the GUI's; it starts inactive.
		game.submitAnswer = gui.SubmitAnswer = R(Button("Submit", null, false, game.submitAnswerEventHandler, gui.SubmitAnswerEventHandlerGUI));
		game.GameOver = Label("GameOver", null, "Game Over", false).gameObject;
		game.GameWon = Label("GameWon", null, "You won!", false).gameObject;
		gui.GameWon = R(game.GameWon);
		// Both labels are named FinalScore; a lookup by name in creation order finds the Game Over
		// one first.
		Label("FinalScore", game.GameOver.transform);
		Label("FinalScore", game.GameWon.transform);
		if (name == "easy_level") {
			var easy = game.gameObject.AddComponent<EasyLevelLogic>();
			// These buttons are active themselves but only on screen while GameWon is active.
			Button("Continue", game.GameWon.transform, true, easy.EasyLevelComplete);
			Button("Replay", game.GameWon.transform, true, easy.ReplayEasyLevel);
		} else Button("Continue", game.GameWon.transform, true, game.GameWonContinueButton);
		// No handlers: a click on it runs a frame and nothing else.
		game.startGameButton = R(Button("Start Game", null, false));
		game.menuButton = R(Button("Menu", null, true, game.menuButtonPressed));
		var notes = Add<clipboard>("NotesClipboard", null, false);
		notes.anim = notes.gameObject.AddComponent<Animation>();
		game.clipboard = R(notes);
		game.consultNotes = R(Button("Consult Notes", null, false, notes.clickButton));
		notes.text = Label("NotesLabel", game.consultNotes, "Hide Notes");
		// Under NotesClipboard, so Panel and the answers are inactive in hierarchy as long as the
		// notes are.
		game.Panel = R(Obj("Panel", notes.transform));
		for (int i = 1; i <= 25; i++) {
			// Answer1 to Answer25, each inactive with an Image whose color the host prints as a
			// tint; Score1 to Score25 are their sibling labels, not children.
			var answer = Bits("Answer" + i, game.Panel, false);
			answer.gameObject.AddComponent<Image>();
			answer.scoreReadOut = R(Label("Score" + i, game.Panel, "", false));
		}
		var scoreBar = Add<Image>("ScoreBar");
		// The score bar starts empty.
		scoreBar.fillAmount = 0;
		Label("ScoreBarText", scoreBar.transform);
		gui.ScoreProgress = R(scoreBar);
		game.alienSpeechBubble = R(Obj("AlienBubble", null, false));
		var alien = Add<AlienScript>("alien character");
		alien.gameObject.AddComponent<Animator>();
		// The alien's bubble field points at the alien's own rect.
		alien.alienSpeechBubble = R(alien);
		Label("AlienSpeech", alien.transform);
		// Random, ranked, status and rank_status get the helpers; easy_level and solo do not.
		if (name != "easy_level" && name != "solo") Helpers(name, game);
	}

	static void Helpers(string name, GameLogic game) {
		var animator = Add<HelpAnimator>("HelpAnimator");
		animator.helpPanel = R(Obj("HelpPanel", null, false));
		animator.helpPanelBehaviour = Bits("HelpAnswer", animator.helpPanel, false);
		animator.helpPanelBehaviourRect = R(animator.helpPanelBehaviour);
		animator.answerPanel = R(game.answerPanel);
		animator.alienSpeech = game.alienSpeechBubble;
		Action commit = null;
		// commit is captured by the lambda and read at click time, so the value a branch below
		// assigns is the one the Use button calls before animateHelpAnswer and hiding both
		// buttons.
		animator.useAnswerButton = R(Button("Use", null, false, () => commit(), animator.animateHelpAnswer, () => HideHelpButtons(animator)));
		animator.discardAnswerButton = R(Button("Discard", null, false, animator.resetAnimate, () => HideHelpButtons(animator),
			() => animator.helpPanel.gameObject.SetActive(false)));
		animator.tryAgainButton = R(Button("Try Again", null, false, animator.resetAnimate, () => animator.tryAgainButton.gameObject.SetActive(false)));
		var board = Add<helpClipboard>("HelpClipboard", null, false);
		animator.helpClipboard = R(board);
		board.helpAnswer = Bits("Suggestion", board.transform);
		Button("Look", board.transform, true, board.startLookingTime);
		Button("Use Suggestion", board.transform, true, board.useAnswerHelp, () => board.gameObject.SetActive(false));
		// Discarding also calls game.GetPanelBehaviourFromClipboard(0) before the board is hidden.
		Button("Discard Suggestion", board.transform, true, board.discardAnswerHelp, () => game.GetPanelBehaviourFromClipboard(0),
			() => board.gameObject.SetActive(false));
		if (name == "random") {
			var random = Add<RandomHelp>("RandomHelp");
			random.master = game;
			random.answerPanel = game.answerPanel;
			random.randomHelpButton = game.helpButton = R(Button("Help", null, true, random.randomHelp));
			random.randomHelpReadOut = R(Label("HelpReadout", random.randomHelpButton));
			commit = random.commitToHelpAnswer;
		}
		if (name == "ranked" || name == "rank_status") {
			var ranked = Add<RankedHelp>("RankedHelp");
			ranked.master = game;
			ranked.answerPanel = game.answerPanel;
			ranked.alienSpeechBubble = game.alienSpeechBubble;
			ranked.rankedHelpButton = game.helpButton = R(Button("Ranked Help", null, true, ranked.rankedHelp));
			Label("RankedHelpReadout", ranked.rankedHelpButton);
			commit = ranked.commitToHelpAnswer;
		}
		if (name == "status" || name == "rank_status") {
			var status = Add<StatusHelp>("StatusHelp");
			status.onlineHelp = false;
			status.master = game;
			status.answerPanel = game.answerPanel;
			status.alienSpeechBubble = game.alienSpeechBubble;
			status.statusHelpButton = R(Button("Status Help", null, true, status.statusHelp));
			// Keeps an earlier help button, so in rank_status helpButton stays the Ranked Help
			// button.
			game.helpButton = game.helpButton ?? status.statusHelpButton;
			Label("StatusHelpReadout", status.statusHelpButton, "1 x Status Help");
		}
		if (name == "rank_status") {
			// Only rank_status offers the choice of helper on the help clipboard.
			Button("Ranked Helper", board.transform, true, board.chooseRankedHelper);
			Button("Status Helper", board.transform, true, board.chooseStatusHelper);
		}
	}

	static void HideHelpButtons(HelpAnimator animator) {
		animator.useAnswerButton.gameObject.SetActive(false);
		animator.discardAnswerButton.gameObject.SetActive(false);
	}

	static GameObject Obj(string name, Transform parent = null, bool active = true) {
		// Every object gets a RectTransform, so the R casts below always succeed; the constructor
		// also adds it to Engine.objects.
		var g = new GameObject(name, typeof(RectTransform));
		g.transform.parent = parent;
		// Scenes are built in Engine.Load while no frame runs, so deactivating here sends no
		// OnDisable.
		g.SetActive(active);
		return g;
	}

	static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new() {
		return Obj(name, parent, active).AddComponent<T>();
	}

	static Text Label(string name, Transform parent = null, string text = "", bool active = true) {
		var label = Add<Text>(name, parent, active);
		label.text = text;
		return label;
	}

	static GameObject Button(string name, Transform parent, bool active, params Action[] onClick) {
		var button = Add<Clickable>(name, parent, active);
		// params gives an empty array, never null, when no handler is passed.
		button.onClick = onClick;
		return button.gameObject;
	}

	/// <summary>A panel of eight toggles, one a bit.</summary>
	static PanelBehaviour Bits(string name, Transform parent, bool active = true) {
		var panel = Add<PanelBehaviour>(name, parent, active);
		// Child i is Bit i, matching the index the host's toggle command takes; every toggle
		// starts off.
		for (int i = 0; i < 8; i++) Add<Toggle>("Bit" + i, panel.transform);
		return panel;
	}

	static GameObject Hidden(GameObject g) {
		// Only the scale changes; the object stays active.
		g.transform.localScale = Vector3.zero;
		return g;
	}

	static Action Method(object target, string name) {
		// Throws ArgumentException when target has no matching parameterless void method.
		return (Action)Delegate.CreateDelegate(typeof(Action), target, name);
	}

	static RectTransform R(GameObject g) {
		return (RectTransform)g.transform;
	}

	static RectTransform R(Component c) {
		return (RectTransform)c.transform;
	}
}
