/*
 * Sets up the episode buttons that are its children and routes their play and unlock choices to
 * the PocketTrainMainMenu. It also offers a helper that scrolls the list to a given button.
 */
using UnityEngine;
using System.Collections;

public class LevelButtonsInitializer : MonoBehaviour 
{
	private int selectedLevel;

    public tk2dUIScrollableArea scroll;

    public Transform content;

    ScaleAnimation anim;

    public AnimateTweenUsingPositionArray LEvels;
    
    void Start()
    {
        refreshEpisodeScreen();
    }

    public void refreshEpisodeScreen()
    {
        StartCoroutine(init());
    }

    IEnumerator init()
    {
        yield return new WaitForSeconds(0.2f);
        int cash =PreferenceManager.getPlayerCash();
        int max = transform.childCount;
        // Reset before the loop so the maximum is rebuilt from scratch on every refresh.
        LevelButtonController.MaxUnlockedLevel = 1;
        for (int i = 0; i < max; i++)
        {
            // Every child must carry a LevelButtonController, or GetComponent returns null and
            // this call throws.
            transform.GetChild(i).GetComponent<LevelButtonController>().init(cash,this);
        }   
    }

    public void LevelSelected(LevelButtonController info)
    {
        Constants.selectedEpisode = info.Episode;
        FindObjectOfType<PocketTrainMainMenu>().SendMessage("ShowLevels");       
    }

    public void unlockEpisode(LevelButtonController info)
    {
        Constants.selectedEpisode = info.Episode;
        FindObjectOfType<PocketTrainMainMenu>().UnlockEpisodeWithCash(info.unlockCash);
    }

    public void setScrollPos(LevelButtonController info)
    {
        Vector3 contentOrigin = content.position;
        Vector3 currentItem = info.transform.position;
        contentOrigin.y = 0;
        contentOrigin.z = 0;

        currentItem.y = 0;
        currentItem.z = 0;
        // With y and z zeroed, the distance is the absolute x gap; e.g. content at x 0, item at x
        // 3 and ContentLength 12 give a scroll value of 0.25.
        float distance = Vector3.Distance(contentOrigin, currentItem);
        scroll.Value = distance / scroll.ContentLength;
        
    }
}
