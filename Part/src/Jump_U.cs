/*
 * Opens or closes a web view when a panel becomes active or inactive, choosing the action by this
 * GameObject's own name. The URLs and the title are read from PlayerPrefs keys, and GO must carry
 * a UniWebDemo component.
 */
using UnityEngine;

public class Jump_U : MonoBehaviour {
    public GameObject GO, Title;
	// Use this for initialization
	void Start () {
		
	}
    void OnEnable()
    {
        // The ad-texture panel and any unlisted name do nothing on enable. Only the help and
        // browser panels close the view on disable.
        switch (this.name)
        {
            case "sjs_Help_Panel":
                string Text_Value = PlayerPrefs.GetString("help_url");
                GO.GetComponent<UniWebDemo>().Openview_Aims(Text_Value);
                break;
            case "sjs_Browser_Panel":
                string ulr = PlayerPrefs.GetString("Jump_");
                string title = PlayerPrefs.GetString("Title");

                GO.GetComponent<UniWebDemo>().Openview_Aims(ulr);
                Title.GetComponent<UILabel>().text = title;
                break;
            case "ModelClassify_Ad_Texture":
                break;
        }
    }
	// Update is called once per frame
	void Update () {
	
	}
    void OnDisable()
    {
        switch (this.name)
        {
            case "sjs_Help_Panel":
                GO.GetComponent<UniWebDemo>().CloseView_AD();
                break;
            case "sjs_Browser_Panel":
                GO.GetComponent<UniWebDemo>().CloseView_AD();
                break;
        }
    }
}
