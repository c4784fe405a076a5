/*
 * Replays a stage's story book page by page. Show spawns a StoryBookPlayer under anchor and builds
 * scene 1, page 0. Each tap advances currentPage and shows every TextManageData for that stage,
 * scene and page. When a page has no data, scene 1 rolls over to scene 2 page 0; when scene 2 runs
 * out, the tap area is hidden. Taps stay locked for one second after each one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BacklogPlayWin : MonoBehaviour {

    public GameObject anchor;

    public GameObject tapArea;

    public int currentStage;

    StoryBookPlayer backlogOpeningPlayer;

    StoryBookPlayer storyBookPlayer;

    int currentScene;

    int currentPage;

    bool tapEnableFlg;

    // Use this for initialization
    void Start()
    {

    }

    public void Show(int stage)
    {
        currentStage = stage;

        currentPage = 0;

        currentScene = 1;

        GameObject storyBookPlayerObj = UGUITools.LoadAndAddChild(anchor, "StoryBookPlayer");
        storyBookPlayer = storyBookPlayerObj.GetComponent<StoryBookPlayer>();
        storyBookPlayer.SceneBuild(currentStage, currentScene, currentPage);

        tapArea.SetActive(true);
        // Input opens only after the player exists, because taps call into storyBookPlayer.
        tapEnableFlg = true;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClickTapArea()
    {
        if (!tapEnableFlg)
            return;

        // The lock is set at once so a second tap cannot advance again; TapDisableWait unlocks
        // after one second.
        tapEnableFlg = false;

        currentPage++;

        Debug.Log(currentStage + ":" + currentScene + ":" + currentPage);

        TextManageData[] textArray = TextManageData.GetByStageAndSceneAndPage(currentStage, currentScene, currentPage);

        Debug.Log(textArray.Length);
        // For example, if scene 1 has pages 1 to 3, the fourth tap finds nothing, so the text is
        // cleared and scene 2 starts at page 0.
        if (textArray.Length == 0)
        {
            if (currentScene == 1)
            {
                currentScene++;

                currentPage = 0;

                storyBookPlayer.TextHideAndDestroy();
                storyBookPlayer.SceneBuild(currentStage, currentScene, currentPage);
            }
            else
            {
                // When scene 2 runs out, hiding the tap area stops further input; only two scenes
                // are stepped through.
                tapArea.SetActive(false);
            }
        }
        else
        {
            foreach (TextManageData manage in textArray)
            {
                storyBookPlayer.ShowPage(manage);
            }
        }

        StartCoroutine(TapDisableWait());
    }

    IEnumerator TapDisableWait()
    {
        tapEnableFlg = false;
        yield return new WaitForSeconds(1f);
        tapEnableFlg = true;
    }

    public void CloseOnClick()
    {
        Main.instance.PageTransition(gameObject, "BacklogSelectWin");
        // The player spawned in Show is destroyed, so Show must run again before the next tap.
        Destroy(storyBookPlayer.gameObject);
        tapArea.SetActive(false);
    }
}
