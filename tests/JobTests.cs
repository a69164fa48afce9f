/*
 * One short test a job of shared/JOBS.md, played as a player does through example/'s commands.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from Play.New, which resets the static game state and redirects Console output
/// to record sounds. The tests share that state, so the assembly attribute above turns off parallel
/// runs.
/// </summary>
public class JobTests {

	[Fact]
	public void StartShowsChaptersWithStarsLocksAndProgressAndPlaysTheMainSong() {
		Play.New();
		// The main song plays once as soon as the first frame has run, before any click.
		Assert.Equal(1, Play.Sounds("Main song"));
		Play.Do("click Play");
		string screen = Play.Screen;
		Assert.Contains("Progress \"0%\"", screen);
		Assert.Contains("Chapter 1 [button]", screen);
		Assert.Contains("Chapter 2 [button, not interactable]", screen);
		Assert.Contains("Stars needed \"10\"", screen);
		// Chapter 1 shows ten star images, one for each of its levels; Chapter 2 opens at ten
		// stars.
		Assert.Equal(10, Play.Get<Transform>("Chapter 1/Stars").GetComponentsInChildren<Image>().Length);
	}

	[Fact]
	public void PracticeSettingsKeepTheirLinkedLimitsPerTypeBetweenRunsAndReset() {
		// Path.GetTempFileName creates an empty file, and deleting it leaves a unique path with no
		// prefs behind it. The first run therefore starts from default settings.
		string prefs = Path.GetTempFileName();
		File.Delete(prefs);
		Play.New(prefs);
		Play.Do("click Practice");
		Play.Do("click Match pairs");
		Play.Do("slide Field size 8");
		Play.Do("slide Pairs 4");
		Play.Do("slide Minimum 50");
		// The limits are linked: raising the minimum to 50 drags the maximum up with it, and the
		// game must show 58.
		Assert.Equal("58", Play.Text("Maximum value"));
		Play.Do("slide Field size 4");
		// Field size counts tiles, so a 4-tile field holds at most 2 pairs and the Pairs slider
		// drops from 4 to 2.
		Assert.Equal(2, Play.Get<Slider>("Pairs").value);

		// A second run on the same prefs path checks that settings are kept per game type.
		Play.New(prefs);
		Play.Do("click Practice");
		Play.Do("click Find answer");
		// Find answer was never changed, so it keeps its default field size of 3 while Match pairs
		// keeps 4.
		Assert.Equal(3, Play.Get<Slider>("Field size").value);
		Assert.Equal("Find\nAnswer", Play.Text("Game type"));
		Play.Do("click Find answer settings/Back");
		Play.Do("click Match pairs");
		Assert.Equal(4, Play.Get<Slider>("Field size").value);
		Assert.Equal("50", Play.Text("Minimum value"));
		Assert.Equal("2", Play.Text("Pair count"));
		// A field of 4 tiles is shown as a 2x2 grid.
		Assert.Equal("2x2", Play.Text("Form/Field"));

		Play.Do("click Reset");
		Assert.Equal("Match pairs\nsettings?", Play.Text("Reset settings/Question"));
		// While the reset question is open, Play is not interactable.
		Assert.Contains("Play [button, not interactable]", Play.Screen);
		Play.Do("click Yes");
		Assert.Equal(3, Play.Get<Slider>("Field size").value);
		// After Yes, Match pairs is back to field size 3 and a maximum of 15.
		Assert.Equal("15", Play.Text("Maximum value"));
		Assert.Contains("Play [button]", Play.Screen);
		Play.Do("click Match pairs settings/Back");
		Play.Do("click True or false");
		Assert.Equal("True\nor False", Play.Text("Game type"));
		// True or false has no field-size setting, so no "Field" text appears.
		Assert.DoesNotContain("Field \"", Play.Screen);
		File.Delete(prefs);
	}

	[Theory]
	[InlineData("Find answer", "Equations solved")]
	[InlineData("Find equation", "Equations solved")]
	[InlineData("True or false", "Comparisons judged")]
	[InlineData("More or less", "Comparisons judged")]
	public void PracticeRoundOfEachTypeTakesRightAndWrongAnswers(string type, string group) {
		// Right, wrong, right gives 2 and 1. Waiting 10 seconds outlasts a Time 2 round, which
		// ends in the results screen with the counter group for that type.
		Play.New();
		Play.Practice(type, "Time 2");
		Play.Answer();
		Play.Answer(false);
		Play.Answer();
		Assert.Equal(2, Play.Sounds("Right"));
		Assert.Equal(1, Play.Sounds("Wrong"));
		Play.Do("wait 10");
		Assert.Equal("2", Play.Text("Practice results/Right"));
		Assert.Equal("1", Play.Text("Practice results/Wrong"));
		Assert.Contains(group, Play.Screen);
	}

	[Fact]
	public void MatchPairsMakesTheFieldAnewWhenAllPairsAreFound() {
		Play.New();
		Play.Practice("Match pairs", "Field size 5", "Pairs 2");
		// The text of all five tiles is recorded so the rebuilt field can be compared with it.
		string before = string.Join(",", Play.Field().Select(m => m.eqText.text));
		Play.Answer();
		// With field size 5 and 2 pairs, finding one pair leaves 3 tiles, and finding the second
		// refills the field to 5.
		Assert.Equal(3, Play.Field().Length);
		Play.Answer();
		Assert.Equal(5, Play.Field().Length);
		Assert.NotEqual(before, string.Join(",", Play.Field().Select(m => m.eqText.text)));
		Assert.Equal(2, Play.Sounds("Right"));

		// A pair whose answer is zero matches as well.
		EquationMaker[] pair = Play.Field().GroupBy(m => m.equals).First(g => g.Count() == 2).ToArray();
		foreach (EquationMaker m in pair)
			m.equals = 0;
		Play.Do("click " + pair[0].gameObject.name);
		Play.Do("click " + pair[1].gameObject.name);
		// A short wait lets the match take effect before the field is counted.
		Play.Do("wait 0.1");
		Assert.Equal(3, Play.Field().Length);
	}

	[Theory]
	[InlineData(0)] [InlineData(1)] [InlineData(2)] [InlineData(3)] [InlineData(4)]
	[InlineData(5)] [InlineData(6)] [InlineData(7)] [InlineData(8)] [InlineData(9)]
	public void EveryOperationAndMixWritesEquationsEqualToTheirAnswers(int operation) {
		// Operations 0 to 9 each get eight rounds at a maximum of 100.
		Play.New();
		Play.Practice("Find equation", "Operation " + operation, "Maximum 100", "Field size 5");
		for (int round = 0; round < 8; round++) {
			// The first tile holds the asked number, and each other tile is an equation.
			// Play.Worth evaluates it and must equal the tile's answer to 6 decimal places.
			foreach (EquationMaker task in Play.Field().Skip(1))
				Assert.Equal(task.equals, Play.Worth(task.eqText.text), 6);
			Play.Answer();
		}
	}

	[Fact]
	public void RoundCountsDownTicksAndEndsInPracticeResults() {
		Play.New();
		Play.Practice("Find answer", "Time 2");
		// The game song starts once the practice round begins.
		Assert.Equal(1, Play.Sounds("Game song"));
		Play.Do("wait 4");
		// After the 4-second countdown, Time 2 gives a round of about ten seconds. Ticking starts
		// only in its last seconds: none 4 seconds in, one by 6, and results by 11.
		Assert.Equal(0, Play.Sounds("Tick"));
		Play.Do("wait 2");
		Assert.Equal(1, Play.Sounds("Tick"));
		Play.Do("wait 5");
		Assert.Contains("Practice results", Play.Screen);
		Play.Do("click OK");
		Assert.Contains("Find answer settings", Play.Screen);

		Play.Do("click Play");
		// The countdown first shows "Get Ready", then counts down from 3.
		Assert.Equal("Get Ready", Play.Text("Countdown/Count"));
		Play.Do("wait 1.1");
		Assert.Equal("3", Play.Text("Countdown/Count"));
		Play.Do("wait 3");
		Assert.DoesNotContain("Countdown", Play.Screen);
		// Just after the countdown ends, the timer reads between 9 and 9.9.
		Assert.InRange(float.Parse(Play.Text("Game/Time")), 9f, 9.9f);
		Play.Do("wait 6");
		Assert.Equal(2, Play.Sounds("Tick"));
	}

	[Fact]
	public void RoundScoresPointsPenaltiesColoursAndTheComboBonus() {
		Play.New();
		Play.Level(1, 1);
		EquationMaker[] field = Play.Field();
		// One tile that answers the question and one that does not are picked.
		EquationMaker right = field.Skip(1).First(m => m.equals == field[0].equals), wrong = field.Skip(1).First(m => m != right);
		// The click is invoked directly, with no wait, so the tile's colour can be read before it
		// changes again: green for right, red for wrong.
		right.GetComponent<Button>().onClick.Invoke();
		Assert.Equal(new Color(0.2f, 0.8f, 0.2f), right.GetComponent<AnimFillReader>().fillImage.color);
		Play.Do("wait 0.1");
		// Level 1-1 gives 25 for a right answer and takes 10 for a wrong one: 25 − 10 = 15.
		Assert.Equal("25", Play.Text("Game/Score"));
		Play.Answer(false);
		Assert.Equal("15", Play.Text("Game/Score"));
		field = Play.Field();
		wrong = field.Skip(1).First(m => m.equals != field[0].equals);
		wrong.GetComponent<Button>().onClick.Invoke();
		Assert.Equal(new Color(0.9f, 0.2f, 0.2f), wrong.GetComponent<AnimFillReader>().fillImage.color);
		Play.Do("wait 1");
		// One second after a wrong answer, the score text is white again.
		Assert.Equal(Color.white, Play.Get<Text>("Game/Score").color);
		Play.Do("click Game/Buttons/Back");

		// A chapter's points stay for practice; ten right in a row earn the penalty as a bonus.
		Play.Do("click Levels of Chapter 1/Back");
		Play.Do("click Chapters/Back");
		// Practice keeps the chapter's 25 and 10 but starts from a score of 0. Ten right answers
		// give 250, and the combo adds the penalty of 10 as a bonus: 260.
		Play.Practice("Find answer");
		for (int i = 0; i < 10; i++)
			Play.Answer();
		Assert.Equal("260", Play.Text("Game/Score"));
		Assert.Equal("+10", Play.Text("Combo/Bonus"));
	}

	[Fact]
	public void ChapterLevelEndsInTheStageEndPopupAndSavesItsStarAndBest() {
		Play.New();
		Play.Level(1, 1);
		// Level 1-1 asks three tasks, and the three ColorChanger children are the player's lives.
		Assert.Equal("1/3", Play.Text("Chapter info/Task"));
		Assert.Equal(3, Play.Get<Transform>("Chapter info").GetComponentsInChildren<ColorChanger>().Length);
		for (int i = 0; i < 3; i++)
			Play.Answer();
		Assert.Equal("Well done!", Play.Text("Stage end/Well done"));
		Assert.Equal("75", Play.Text("Stage end/Score"));
		int total = int.Parse(Play.Text("Stage end/Total"));
		// Three right answers at 25 make 75, and the total adds the time bonus. On a first clear,
		// the best score and the total score both equal that total.
		Assert.Equal(75 + int.Parse(Play.Text("Stage end/Time bonus")), total);
		Assert.Equal(total.ToString(), Play.Text("Stage end/Best"));
		Assert.Equal(total.ToString(), Play.Text("Stage end/Total score"));
		// The glow must turn during the three-second wait.
		float turn = Play.Get<Transform>("Stage end/Glow").rotation.eulerAngles.y;
		Play.Do("wait 3");
		Assert.NotEqual(turn, Play.Get<Transform>("Stage end/Glow").rotation.eulerAngles.y);
		Assert.Equal(1, Play.Get<Image>("All stars/Star 1").fillAmount);
		// Level index 0 is level 1-1, and its star and best score are saved through AllPrefs.
		Assert.Equal(1, AllPrefs.GetLevelStars(0));
		Assert.Equal(total, AllPrefs.getBestScore(0));

		Play.Do("click Next");
		Play.Do("wait 4");
		Assert.Equal("2", Play.Text("Chapter info/Level"));
		// Three wrong answers use up the three lives and fail level 2.
		Play.Answer(false);
		Play.Answer(false);
		Play.Answer(false);
		Assert.Equal("Out of lives", Play.Text("Stage failed/Reason"));
		Play.Do("click Stage failed/Back");
		// The failed level 2 leaves level 1's star and best score unchanged.
		Assert.Equal(1, Play.Get<Image>("Level 1/Star").fillAmount);
		Assert.Equal(total.ToString(), Play.Text("Level 1/Best"));
	}

	[Fact]
	public void TenthStarOpensChapterTwoWhenTheStartScreenShowsNext() {
		Play.New();
		Play.Do("click Play");
		// In a debug build, space gives the selected level a star and up moves to the next level.
		// Nine rounds fill nine levels.
		for (int i = 0; i < 9; i++) {
			Play.Do("key space");
			Play.Do("key up");
		}
		Play.Do("wait 0.2");
		Assert.Equal("69.2%", Play.Text("Progress"));
		Assert.Equal(0.92f, Play.Get<Image>("Chapters/Star 7").fillAmount, 2);
		Play.Do("click Chapter 1");
		Play.Do("click Level 10");
		Play.Do("wait 4");
		// Clearing level 10 earns the tenth star, and leaving the stage end then shows the
		// new-chapter popup for Chapter 2.
		for (int i = 0; i < 3; i++)
			Play.Answer();
		Play.Do("click Stage end/Back");
		Assert.Equal("Chapter 2", Play.Text("New chapter/Chapter"));
		Play.Do("click Close");
		Play.Do("click Levels of Chapter 1/Back");
		Assert.Contains("Chapter 2 [button]", Play.Screen);
	}

	[Fact]
	public void RewardedAdsGiveTimeLivesAndScore() {
		Play.New();
		Play.Level(1, 1);
		// A level has 60 seconds, so waiting 61 fails it for lack of time.
		Play.Do("wait 61");
		Assert.Equal("Out of time", Play.Text("Stage failed/Reason"));
		Play.Do("click Ad: +15 s");
		// The ad is recorded as "[ad]" in the captured output.
		Assert.Contains("[ad]", Play.Sound.ToString());
		Play.Do("click Retry");
		// The retry starts at 60 + 15 = 75 seconds.
		Assert.Equal("75.00", Play.Text("Game/Time"));
		Play.Do("wait 4");
		for (int i = 0; i < 3; i++)
			Play.Answer(false);
		Play.Do("wait 1");
		Play.Do("click Ad: +1 life");
		Play.Do("click Retry");
		// The extra life adds a fourth heart to the three.
		Assert.Equal(4, Play.Get<Transform>("Chapter info").GetComponentsInChildren<ColorChanger>().Length);
		Play.Do("wait 4");
		for (int i = 0; i < 3; i++)
			Play.Answer();
		int best = AllPrefs.getBestScore(0);
		Play.Do("click Ad: +200 points");
		// The +200 ad adds to the saved best score and leaves the stage end for the level list.
		Assert.Equal(best + 200, AllPrefs.getBestScore(0));
		Assert.DoesNotContain("Stage end", Play.Screen);
		Assert.Contains("Levels of Chapter 1", Play.Screen);
	}

	[Fact]
	public void VolumeBelowMinus29IsSilentAndSliderPositionsAreRestored() {
		string prefs = Path.GetTempFileName();
		File.Delete(prefs);
		Play.New(prefs);
		Play.Level(1, 1);
		Play.Do("click Game/Buttons/Back");
		Play.Do("click Levels of Chapter 1/Back");
		Play.Do("click Chapters/Back");
		Play.Do("click Sound");
		// A master volume of −40 is below −29, so no sound is played. The Right sound below is
		// therefore not recorded.
		Play.Do("slide Master -40");
		Assert.Contains("Sound on [button]", Play.Screen);
		Assert.DoesNotContain("Audio", Play.Screen);
		Play.Do("click Sound/Back");
		Play.Practice("Find answer");
		Play.Answer();
		Assert.Equal(0, Play.Sounds("Right"));
		Play.Do("click Game/Buttons/Back");
		Play.Do("click Find answer settings/Back");
		Play.Do("click Practice/Back");
		Play.Do("click Sound");
		Play.Do("slide Master -10");
		Play.Do("slide Music -20");
		Assert.Contains("Sound off [button]", Play.Screen);
		// Save writes the slider positions to the prefs file, and the next run on that file reads
		// them back.
		Play.Do("click Save");

		Play.New(prefs);
		Play.Do("click Sound");
		Assert.Equal(-10, Play.Get<Slider>("Master").value);
		Assert.Equal(-20, Play.Get<Slider>("Music").value);
		File.Delete(prefs);
	}

	[Fact]
	public void TestKeysAddAndSelectStarsAndReturnResetsAllProgress() {
		Play.New();
		Play.Do("click Play");
		// This sequence stars level 0, moves up two levels and stars level 2, then moves back to
		// level 0. Pressing space there leaves the count at 2.
		Play.Do("key space");
		Play.Do("key up");
		Play.Do("key up");
		Play.Do("key space");
		Play.Do("key down");
		Play.Do("key down");
		Play.Do("key space");
		Play.Do("wait 0.2");
		Assert.Equal(2, AllPrefs.GetStarsFilled);
		Assert.Equal(1, AllPrefs.GetLevelStars(2));
		// Two of the ten stars are filled, so Chapter 2 needs 8 more.
		Assert.Equal("8", Play.Text("Chapter 2/Lock/Stars needed"));
		// A shipped build takes none of the test keys.
		Debug.isDebugBuild = false;
		Play.Do("key space");
		Play.Do("key return");
		Debug.isDebugBuild = true;
		Assert.Equal(2, AllPrefs.GetStarsFilled);
		// In a debug build, return clears every star and the progress shown on the start screen.
		Play.Do("key return");
		Play.Do("click Chapter 1");
		string screen = Play.Screen;
		Assert.Equal(0, AllPrefs.GetStarsFilled);
		Assert.Contains("Progress \"0%\"", screen);
		Assert.DoesNotContain(Play.Get<Transform>("Start").GetComponentsInChildren<Image>(true), i => i.fillAmount > 0 && i.name.StartsWith("Star"));
	}

	[Fact]
	public void AllPrefsAndOptionsKeepTheirSettings() {
		Play.New();
		// SetLanguage(false) switches Variables.language to Russ.
		AllPrefs.SetLanguage(false);
		AllPrefs.SetToggleFPS(true);
		AllPrefs.SetToggleParticles(true);
		AllPrefs.SetShowNewChapter(true);
		Assert.False(AllPrefs.GetLanguage);
		Assert.Equal(GameLanguage.Russ, Variables.language);
		Assert.True(AllPrefs.GetToggleFPS && AllPrefs.GetToggleParticles && AllPrefs.GetShowNewChapter);
		// The Delete methods return their flags to false.
		AllPrefs.DeleteToggleFPS();
		AllPrefs.DeleteShowNewChapter();
		Assert.False(AllPrefs.GetToggleFPS || AllPrefs.GetShowNewChapter);

		// Level 1-6 is a multiplication level: field 4, maximum 20, 60 seconds. ReadOptions also
		// writes the field size to PlayerPrefs.
		Play.Level(1, 6);
		Variables.options.ReadOptions();
		Assert.Equal((int)EquationType.Multiplication, Variables.equationType);
		Assert.Equal(4, Variables.field_size);
		Assert.Equal(20, Variables.max_answer);
		Assert.Equal(60, Variables.levelTime);
		Assert.Equal(4, PlayerPrefs.GetInt("field_size"));
	}

	[Fact]
	public async Task EffectsAndHelpersDoTheirPart() {
		Play.New();
		Play.Do("click Play");
		Play.Do("slide Scroll 5");
		// The scroll slider value becomes the chapter list's x position.
		Assert.Equal(5, Play.Get<Transform>("Chapter list").localPosition.x);
		Play.Do("click Chapters/Back");
		Assert.Contains("Main menu", Play.Screen);
		ViewHelper view = Play.Get<ViewHelper>("Start");
		// With the editor view set to Level and chapter 2, Play opens that chapter's level list
		// instead of Chapter 1's.
		view.edView = EditorView.Level;
		view.chapterToView = 2;
		view.disableToLevel = view.toEnable;
		view.enableToLevel = new[] { view.toDisable[0] };
		view.chaptersCore = Play.Get<Transform>("Start").GetComponentsInChildren<Transform>(true).Where(t => t.name.StartsWith("Levels of")).Select(t => t.gameObject).ToArray();
		Play.Do("click Main menu/Play");
		Play.Do("click Chapters/Back");
		Assert.Contains("Levels of Chapter 2", Play.Screen);
		Assert.DoesNotContain("Levels of Chapter 1", Play.Screen);
		view.edView = EditorView.Mainmenu;
		Play.Do("click Chapters/Back");

		Play.Practice("Find answer", "Time 4");
		float time = float.Parse(Play.Text("Game/Time"));
		// A wrong answer flashes the timer text for under half a second. It also costs about five
		// seconds: the measured drop of 5.5 to 6 includes the 0.6 seconds waited.
		Play.Answer(false);
		Assert.NotEqual(Color.white, Play.Get<Text>("Game/Time").color);
		Play.Do("wait 0.5");
		Assert.Equal(Color.white, Play.Get<Text>("Game/Time").color);
		Assert.InRange(time - float.Parse(Play.Text("Game/Time")), 5.5f, 6f);
		Play.Do("click New timer");
		// New timer sets the clock to 20 seconds.
		Assert.InRange(float.Parse(Play.Text("Game/Time")), 19.9f, 20f);
		// The mouse command runs in a task with a five-second limit, so a hang fails the test
		// instead of stalling it.
		Task zap = Task.Run(() => Play.Do("mouse 500 300") + Play.Do("wait 0.02"));
		Assert.Same(zap, await Task.WhenAny(zap, Task.Delay(5000)));
		// A click draws a lightning line of more than two points, which shrinks back to a single
		// point within a second.
		Assert.True(Play.Get<LineRenderer>("Lightning").positionCount > 2);
		Play.Do("wait 1");
		Assert.Equal(1, Play.Get<LineRenderer>("Lightning").positionCount);
		Play.Do("click Stop");
		// Stop halts the counters and clears the field.
		Assert.True(Variables.stopCounters);
		Assert.Empty(Play.Field());

		Play.Do("click Game/Buttons/Back");
		Play.Practice("Find answer", "Time 1");
		for (int i = 0; i < 9; i++)
			Play.Answer();
		Assert.Contains("Combo", Play.Screen);
		Play.Do("wait 5");
		// The background colour changes during the results screen, and OK restores the menu
		// colour.
		Assert.NotEqual(MainCameraScript.mainCamera.backgroundColor, new Color(0.14509805f, 0.2509804f, 0.35686275f, 1f));
		Play.Do("click OK");
		Assert.Equal(MainCameraScript.mainCamera.backgroundColor, new Color(0.14509805f, 0.2509804f, 0.35686275f, 1f));
	}

	[Fact]
	public void FadersHideTheirObjectsWhenDone() {
		Play.New();
		// The scene holds a single ImageFader, and it is set to a 2-second duration with
		// phazeSwitch on.
		ImageFader fader = Host.scene.SelectMany(o => o.GetComponentsInChildren<ImageFader>(true)).Single();
		fader.duration = 2;
		fader.phazeSwitch = true;
		new GameObject("Spark").transform.parent = fader.transform;
		Play.Level(1, 1);
		for (int i = 0; i < 3; i++)
			Play.Answer();
		Play.Do("wait 1.5");
		Assert.Contains("Effect", Play.Screen);
		// Halfway through the fade, the effect is still shown but its added child "Spark" is
		// already hidden.
		Assert.DoesNotContain("Spark", Play.Screen);
		Play.Do("wait 1");
		Assert.DoesNotContain("Effect", Play.Screen);
		// After the fade, the effect is hidden and its colour is back to white.
		Assert.Equal(Color.white, Play.Get<Transform>("Stage end").GetComponentsInChildren<Image>(true).First(i => i.name == "Effect").color);

		Play.Do("click Stage end/Back");
		Play.Do("click Levels of Chapter 1/Back");
		Play.Do("click Chapters/Back");
		Play.Practice("Find answer");
		for (int i = 0; i < 9; i++)
			Play.Answer();
		Assert.NotEmpty(Play.Get<Transform>("Combo").GetComponentsInChildren<Text>());
		Play.Do("wait 4");
		// The combo texts shown after nine right answers are gone four seconds later.
		Assert.Empty(Play.Get<Transform>("Combo").GetComponentsInChildren<Text>());
	}

	[Fact]
	public void SetLevelSetsTheOptionsOfTheBuiltInLevel() {
		Play.New();
		// Built-in level 21 is a chapter level of type "mle": multiplication on a field of 5, plus
		// 40 and minus 15 points, answers from 2 to 10, and 60 seconds.
		Variables.levSetup.SetLevel(21);
		Assert.Equal(GameMode.Chapters, Variables.gameMode);
		Assert.Equal("mle", Variables.gameType);
		Assert.Equal((int)EquationType.Multiplication, Variables.equationType);
		Assert.Equal(5, Variables.field_size);
		Assert.Equal(40, Variables.scoreToAdd);
		Assert.Equal(15, Variables.scorePenalty);
		Assert.Equal(2, Variables.min_answer);
		Assert.Equal(10, Variables.max_answer);
		Assert.Equal(60, Variables.levelTime);
		Assert.Equal(21, Variables.mainLevel);
	}

	[Fact]
	public void TimeOutWithNoModeShowsTheEndSceneWithScoreBestAndRank() {
		Play.New();
		Play.Practice("Find answer", "Time 1");
		// Game mode 0 has no mode, so running out of time goes to the end scene instead of the
		// practice results.
		Variables.options.SetGameMode(0f);
		Play.Do("wait 6");
		string screen = Play.Screen;
		Assert.DoesNotContain("\nGame\n", screen);
		Assert.Equal("0", Play.Text("End/Score"));
		Assert.Equal("0", Play.Text("End/Best"));
		// A score of 0 earns the rank "absolute zero", and Menu returns to the start screen.
		Assert.Equal("absolute zero", Play.Text("End/Rank"));
		Play.Do("click Menu");
		Assert.Contains("Start", Play.Screen);
	}
}
