/*
 * Builds the level-select star display and tracks progress through saved stars. In Awake, Initial
 * collects FillFinder components for the stages and for each stage's levels, and flattens every
 * level into index-based arrays of star objects and images. It also counts active stars into
 * levelSize, stageSize and starsAvail, and loads the saved per-level counts. Start then fills the
 * stage stars and the overall percentage stars. AddStarAt fills a level's next star, updates the
 * saved totals and refreshes both displays shortly after; DeleteStarsPrefs clears saved progress
 * and every star image.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StarManager : MonoBehaviour {

	[Header ("Main Fields")]
	[SerializeField]
	private GameObject[] mainStarsObj;

	[Header ("Sub Fields")]
	public GameObject[] allStagesCore;
	/// <summary>
	/// allStages[i] is paired by index with levelStages[i], so allStagesCore needs at least as many
	/// entries as levelStagesCore, in the same stage order.
	/// </summary>
	private FillFinder[] allStages;
	[Header ("Level Stages")]
	[SerializeField]
	private GameObject[] levelStagesCore;
	[HideInInspector]
	public FillFinder[][] levelStages;
	private int levelStagesCount;
	/// <summary>
	/// stageSize[i] and levelSize[n] count active star objects. levelSize uses a flat level index
	/// that runs across all stages.
	/// </summary>
	private int[] stageSize;
	[HideInInspector]
    public int[] levelSize;

	private Image[] mainStars;
	private List<Image> allStars;
	/// <summary>
	/// allLevelStars[n][k] is the k-th star image of flat level n. Slots for inactive star objects
	/// stay null.
	/// </summary>
	public Image[][] allLevelStars;

	private GameObject[][] allLevelObjs;
	/// <summary>
	/// allStageStars[i] holds stage i's summary star images in order, one for each active level
	/// star in that stage.
	/// </summary>
	private Image[][] allStageStars;
	private GameObject[][] allStageObjs;

	[SerializeField] private Text chaptersTotalText;

	[HideInInspector]
    public int starsAvail;
	private int starsFilled;
	public static int playerStars;
	public static int[] levelStars;
	private int starsCount;

	[SerializeField] private GameObject infoDataObj;
	[SerializeField] private Text totalStarsValue;
	[SerializeField] private Text totalScoreValue;

	[SerializeField] private ParticleSystem mathMasterParticles;
	private ParticleSystem.EmissionModule mathMasterEmission;

	protected int templvl;

	/// <summary>
	/// Lets CountActiveObjs add images to allStars only during the first pass over the main stars.
	/// The flag is cleared right after that pass.
	/// </summary>
	private bool fillList = true;

	private GameObject activeLevelStars { get; set;}

	void Awake()
	{
		
		Initial();
	}

	void Start()
	{
		InitStart();
	}

    public virtual void InitStart()
    {

        mathMasterEmission = mathMasterParticles.emission;

        // Uses starsAvail, which ReadStars sets during Awake, so this relies on Initial having run
        // first.
        Variables.SetDefaultCurrentLevelTasks(starsAvail, Variables.defaultTasksNum);

        SetStageProgress();
        SetGlobalProgress();
    }

    public virtual void Initial()
	{
		// FillStagesCore and FillLevelStage must run before ReadStars, which sizes every per-level
		// array from their results. levelStars can only be sized after ReadStars sets starsCount.
		levelStages = new FillFinder[levelStagesCore.Length][];
		allStages = new FillFinder[allStagesCore.Length];

		mainStars = new Image[mainStarsObj.Length];

		stageSize = new int[levelStages.Length];

		allStars = new List<Image>();

		FillStagesCore();
		FillLevelStage();
		
		ReadStars();
		levelStars = new int[starsCount+1];
		ReadLevelsFromPrefs();

		Variables.starManager = this;
    }

	public virtual void AddStarAt(int level)
	{
		// A level's saved star count is also the index of its next star, so a level with 2 saved
		// stars fills star 2 and then saves 3.
		int counter = AllPrefs.GetLevelStars(level);
		int totalCount;

		// Nothing is added if the level index is out of range, the level is full, or the next
		// star's object is inactive. The progress refresh below still runs in those cases.
		if (level < allLevelStars.Length && (allLevelStars[level] != null) && (allLevelStars[level].Length > counter))
		{
			if (allLevelObjs[level][counter] != null && allLevelObjs[level][counter].activeSelf)
			{
				allLevelStars[level][counter].fillAmount = 1;
				totalCount = AllPrefs.GetStarsFilled + 1;
				AllPrefs.SetStarsFilled(totalCount);
				AllPrefs.SetLevelStars(level, counter + 1);
			}
			else
			{
				Debug.Log("Can`t add - no more stars available in this level");
			}
		}
		else
		{
			Debug.Log("cantAddStar - out of range");
		}

		// Stage stars refresh first and the global totals after them. Both are deferred through
		// Invoke by method name, so renaming either method breaks these calls without a compile
		// error.
		Invoke("SetStageProgress", 0.05f);
		Invoke("SetGlobalProgress", 0.1f);
	}

	public void SetStageProgress() {
		int counter;
		// For each stage, every filled level star fills the next stage star in order. Stage stars
		// that are not reached are left as they are, not cleared.
		for (int i = 0; i < levelStages.Length; i++) 
		{
			counter = 0;
			for (int j = 0; j < levelStages[i].Length; j++) 
			{
				for (int k = 0; k < levelStages[i][j].starFill.Length; k++) 
				{
					if(levelStages[i][j].starFill[k].fillAmount == 1)
					{
						allStageStars[i][counter].fillAmount = 1;
						counter++;
					}
				}
			}
		}
	}

	public void SetGlobalProgress() {
		float percentage = CalculatePercentage();
		// mMax gives one unit per main star. At 37% completion, mMax is 3.7, so stars 0 to 2 are
		// full, star 3 is 0.7 filled, and later stars get a value of zero or less.
		float mMax = percentage * 10;
		for (int i = 0; i < mainStars.Length; i++) {
			if (mMax <= i + 1) {
				mainStars[i].fillAmount = (mMax - i) ;
			} else {
				mainStars[i].fillAmount = 1;
			}
		}

		// Truncates to one decimal place: 0.3768 becomes 376, which displays as 37.6%.
		float roundPerc = ((int)(percentage * 1000)) / 10f;
		chaptersTotalText.text = "" + roundPerc + "%";

		SetTotalTexts ();
		SetMathMasterParticle ();
	}

	private void SetMathMasterParticle () {
		// Uses integer division, so the emission rate rises by one for every 5 filled stars; for
		// example, 23 stars give 4.
		mathMasterEmission.rate = new ParticleSystem.MinMaxCurve(AllPrefs.GetStarsFilled / 5);
	}

	public int ReadLevelStars (int level) {
		return level;
	}

	/// <summary>
	/// Adds up the stars of all levels before the given one and counts how many running stage
	/// totals that sum exceeds. For example, with stage sizes 6 and 6 and 8 earlier stars, the
	/// result is 1. With exactly 6 earlier stars, the result is 0.
	/// </summary>
	private int DefineStep (int level)
	{
		int count = 0;
		int k = 0;
		int summarize = 0;
		for (int i = 0; i < level; i++)
		{
			summarize += levelSize[i];
		}
	
		for (int j = 0; j < stageSize.Length; j++)
		{
			k += stageSize[j];

			if (summarize > k)
			{
				count++;
			}
			else
			{
				break;
			}
	
		}
		return count;
	}

	private void FillStagesCore() {
		for (int i = 0; i < allStagesCore.Length; i++) {
			allStages[i] = allStagesCore[i].GetComponent<FillFinder>();
		}
	}

	private void FillLevelStage() {
		for (int i = 0; i < levelStagesCore.Length; i++) {
				// Level order follows the hierarchy order of the active FillFinder objects under
				// each stage.
				levelStages[i] = levelStagesCore[i].GetComponentsInChildren<FillFinder>();
		}
	}

	private void ReadStars() {
		starsCount = 0;
		int counter = 0;
		// The first pass counts levels across all stages to size the flat per-level arrays.
		for (int i = 0; i < levelStages.Length; i++) {
			for (int j = 0; j < levelStages[i].Length; j++) {
				counter++;
			}
		}

		levelSize = new int[counter];
		allLevelObjs 	= new GameObject[counter][];
		allLevelStars 	= new Image[counter][];
		allStageObjs 	= new GameObject[levelStages.Length][];
		allStageStars 	= new Image[levelStages.Length][];
		counter = 0;
		int ind = 0;
		for (int i = 0; i < levelStages.Length; i++) {
			int starCounter = 0;
			allStageObjs[i] = new GameObject[allStages[i].starObj.Length];
			allStageStars[i] = new Image[allStages[i].starObj.Length];

			for (int j = 0; j < levelStages[i].Length; j++)
			{
				allLevelObjs[counter] 	= new GameObject[levelStages[i][j].starObj.Length];
				allLevelStars[counter]	= new Image[levelStages[i][j].starFill.Length];

				// Inactive star objects are not counted, so a level's size is its number of active
				// stars.
				levelSize[counter] = CountActiveObjs(levelStages[i][j].starObj);
				starsCount += levelSize[counter];
				
				stageSize[i] += levelSize[counter];

				AutoLevel autoLevel;

				for (int k = 0; k < levelStages[i][j].starObj.Length; k++) {
					
					// Only active stars are copied. Each one also claims and activates the next
					// summary star of its stage, and advances the global star index ind.
					if(levelStages[i][j].starObj[k].activeSelf)
					{
						allLevelObjs[counter][k] 	= levelStages[i][j].starObj[k];
						allLevelStars[counter][k] 	= levelStages[i][j].starFill[k];

						autoLevel = levelStages[i][j].gameObject.GetComponent<AutoLevel>();
						if (autoLevel != null)
							autoLevel.myLevel = ind;

						// starCounter runs across all levels of stage i, so the stage object needs
						// at least as many star slots as the stage has active level stars.
						allStageObjs[i][starCounter] = allStages[i].starObj[starCounter];
						allStageStars[i][starCounter] = allStages[i].starFill[starCounter];
						allStages[i].starObj[starCounter].SetActive(true);
						starCounter++;
						ind++;
					}
				}
				counter++;
            }
		}

		starsAvail = starsCount;

		// Fills mainStars with the images of active main star objects. Because fillList is still
		// true here, those images are also added to allStars.
		CountActiveObjs (mainStarsObj, mainStars);
		fillList = false;
		// Syncs the saved star total with starsAvail before levelMistakes is sized from it.
		ComparePrefs (starsAvail);

		Variables.levelMistakes = new int[AllPrefs.GetStarsCount];
	}

	private void ReadLevelsFromPrefs()
	{
		string key;
		int playerLevel;
		for (int i = 0; i < starsCount; i++) {
			key = "level"+i;
			playerLevel = AllPrefs.GetLevelStars(i);
			// Fills as many of the level's first star images as AllPrefs has saved for that level.
			if (playerLevel > 0)
			{
				for (int k = 0; k < playerLevel; k++) {
					if (allLevelStars[i][k] != null)
						allLevelStars[i][k].fillAmount = 1;
				}
			}

			// A missing "level" key is created as 0 so later reads find it.
			if (!PlayerPrefs.HasKey(key))
			{
				PlayerPrefs.SetInt(key, 0);
				levelStars[i] = 0;
			}
			else
			{
				levelStars[i] = PlayerPrefs.GetInt(key);
			}
		}
		fillList = false;
	}
		
	private int CountActiveObjs (GameObject[] objs) {
		int counter = 0;
		foreach (GameObject obj in objs) {
			if (obj.activeSelf) {
				counter++;
			}
		}
		return counter;
	}

	private int CountActiveObjs (GameObject[] objs, Image[] container) {
		int counter = 0;
		Image obj;
		foreach (GameObject go in objs) {
			if (go.activeSelf) {
				obj = go.GetComponentInChildren<Image>();
				if (fillList)
				{
					allStars.Add(obj);
				}
				// container is written by active count, so it must be at least as long as the
				// number of active objects.
				container[counter] = obj;
				counter++;
			}
		}
		return counter;
	}

	private void ComparePrefs (int toCompare) {
		// With zero stars there is nothing to sync, and the saved count is left unchanged.
		if (toCompare == 0) {
			Debug.Log("Nothing to compare with!");
			return;
		}
		int count = AllPrefs.GetStarsCount;
		// A larger available total overwrites the saved count. A smaller one first trims allStars
		// from the top; for example, saved 12 and available 10 remove positions 12, 11 and 10
		// where they exist.
		if (count < toCompare)
		{
			AllPrefs.SetStarsCount(toCompare);
		}
		else if (count > toCompare)
		{
			int counterRemove = 0;
			int position = 0;
			for (int i = toCompare; i <= count; i++)
			{
				position = count - counterRemove;
				if (allStars.Count > position)
					allStars.RemoveAt(position);
				counterRemove++;
			}

			AllPrefs.SetStarsCount(toCompare);
			if (allStars.Count != toCompare)
				Debug.Log("you messed up with count!");
		}
	}

	public virtual void DeleteStarsPrefs()
	{
		AllPrefs.DeleteStarsFilled();
		PlayerPrefs.DeleteKey ("totalScore");

		string levelName, starName, scoreName;
		// Removes the level, star and score keys for every available star index.
		for (int i = 0; i < starsAvail; i++) {
			levelName = "level"+i;
			starName = "star"+i;
			scoreName = "score"+i;
			PlayerPrefs.DeleteKey(levelName);
			PlayerPrefs.DeleteKey(starName);
			PlayerPrefs.DeleteKey(scoreName);
		}

		for (int i = 0; i < allStageStars.Length; i++) {
			for (int j = 0; j < allStageStars[i].Length; j++) {
				if (allStageStars[i][j] != null)
					allStageStars[i][j].fillAmount = 0;
			}
		}

		for (int i = 0; i < allLevelStars.Length; i++) {
			for (int j = 0; j < allLevelStars[i].Length; j++) {
				if (allLevelStars[i][j] != null)
					allLevelStars[i][j].fillAmount = 0;
			}
		}

		// The refresh runs after the images are cleared. Stage stars had to be zeroed above,
		// because SetStageProgress only fills stars and never empties them.
		SetStageProgress();
		SetGlobalProgress();

		templvl = 0;
		
	}

	public void DeleteStarAt(int level)
	{
		string levelName = "level"+level;

		PlayerPrefs.DeleteKey (levelName);
		AllPrefs.DeleteLevelStars (level);
		// allStars is indexed by level here, and only an image already in the list is cleared.
		if (allStars.Count > level)
			allStars[level].fillAmount = 0;
	}

	private int CountFilledStars () {
		return AllPrefs.GetStarsFilled;
	}

	private int CountFilledStars (Image[] objList) {
		int counter = 0;
		return counter;
	}

	private int CountFilledStars (int levelFrom, int levelTo) {
		int counter = 0;

		string key;
		for (int i = levelFrom; i <= levelTo; i++) {
			key = "level"+i;
			counter += PlayerPrefs.GetInt(key);
		}
		return counter;
	}

	private float CalculatePercentage ()
	{
		int starsFilled = CountFilledStars();
		// This is float division, so a starsAvail of 0 gives infinity or NaN rather than an
		// exception.
		return (float)starsFilled / starsAvail;
	}

	private float CalculatePercentage (Image[] currentLevel) 
	{
		int counter = 0;
		int allSize = 0;
		foreach (Image item in currentLevel) 
		{
			if (item.fillAmount.Equals(1))
				counter++;
			allSize++;
		}
		// An empty array gives 0/0, which is NaN.
		return (float)counter / allSize;
	}

	public void SetActiveLevelStarsVisibility(bool isActive)
	{
		// activeLevelStars is whatever SetNewActiveLevelStars last stored. Before that call, this
		// does nothing.
		if (activeLevelStars != null)
			activeLevelStars.SetActive(isActive);
	}

	public void SetNewActiveLevelStars(GameObject newLevelStars)
	{
			activeLevelStars = newLevelStars;
	}

	private void SetTotalTexts() {
		// A missing or non-positive totalScore hides the info panel. Otherwise the panel shows the
		// score and the filled-over-total stars, such as "23/40".
		if (PlayerPrefs.GetInt("totalScore") <= 0){
			infoDataObj.SetActive (false);
		} else {
			infoDataObj.SetActive (true);
			totalScoreValue.text = "" + PlayerPrefs.GetInt("totalScore");
			totalStarsValue.text = AllPrefs.GetStarsFilled + "/" + AllPrefs.GetStarsCount;
		}
	}
}
