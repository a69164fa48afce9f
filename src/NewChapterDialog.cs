/*
 * Each time this dialogue is enabled, it unlocks the chapter that matches the filled-star count
 * and shows that chapter's name; disabling it clears the saved new-chapter flag. For example, 25
 * filled stars gives 25 / 10 = 2, which unlocks chapter 2 when allStagesCore has more than two
 * entries. Below 10 stars, or past the last chapter, it only logs a message and skips
 * base.OnEnable.
 */
using UnityEngine;

public class NewChapterDialog:SimpleDialogue
{
    private UnlocableChapters uChapters;

    /// <summary>
    /// Variables.gManager must already be set when this wakes; if no UnlocableChapters is found,
    /// every enable just logs.
    /// </summary>
    private void Awake()
    {
        //Search for component
        uChapters = Variables.gManager.GetComponent<UnlocableChapters>();    
    }

    protected override void OnEnable()
    {
        if (uChapters != null)
        {
            int nextChapter = AllPrefs.GetStarsFilled / Variables.starsToUnlockChapter;
            if (nextChapter > 0 && nextChapter < Variables.starManager.allStagesCore.Length)
            {
                uChapters.UnlockChapter(nextChapter); //Should be neccessary call for opening somenew chapter
                SetValueText(Variables.starManager.allStagesCore[nextChapter].name);
                base.OnEnable();
            } else
                Debug.Log("No more chapters available");
        } else
            Debug.Log("You didnt configure UnlockableChapters obj");
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        AllPrefs.SetShowNewChapter(false);
    }
}
