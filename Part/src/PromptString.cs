/*
 * Drives two tip panels from LanralorPublic statics, chosen by this object's name. The timer tip
 * redraws its text every frame and sizes the backing sprite GO[0] to fit the label. The loading
 * tip shows a localized loading message and closes on a click on its shadow.
 */
using UnityEngine;

public class PromptString : MonoBehaviour {

    public GameObject[] GO;
    public GameObject backSprite; 

	// Use this for initialization
	void Awake () {
        switch (name)
        {
            case "garvevik_Tip_LoadData_Panel":
                UIEventListener.Get(backSprite).onClick = back; 
                break;
        }
	}
	
	// Update is called once per frame
	void Update () {
        switch (name)
        {
            case "garvevik_Tip_timer_Panel":
                if (LanralorPublic.prompt_flag)
                {
                    GO[1].GetComponent<UILabel>().text = Localization.Get(LanralorPublic.prompt_string);
				}else {
                    GO[1].GetComponent<UILabel>().text = LanralorPublic.prompt_string;
                }
                // The background height is three times the label height and its width equals the
                // label width. Both are recomputed every frame, so the background follows text
                // changes.
                GO[0].GetComponent<UISprite>().height = (GO[1].GetComponent<UILabel>().height) * 3;
                GO[0].GetComponent<UISprite>().width = GO[1].GetComponent<UILabel>().width; 
                break;
            case "garvevik_Tip_LoadData_Panel":
                if(LanralorPublic.loadDataFlag){
                    LanralorPublic.loadData_String = "Model_data_is_loading";
					GO[0].GetComponent<UILabel>().text = Localization.Get(LanralorPublic.loadData_String);
				}else {
					GO[0].GetComponent<UILabel>().text = Localization.Get(LanralorPublic.loadData_String);
				}
                break;
        }
	}
    /**
     * 点击阴影关闭界面
     */ 
    private void back(GameObject Btn) { 
        // The click closes Lanralor.static_GO[1] only when loadbackFlag is set. OnDisable clears
        // the flag, so each showing must set it again.
        if (LanralorPublic.loadbackFlag)
        {
            NGUITools.SetActiveSelf(Lanralor.static_GO[1],false);
        } 
    } 
    void OnDisable() { 
        LanralorPublic.loadbackFlag = false;
    }	
}
