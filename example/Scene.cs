/*
 * The game's scene, built in code as the scene file would hold it: the objects, the serialized
 * fields that the inspector would set, and the buttons and sliders wired to the methods they call.
 * Build() then loads it through the stand-in engine's Host.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the whole scene from code: small helpers make RectTransform objects, add components and
/// fill their serialized fields through Host.Set, then Build lays out the menus, the game field and
/// the dialogues and hands the root objects to Host.Load.
/// </summary>
public static class Scene {

	/// <summary>
	/// The four state colours given to every field cell's AnimFillReader and every life's
	/// ColorChanger, as colWaiting, colTrue, colFalse and colMore in that order.
	/// </summary>
	static readonly Color yellow = new Color(1, 0.9f, 0.2f), green = new Color(0.2f, 0.8f, 0.2f), red = new Color(0.9f, 0.2f, 0.2f), blue = new Color(0.3f, 0.5f, 1f);

	/// <summary>
	/// Every object gets a RectTransform so UI components can sit on it; a null parent makes it a
	/// scene root, and active false leaves it hidden until a Switcher or a script shows it.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, bool active = true) {
		GameObject o = new GameObject(name, typeof(RectTransform));
		if (parent != null)
			o.transform.parent = parent.transform;
		o.SetActive(active);
		return o;
	}

	// Sets a component's serialized fields, given as name, value, name, value...
	static T Set<T>(T c, params object[] fields) where T : Component {
		// Names and values alternate, so the array must have an even length and every even slot
		// must hold a string; a trailing name with no value reads past the end and throws.
		for (int i = 0; i < fields.Length; i += 2)
			Host.Set(c, (string)fields[i], fields[i + 1]);
		return c;
	}

	/// <summary>
	/// The fields are set as soon as the component is added, before the caller adds listeners or
	/// other components, so later wiring can count on them.
	/// </summary>
	static T Add<T>(GameObject o, params object[] fields) where T : Component {
		return Set(o.AddComponent<T>(), fields);
	}

	/// <summary>
	/// The text defaults to empty; only a few callers give one here, such as the comparison sign's
	/// "?", the reset question and the practice result groups.
	/// </summary>
	static Text Label(string name, GameObject parent, string text = "") {
		Text t = Add<Text>(Obj(name, parent));
		t.text = text;
		return t;
	}

	/// <summary>
	/// A fill of 1 shows the whole image; stars and the hider pass 0 so they start empty, and
	/// Commands' show prints the fill only when it is below 1.
	/// </summary>
	static Image Img(string name, GameObject parent, float fill = 1f) {
		Image image = Add<Image>(Obj(name, parent));
		image.fillAmount = fill;
		return image;
	}

	/// <summary>
	/// With no calls this returns a button that has no listener yet, which Nav and Task then wire
	/// themselves.
	/// </summary>
	static Button Btn(string name, GameObject parent, params UnityAction[] calls) {
		return On(Add<Button>(Obj(name, parent)), calls);
	}

	/// <summary>
	/// Listeners are added in the order given and a UnityEvent calls them in that order, so the
	/// reset dialogue's Yes runs YesButton before hiding the dialogue.
	/// </summary>
	static Button On(Button button, params UnityAction[] calls) {
		foreach (UnityAction call in calls)
			button.onClick.AddListener(call);
		return button;
	}

	/// <summary>
	/// The range is set before the listener is added, and the slider's value is left as it is.
	/// </summary>
	static Slider Sl(string name, GameObject parent, float min, float max, UnityAction<float> call) {
		Slider slider = Add<Slider>(Obj(name, parent));
		slider.minValue = min;
		slider.maxValue = max;
		slider.onValueChanged.AddListener(call);
		return slider;
	}

	// A button that shows and hides objects through a Switcher, as the menus do.
	static Button Nav(string name, GameObject parent, GameObject[] hide, params GameObject[] show) {
		// Btn adds no calls, so Switch becomes the first listener and callers such as Panel can
		// append more to the button returned.
		Button button = Btn(name, parent);
		// The Switcher sits on the button's own object with remoteEvent set, holding the objects
		// to hide and the ones to show.
		Switcher switcher = Add<Switcher>(button.gameObject, "remoteEvent", true, "ToDisable", hide, "ToEnable", show);
		return On(button, switcher.Switch);
	}

	// A field cell: its image, fill, hider and label, and the scripts that make and check its equation.
	static GameObject Task(string name, GameObject parent, Func<EquationChecker, UnityAction> click = null, GameObject buttons = null) {
		// Cells start inactive, so none shows until something activates it.
		GameObject o = Obj(name, parent, false);
		Add<Image>(o);
		Image fill = Img("Fill", o);
		// The hider starts empty and inactive while Fill starts full.
		Image hider = Img("Hider", o, 0);
		hider.gameObject.SetActive(false);
		Text label = Label("Label", o);
		// A given button row is moved under this cell and then stands for butText in place of the
		// label.
		if (buttons != null)
			buttons.transform.parent = o.transform;
		Add<AnimFillReader>(o, "fillImage", fill, "fillHider", hider, "butText", buttons ?? label.gameObject,
			"colWaiting", yellow, "colTrue", green, "colFalse", red, "colMore", blue);
		Add<EquationMaker>(o, "eqText", label);
		// The checker exists before the Button, so click receives this cell's own checker and the
		// Button checks that same cell; a cell with no click gets no Button at all.
		EquationChecker checker = Add<EquationChecker>(o);
		if (click != null)
			On(Add<Button>(o), click(checker));
		return o;
	}

	static GameObject[] Tasks(GameObject parent, string first, string others, int count, Func<EquationChecker, UnityAction> click) {
		// Worked example: Tasks(field, "Equation", "Answer", 7, click) makes a plain cell named
		// Equation and then Answer 1 to Answer 6 with buttons, since i runs 1 to 6 there; with
		// first null, as for Pair, every cell is clickable and named Pair 1 to Pair 8.
		return Enumerable.Range(0, count).Select(i => i == 0 && first != null ? Task(first, parent) : Task(others + " " + (first == null ? i + 1 : i), parent, click)).ToArray();
	}

	// True or false and more, less or equal: the two sides, the sign between them, and the answer buttons.
	static GameObject[] CompareTasks(GameObject parent, string answerName, params (string name, Func<EquationChecker, UnityAction> click)[] answers) {
		// The two sides have no click, and the sign is a bare object with an EquationMaker and a
		// "?" label but no Image or checker; all three start inactive like the cells.
		GameObject left = Task("Left", parent), right = Task("Right", parent), sign = Obj("Sign", parent, false);
		Add<EquationMaker>(sign);
		Label("Label", sign, "?");
		// The button row is made as a root first so it exists when Task needs it, and Task then
		// moves it inside the answer cell.
		GameObject buttons = Obj("Buttons", null);
		GameObject answer = Task(answerName, parent, null, buttons);
		// Each answer button calls the answer cell's checker with its own argument: "<" passes -1,
		// "=" 0 and ">" 1, while True and False pass true and false.
		foreach (var a in answers)
			Btn(a.name, buttons, a.click(answer.GetComponent<EquationChecker>()));
		// This order, left, right, sign, answer, is the order FieldMaker receives in tfTasks and
		// mleTasks.
		return new GameObject[] { left, right, sign, answer };
	}

	// A chapter level: its star, best score and number, its settings, and the button that runs it.
	static GameObject Level(GameObject stage, int number, GameType type, EquationType equation, int fieldSize, int pairs, int min, int max, int time, int score, int penalty) {
		// Level objects are active themselves; the stage holding them is what starts hidden.
		GameObject o = Obj("Level " + number, stage);
		// The star image starts empty, and FillFinder holds it as a one-item array.
		Image star = Img("Star", o, 0);
		Add<FillFinder>(o, "starObj", new[] { star.gameObject }, "starFill", new[] { star });
		// Every level gets three tasks and three allowed mistakes; the other settings come from
		// Build's arguments, and the Best and Number labels are created inline here.
		AutoLevel level = Add<AutoLevel>(o, "equationType", equation, "gameType", type, "field_size", fieldSize, "pairs", pairs,
			"minAnswer", min, "maxAnswer", max, "levelTime", time, "score", score, "penalty", penalty, "tasksNum", 3, "levelMistakes", 3,
			"bestLevelScoreT", Label("Best", o), "levelValueT", Label("Number", o));
		// Clicking the level object itself runs RunMyLevel.
		On(Add<Button>(o), level.RunMyLevel);
		return o;
	}

	static GameObject Chapter(GameObject list, string name, int levels, out GameObject stage, GameObject chapters) {
		GameObject o = Obj(name, list);
		GameObject lockObj = Obj("Lock", o);
		Label("Stars needed", lockObj);
		GameObject stars = Obj("Stars", o);
		// Worked example: a chapter of 10 levels gets hidden slots Star 1 to Star 10 with fill 0,
		// one for each level Build later puts in its stage.
		Image[] slots = Enumerable.Range(1, levels).Select(i => Img("Star " + i, stars, 0)).ToArray();
		foreach (Image slot in slots)
			slot.gameObject.SetActive(false);
		Add<FillFinder>(o, "starObj", slots.Select(s => s.gameObject).ToArray(), "starFill", slots);
		Add<ObjectPointer>(o, "lockObj", lockObj, "starsObj", stars);
		// The stage of levels goes under Chapters beside the list, not inside it, and is handed
		// back through stage so Build can fill it with levels.
		stage = Obj("Levels of " + name, chapters);
		// The stage's Back hides the stage and shows the chapter list again.
		Nav("Back", stage, new[] { stage }, list);
		// The chapter's own Switcher does the reverse, hiding the list and showing the stage, and
		// the chapter's Button calls its Switch.
		Add<Switcher>(o, "remoteEvent", true, "ToDisable", new[] { list }, "ToEnable", new[] { stage });
		On(Add<Button>(o), o.GetComponent<Switcher>().Switch);
		return o;
	}

	// A practice type's settings panel: six sliders with their texts, the type's form, Play and Reset.
	static GameObject Panel<TForm>(GameObject practice, GameObject list, string name, GameType type, int maxOperation, int maxField, GameManager gm) where TForm : GeneralTextForm {
		// Panels start hidden; the type button made at the end of this method opens one.
		GameObject panel = Obj(name + " settings", practice, false);
		// SetSliderText gets its game type first; its sliders and texts are set further down, once
		// the form exists.
		SetSliderText s = Add<SetSliderText>(panel, "gameType", type);
		GameObject formObj = Obj("Form", panel);
		TForm form = Add<TForm>(formObj, "v_gameType", Label("Game type", formObj), "v_equationType", Label("Operation type", formObj),
			"v_answers", Label("Answers", formObj), "v_levelTime", Label("Round time", formObj));
		// Only the equations form gets a Field label and only the pairs form a Pair count label;
		// the true-or-false form gets neither.
		if (form is PracticeEquationsForm)
			Host.Set(form, "v_fieldSize", Label("Field", formObj));
		if (form is PracticePairsForm)
			Host.Set(form, "v_pairs", Label("Pair count", formObj));
		// Each slider calls its own SetSliderText method. Ranges: operation 0 to maxOperation,
		// minimum 1 to 50, maximum 10 to 100, time 1 to 24, field size 3 to maxField, pairs 1 to
		// 4.
		Set(s, "eqTypeSlider", Sl("Operation", panel, 0, maxOperation, s.SetEqType), "eqTypeText", Label("Operation value", panel),
			"minAnsSlider", Sl("Minimum", panel, 1, 50, s.SetMinAnswer), "minAnsText", Label("Minimum value", panel),
			"maxAnsSlider", Sl("Maximum", panel, 10, 100, s.SetMaxAnswer), "maxAnsText", Label("Maximum value", panel),
			"levelTimeSlider", Sl("Time", panel, 1, 24, s.SetLevelTime), "levelTimeText", Label("Time value", panel),
			"fieldSizeSlider", Sl("Field size", panel, 3, maxField, s.SetFieldSize), "fieldSizeText", Label("Field size value", panel),
			"pairsSlider", Sl("Pairs", panel, 1, 4, s.SetPairsNumber), "pairsText", Label("Pairs value", panel));
		// Play calls GameStart on the one GameManager that every panel shares.
		Btn("Play", panel, gm.GameStart);
		Btn("Reset", panel, s.ResetButton);
		Nav("Back", panel, new[] { panel }, list);
		// The type button opens this panel and then, as a second listener, sets the mode to 1,
		// which is GameMode.Practice; Variables.options is read when clicked, not while building.
		Nav(name, list, new[] { list }, panel).onClick.AddListener(() => Variables.options.SetGameMode(1f));
		return panel;
	}

	public static void Build() {
		GameObject cam = Obj("Main Camera", null);
		Add<Camera>(cam).backgroundColor = new Color(0.14509805f, 0.2509804f, 0.35686275f, 1f);
		Add<MainCameraScript>(cam);

		// The manager object and its sound.
		GameObject manager = Obj("Manager", null);
		// The manager root carries Variables and every manager script; Options and UnityAdsManager
		// register themselves in Variables in their Awake.
		Add<Variables>(manager);
		// Only rotationSpeed is given here; GameManager's other fields are set near the end of
		// Build, once their objects exist.
		GameManager gm = Add<GameManager>(manager, "rotationSpeed", 2f);
		AudioManager audio = Add<AudioManager>(manager);
		FieldMaker field = Add<FieldMaker>(manager);
		Add<UnlocableChapters>(manager);
		Add<Effects>(manager);
		Add<Options>(manager);
		Add<LevelSetup>(manager);
		UnityAdsManager ads = Add<UnityAdsManager>(manager);
		GameObject sounds = Obj("Audio", manager);
		// Only Main song plays on awake; the game song and the three effect sources wait to be
		// played.
		Func<string, bool, AudioSource> source = (name, onAwake) => { AudioSource a = Add<AudioSource>(Obj(name, sounds)); a.playOnAwake = onAwake; return a; };
		audio.song_main = source("Main song", true);
		audio.song_gameStage = source("Game song", false);
		audio.clip_true = source("Right", false);
		audio.clip_false = source("Wrong", false);
		audio.clip_time_tick = source("Tick", false);
		audio.mixer = new AudioMixer();
		audio.introSS = new AudioMixerSnapshot();
		audio.gameplaySS = new AudioMixerSnapshot();
		// audioGroup is the Audio object that holds all five sources.
		audio.audioGroup = sounds;

		// The start scene: main menu, chapter select, practice menu, sound settings and dialogues.
		GameObject start = Obj("Start", null);
		GameObject mainMenu = Obj("Main menu", start);
		GameObject chapters = Obj("Chapters", start);
		GameObject practice = Obj("Practice", start);
		GameObject sound = Obj("Sound", start);
		// ViewHelper hides chapters, practice and sound and shows the main menu; every Back that
		// calls view.SetView relies on these lists, while the level lists are empty.
		ViewHelper view = Add<ViewHelper>(start, "edView", EditorView.Mainmenu, "toDisable", new[] { chapters, practice, sound }, "toEnable", new[] { mainMenu },
			"disableToLevel", new GameObject[0], "enableToLevel", new GameObject[0], "chaptersCore", new GameObject[0]);
		// Each main menu button hides the menu and shows one submenu.
		Nav("Play", mainMenu, new[] { mainMenu }, chapters);
		Nav("Practice", mainMenu, new[] { mainMenu }, practice);
		Nav("Sound", mainMenu, new[] { mainMenu }, sound);

		Text progress = Label("Progress", chapters);
		// Ten main stars, each an empty Image directly under Chapters, later handed to
		// StarManager.
		GameObject[] mainStars = Enumerable.Range(1, 10).Select(i => Img("Star " + i, chapters, 0).gameObject).ToArray();
		GameObject info = Obj("Totals", chapters);
		Text totalStars = Label("Total stars", info);
		Text totalScore = Label("Total score", info);
		ParticleSystem mathMaster = Add<ParticleSystem>(Obj("Math master", chapters));
		GameObject list = Obj("Chapter list", chapters);
		Add<SetPosition>(list);
		// The Scroll slider, from -10 to 10, calls MoveX on the chapter list's SetPosition.
		Sl("Scroll", chapters, -10, 10, list.GetComponent<SetPosition>().MoveX);
		GameObject stage1, stage2;
		// Chapter 1 gets 10 star slots and Chapter 2 gets 3, matching levels 1 to 10 in stage1 and
		// 11 to 13 in stage2.
		GameObject chapter1 = Chapter(list, "Chapter 1", 10, out stage1, chapters);
		GameObject chapter2 = Chapter(list, "Chapter 2", 3, out stage2, chapters);
		// Worked example: level 1 is Find_Answer with Addition, field size 3, 1 pair, answers 1 to
		// 6, 60 seconds, score 25 and penalty 10.
		Level(stage1, 1, GameType.Find_Answer, EquationType.Addition, 3, 1, 1, 6, 60, 25, 10);
		Level(stage1, 2, GameType.Find_Equation, EquationType.Addition, 3, 1, 1, 6, 60, 25, 10);
		Level(stage1, 3, GameType.Find_Pair, EquationType.Addition, 4, 2, 1, 6, 60, 25, 10);
		Level(stage1, 4, GameType.True_or_False, EquationType.Subtraction, 4, 1, 1, 8, 60, 30, 15);
		Level(stage1, 5, GameType.More_less_or_Equals, EquationType.Subtraction, 5, 1, 1, 8, 60, 30, 15);
		Level(stage1, 6, GameType.Find_Answer, EquationType.Multiplication, 4, 1, 2, 20, 60, 40, 15);
		Level(stage1, 7, GameType.Find_Equation, EquationType.Division, 4, 1, 2, 10, 60, 40, 15);
		Level(stage1, 8, GameType.Find_Pair, EquationType.Mix01, 5, 2, 2, 12, 75, 45, 20);
		Level(stage1, 9, GameType.True_or_False, EquationType.Power, 4, 1, 1, 25, 75, 45, 20);
		Level(stage1, 10, GameType.More_less_or_Equals, EquationType.SquareRoot, 5, 1, 1, 10, 75, 45, 20);
		Level(stage2, 11, GameType.Find_Answer, EquationType.Percentage, 4, 1, 1, 20, 90, 60, 25);
		Level(stage2, 12, GameType.Find_Pair, EquationType.Mix02, 6, 3, 2, 15, 90, 60, 25);
		Level(stage2, 13, GameType.Find_Equation, EquationType.Mix03, 5, 1, 2, 15, 90, 60, 25);
		// Several objects are named Back, so when more than one is active Commands.Find needs a
		// longer path end, such as Chapters/Back for this one.
		Btn("Back", chapters, view.SetView);

		GameObject stars = Obj("Stars", null);
		// StarManager sits on its own root and gets both chapter buttons, both stages, the ten
		// main stars and the totals texts.
		Add<StarManager>(stars, "mainStarsObj", mainStars, "allStagesCore", new[] { chapter1, chapter2 }, "levelStagesCore", new[] { stage1, stage2 },
			"chaptersTotalText", progress, "infoDataObj", info, "totalStarsValue", totalStars, "totalScoreValue", totalScore, "mathMasterParticles", mathMaster);

		GameObject types = Obj("Game types", practice);
		// The array is kept so that the start scene's Switcher at the end of Build can list all
		// five panels.
		GameObject[] panels = {
			Panel<PracticeEquationsForm>(practice, types, "Find answer", GameType.Find_Answer, 9, 7, gm),
			Panel<PracticeEquationsForm>(practice, types, "Find equation", GameType.Find_Equation, 9, 5, gm),
			Panel<PracticePairsForm>(practice, types, "Match pairs", GameType.Find_Pair, 7, 8, gm),
			Panel<PracticeTrueFalseForm>(practice, types, "True or false", GameType.True_or_False, 9, 8, gm),
			Panel<PracticeTrueFalseForm>(practice, types, "More or less", GameType.More_less_or_Equals, 9, 8, gm),
		};
		Btn("Back", practice, view.SetView);

		// Sound on starts hidden, so only Sound off shows at first; AudioManager holds both
		// buttons.
		GameObject soundOn = Obj("Sound on", sound), soundOff = Obj("Sound off", sound);
		On(Add<Button>(soundOn), audio.EnableAll);
		On(Add<Button>(soundOff), audio.DisableAll);
		audio.buttonOn = soundOn;
		audio.buttonOff = soundOff;
		soundOn.SetActive(false);
		// All three volume sliders run from -80 to 0, and Save calls SaveSliderPosition.
		audio.volMasterSlider = Sl("Master", sound, -80, 0, audio.SetMasterVolume);
		audio.volMusicSlider = Sl("Music", sound, -80, 0, audio.SetMusicVolume);
		audio.volSfxSlider = Sl("Effects", sound, -80, 0, audio.SetSfxVolume);
		Btn("Save", sound, audio.SaveSliderPosition);
		Btn("Back", sound, view.SetView);

		// The new-chapter dialogue starts hidden; StartSceneManager on Start shows it when the
		// start scene is enabled and AllPrefs asks for it, and Close only hides it.
		GameObject newChapter = Obj("New chapter", start, false);
		Add<NewChapterDialog>(newChapter, "playMenuObj", chapters, "valueText", Label("Chapter", newChapter));
		Btn("Close", newChapter, () => newChapter.SetActive(false));
		Add<StartSceneManager>(start, "newChapterDialogue", newChapter);

		GameObject resetDialogue = Obj("Reset settings", start, false);
		Add<ResetSettingsDialogue>(resetDialogue, "gameTypeText", Label("Question", resetDialogue, "Reset settings?"));
		Btn("Yes", resetDialogue, resetDialogue.GetComponent<ResetSettingsDialogue>().YesButton, () => resetDialogue.SetActive(false));
		// No only hides the dialogue, while Yes runs YesButton first.
		Btn("No", resetDialogue, () => resetDialogue.SetActive(false));

		// The game scene.
		GameObject game = Obj("Game", null);
		Text time = Label("Time", game), score = Label("Score", game);
		Text mistakes = Label("Mistakes", game);
		GameObject chapterInfo = Obj("Chapter info", game);
		Text levelNumber = Label("Level", chapterInfo), tasksDone = Label("Task", chapterInfo);
		// Five lives, each an active Image whose ColorChanger gets that image as normalCol plus
		// the four state colours.
		ColorChanger[] lives = Enumerable.Range(1, 5).Select(i => {
			Image life = Img("Life " + i, chapterInfo);
			return Add<ColorChanger>(life.gameObject, "normalCol", life, "colWaiting", yellow, "colTrue", green, "colFalse", red, "colMore", blue);
		}).ToArray();
		// Each combo is a holder with a Bonus text that TextFader takes from size 20 to 40 and
		// then 30 over 3 seconds, alpha going 0, 1, 0; the holder's onEnable Switcher shows the
		// text.
		Func<string, Text> combo = name => {
			GameObject o = Obj(name, game);
			Text bonus = Label("Bonus", o);
			Add<TextFader>(bonus.gameObject, "target", bonus, "startSize", 20, "phazeOneSize", 40, "endSize", 30, "duration", 3f,
				"startAlpha", new Color(1, 1, 1, 0), "phazeOneAlpha", Color.white, "endAlpha", new Color(1, 1, 1, 0));
			Add<Switcher>(o, "onEnable", true, "ToDisable", new GameObject[0], "ToEnable", new[] { bonus.gameObject });
			return bonus;
		};
		// One combo for practice and one for chapters; GameManager later gets each holder through
		// its text's parent.
		Text practiceBonus = combo("Combo"), chapterBonus = combo("Chapter combo");
		GameObject counter = Obj("Countdown", game);
		Label("Count", counter);
		GameObject gButtons = Obj("Buttons", game);
		Btn("Back", gButtons, gm.GoBack);
		Btn("Restart", gButtons, gm.GameRestart);
		// Timer starts hidden with its StartCounters, and New timer activates it.
		GameObject timer = Obj("Timer", game, false);
		Add<StartCounters>(timer);
		Btn("New timer", gButtons, () => timer.SetActive(true));
		// Stop's listener is GameRestart on a RestartGame component added to the Buttons object.
		On(Add<Button>(Obj("Stop", gButtons)), Add<RestartGame>(gButtons).GameRestart);

		GameObject fieldObj = Obj("Field", game);
		// The layout is hidden under the manager; its spots only supply positions.
		GameObject layout = Obj("Layout", manager, false);
		// Eight spots on a grid four wide and two deep, 2 units apart: for i = 5, x = 5 % 4 * 2 =
		// 2 and y = -(5 / 4) * 2 = -2.
		Transform[] spots = Enumerable.Range(0, 8).Select(i => { GameObject p = Obj("Spot " + (i + 1), layout); p.transform.position = new Vector3(i % 4 * 2, -(i / 4) * 2, 0); return p.transform; }).ToArray();
		Add<LightningBolt>(Obj("Lightning", game)).gameObject.AddComponent<LineRenderer>();
		// Each position list holds as many spots as the field size that picks it.
		foreach (var (positions, size) in new[] { ("list_1x2", 3), ("list_2x2", 4), ("list_2x3", 5), ("list_3x3", 6), ("list_3x4", 7), ("list_4x4", 8),
			("seq_list_1x2", 3), ("seq_list_1x3", 4), ("seq_list_1x4", 5), ("seq_list_1x5", 6), ("seq_list_1x6", 7),
			("sa_list_1x2", 3), ("sa_list_1x3", 4), ("sa_list_1x4", 5), ("tf_list_2x2", 4), ("mle_list_2x3", 5) })
			Host.Set(field, positions, spots.Take(size).ToArray());
		// Away keeps the position it is created with and becomes resetPosition. Cell counts: 8
		// pairs, an equation with 6 answers, a number with 4 equations, and 4 objects each for
		// true or false and more or less.
		Set(field, "resetPosition", Obj("Away", layout).transform,
			"tasks", Tasks(fieldObj, null, "Pair", 8, c => c.CheckEquation),
			"seqTasks", Tasks(fieldObj, "Equation", "Answer", 7, c => c.CheckSingleEquation),
			"saTasks", Tasks(fieldObj, "Number", "Equation", 5, c => c.CheckSingleAnswer),
			"tfTasks", CompareTasks(fieldObj, "Verdict", ("True", c => () => c.CheckTrueOrFalse(true)), ("False", c => () => c.CheckTrueOrFalse(false))),
			"mleTasks", CompareTasks(fieldObj, "Compare", ("<", c => () => c.CheckMoreLessEqual(-1)), ("=", c => () => c.CheckMoreLessEqual(0)), (">", c => () => c.CheckMoreLessEqual(1))));

		// The stage-end popup, the stage-fail dialogue and the practice results.
		GameObject stageEnd = Obj("Stage end", game, false);
		// The glow's RectTransform is later handed to GameManager as stageEndTextGlow.
		GameObject glow = Obj("Glow", stageEnd);
		Image effect = Img("Effect", stageEnd);
		// The effect image fades in and out; the popup's onEnable Switcher shows it each time the
		// popup appears.
		Add<ImageFader>(effect.gameObject, "target", effect, "startAlpha", new Color(1, 1, 1, 0), "phazeOneAlpha", Color.white, "endAlpha", new Color(1, 1, 1, 0));
		Add<Switcher>(stageEnd, "onEnable", true, "ToDisable", new GameObject[0], "ToEnable", new[] { effect.gameObject });
		GameObject starField = Obj("Star field", stageEnd);
		GameObject allStars = Obj("All stars", starField);
		// Three result stars, each with a SpriteRenderer, an empty Image and a ParticleSystem.
		foreach (int i in Enumerable.Range(1, 3)) {
			GameObject star = Obj("Star " + i, allStars);
			Add<SpriteRenderer>(star);
			Add<Image>(star).fillAmount = 0;
			Add<ParticleSystem>(star);
		}
		GameObject adScore = Obj("Ad: +200 points", stageEnd);
		// The ad button calls ShowRewardedAd; the reward follows UnityAdsManager.reward at that
		// moment, and a score reward also closes this popup.
		On(Add<Button>(adScore), ads.ShowRewardedAd);
		Add<PopUpDialog>(stageEnd, "wellDoneText", Label("Well done", stageEnd), "levelText", Label("Level", stageEnd), "scoreText", Label("Score", stageEnd),
			"timeBonusText", Label("Time bonus", stageEnd), "summScore", Label("Total", stageEnd), "bestScoreText", Label("Best", stageEnd),
			"totalScoreText", Label("Total score", stageEnd), "bestScoreParticles", Obj("New best", stageEnd), "starField", starField, "allStars", allStars, "adsButton", adScore);
		Btn("Next", stageEnd, gm.PopDownStageEndNext);
		Btn("Back", stageEnd, gm.PopDownStageEnd);

		GameObject stageFail = Obj("Stage failed", game, false);
		// Both ad buttons call the same ShowRewardedAd, so time or a life is told apart only by
		// UnityAdsManager.reward.
		GameObject adTime = Obj("Ad: +15 s", stageFail), adLife = Obj("Ad: +1 life", stageFail);
		On(Add<Button>(adTime), ads.ShowRewardedAd);
		On(Add<Button>(adLife), ads.ShowRewardedAd);
		GameOverChaptersDialogue fail = Add<GameOverChaptersDialogue>(stageFail, "_levelText", Label("Level", stageFail), "_reasonText", Label("Reason", stageFail),
			"adsSecButton", adTime, "adsMistakeButton", adLife);
		// Retry goes to the dialogue's own Retry, Back to GameManager.
		Btn("Retry", stageFail, fail.Retry);
		Btn("Back", stageFail, gm.HideGameFailDialogue);

		GameObject results = Obj("Practice results", game, false);
		// The three group labels have fixed text; the counts and score labels start empty.
		Add<PracticeResultsDialogue>(results, "equationGroup", Label("Equations", results, "Equations solved").gameObject,
			"pairsGroup", Label("Pairs", results, "Pairs matched").gameObject, "truefalseGroup", Label("Comparisons", results, "Comparisons judged").gameObject,
			"v_correct", Label("Right", results), "v_wrong", Label("Wrong", results), "v_yourSore", Label("Score", results), "_particles", Obj("Particles", results));
		Btn("OK", results, gm.HidePracticeEnd);

		// The end scene.
		GameObject end = Obj("End", null);
		Add<EndSceneManager>(end, "endScore", Label("Score", end), "bestScore", Label("Best", end), "rankText", Label("Rank", end));
		// Menu hides the end scene and shows the start scene.
		Nav("Menu", end, new[] { end }, start);

		// levelText gets the Task label while the Level label goes to currentLevelValue; glow has
		// a RectTransform because Obj always adds one.
		Set(gm, "timeText", time, "scoreText", score, "levelText", tasksDone, "startScene", start, "gameScene", game, "endScene", end,
			"popUp_stageEnd", stageEnd, "stageFailObj", stageFail, "stagePracticeObj", results, "resetSettingsDialogue", resetDialogue,
			"counterObj", counter, "gButtons", gButtons, "stageEndTextGlow", glow.GetComponent<RectTransform>(), "currentLevelValue", levelNumber,
			"chaptersGamestageElements", chapterInfo, "practiceMistakes", mistakes, "mistakeIndicator", lives,
			"bonusChaptersObj", chapterBonus.transform.parent.gameObject, "bonusChaptersText", chapterBonus,
			"bonusPracticeObj", practiceBonus.transform.parent.gameObject, "bonusPracticeText", practiceBonus);

		// What the scene shows first: the main menu; the rest waits hidden until a menu shows it.
		Add<Switcher>(start, "ToDisable", new[] { game, end, chapters, practice, sound, stage1, stage2 }.Concat(panels).ToArray(), "ToEnable", new[] { mainMenu });
		// Every field and listener is set before the six roots reach Host.Load.
		Host.Load(cam, manager, stars, start, game, end);
	}
}
