/*
 * A stage picker for rereading past story. Setup starts at stage 1. Show writes the stage name,
 * shows the right arrow only when the current stage is marked complete, and shows the left arrow
 * only above stage 1. Read switches to BacklogPlayWin and hands it the chosen stage; Close returns
 * to the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class BacklogSelectWin : MonoBehaviour {

    public Text title;

    public GameObject LButton;

    public GameObject RButton;

    public GameObject BacklogPlayWinObj;

    public int currentStage;

    // Use this for initialization
    void Start ()
    {
		
	}

    public void Setup()
    {
        currentStage = 1;
        Show();
    }

    public void Show()
    {
        title.text = StageData.MasterByID(currentStage).name;
        // stageComp is indexed here by the stage number itself, so stage 1 checks stageComp[1]; a
        // value of 1 reveals the right arrow.
        RButton.SetActive(UserData.instance.data.stageComp[currentStage] == 1);
        LButton.SetActive(currentStage != 1);
    }

    public void OnClickRBUtton()
    {
        Debug.Log("aaa");

        // No upper bound is checked here; moving right is limited only by the arrow being hidden.
        currentStage = currentStage + 1;

        Show();
    }

    public void OnClickLBUtton()
    {
        currentStage = currentStage - 1;

        Show();
    }

    // Update is called once per frame
    void Update ()
    {
	
	}

    public void OnClickReadButton()
    {
        Main.instance.PageTransition(gameObject, "BacklogPlayWin");

        Debug.Log("currentStage:" + currentStage);

        // The page is switched first, then the play window builds its book for the chosen stage.
        BacklogPlayWinObj.GetComponent<BacklogPlayWin>().Show(currentStage);
    }

    public void OnClickClose()
    {
        Main.instance.PageTransition(gameObject, "MenuWin");

        StartCoroutine(CloseAction());
    }

    IEnumerator CloseAction()
    {
        yield return null;
    }
}
