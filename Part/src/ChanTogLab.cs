/*
 * Makes a bottom navigation button behave as a toggle. Each click swaps which of its first two
 * children is visible and recolors the label in its third child.
 */
using UnityEngine;
/// <summary>
/// 底部导航栏按钮切换
/// </summary>
public class ChanTogLab : MonoBehaviour {

    public bool stateBtn;
    // Use this for initialization
    void Start() {
        UIEventListener.Get(this.gameObject).onClick = bottomBtn;
        // Start resets the state to off, whatever the Inspector holds.
        stateBtn = false;
    }

    private void bottomBtn(GameObject button) {
        Debug.Log("=======点击按钮操作====="+stateBtn+"===="+button.name);
        // When on, a click hides child 1, shows child 0 and turns the label grey (145,145,145);
        // when off, it does the reverse and turns the label red (229,33,41).
        if (stateBtn) {
            Debug.Log("===11111111111111======");
            NGUITools.SetActive(button.transform.GetChild(1).gameObject, false);
            NGUITools.SetActive(button.transform.GetChild(0).gameObject, true);
            button.transform.GetChild(2).GetComponent<UILabel>().color = new Color(145/255f, 145/255f, 145/255f);
            stateBtn = false;
        } else {
            Debug.Log("===6666666666666======");
            NGUITools.SetActive(button.transform.GetChild(0).gameObject, false) ;
            NGUITools.SetActive(button.transform.GetChild(1).gameObject, true);
            button.transform.GetChild(2).GetComponent<UILabel>().color = new Color(229 / 255f, 33 / 255f, 41 / 255f);
            stateBtn = true;
        }
    }
}
