/*
 * Flips visibility between a button's first two children on each click: with flag true the next
 * click hides child 0 and shows child 1, then the next one reverses that.
 */
using UnityEngine;

public class ChangeBtn : MonoBehaviour {
    public bool flag = true;
	void Awake () {
        UIEventListener.Get(this.transform.gameObject).onClick = changeBtn;
	}
	
    private void changeBtn(GameObject button) {
        if (flag == true) {
            NGUITools.SetActiveSelf(button.transform.GetChild(0).gameObject, false);
            NGUITools.SetActiveSelf(button.transform.GetChild(1).gameObject, true);
            flag = false;
        }
        else {
            NGUITools.SetActiveSelf(button.transform.GetChild(0).gameObject, true);
            NGUITools.SetActiveSelf(button.transform.GetChild(1).gameObject, false);
            flag = true;
        }
    }
}
