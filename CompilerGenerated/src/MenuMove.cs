/*
 * Slides NGUI menu panels into view when their object is enabled. When a named button or backdrop
 * is clicked, it slides a panel from GO back down and then acts on the click. OnEnable and OnClick
 * both branch on the GameObject's own name, so one component serves many buttons, and the meaning
 * of each GO slot depends on which button holds it. Each click branch starts a 0.3 second tween
 * and waits the same 0.3 seconds so the slide finishes. It then goes back a scene, opens another
 * scene object, or sends a print command through ServerConnection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MenuMove : MonoBehaviour
{
    public void Start()
    {
    }

    public void Update()
    {
    }

    /// <summary>
    /// Runs each time the object is activated, so the panel slides to its shown height every time
    /// it opens; objects with any other name are not moved.
    /// </summary>
    public void OnEnable()
    {
        string name = base.name;
        if (name == "Menu_Sprite")
        {
            // Moves to local y -330 over 0.3 seconds; the click branches tween to lower targets
            // (-545, -578) to slide panels away.
            TweenPosition.Begin(base.gameObject, 0.3f, new Vector3(0.0f, -330.0f, 0.0f));
        }
        else
        {
            if (name == "OperationPrinting_Menu_Sprite")
            {
                TweenPosition.Begin(base.gameObject, 0.3f, new Vector3(0.0f, -81f, 0.0f));
            }
        }
    }

    /// <summary>
    /// Returns IEnumerator so each branch can pause while its slide finishes; the first ifs are not
    /// chained with else, but the names differ, so at most one branch runs per click.
    /// </summary>
    public IEnumerator OnClick()
    {
        string name = base.name;
        if (name == "Other_Re_Clean_Button")
        {
            // Slides the panel in GO[0] down to -545, then waits the full tween length so
            // BackScene runs only after the slide ends.
            TweenPosition.Begin(this.GO[0], 0.3f, new Vector3(0.0f, -545f, 0.0f));
            yield return new WaitForSeconds(0.3f);
            AndroidBack.BackScene();
        }
        if (name == "Tip_Other_Re_bg_Sprite")
        {
            TweenPosition.Begin(this.GO[0], 0.3f, new Vector3(0.0f, -545f, 0.0f));
            yield return new WaitForSeconds(0.3f);
            AndroidBack.BackScene();
        }
        // Here GO[1] is the panel that slides away and GO[0] is the object opened next, so slot
        // meaning differs from the branches above.
        if (name == "Other_Re_Email_Button")
        {
            TweenPosition.Begin(this.GO[1], 0.3f, new Vector3(0.0f, -545f, 0.0f));
            yield return new WaitForSeconds(0.3f);
            AndroidBack.nextScene(this.GO[0]);
        }
        // Logout: after the slide, the saved password is blanked and the login flag cleared before
        // the connection is closed.
        if (name == "Esc_Srue_Button")
        {
            TweenPosition.Begin(this.GO[1], 0.3f, new Vector3(0.0f, -545f, 0.0f));
            yield return new WaitForSeconds(0.3f);
            PlayerPrefs.SetString("User_password", string.Empty);
            InitApp.User_isLogin = false;
            if (InitApp.IsConnect)
            {
                // The disconnect message is built before the printer id is cleared; e.g. user 12
                // bound to printer AB sends APPDisConnect3D:12|AB, while clearing first would send
                // an empty printer id.
                string Tip = "APPDisConnect3D:" + InitApp.User_ID + "|" + InitApp.Current_BindingPrinter_Id;
                ServerConnection.Send(Tip);
                InitApp.Current_BindingPrinter_Id = string.Empty;
            }
            // Closed runs whether or not a printer was bound, and modify(false) on the
            // ServerConnection component of GO[4] runs before GO[2] is opened.
            ServerConnection.Closed();
            ((ServerConnection)this.GO[4].GetComponent(typeof(ServerConnection))).modify(false);
            AndroidBack.nextScene(this.GO[2]);
        }
        // The print-control branches all slide GO[0] to -578, then either send a command string
        // (StopPrint:, ResumePrint:, PausePrint:) and go back, or open GO[1].
        if (name == "OperationPrinting_Cancel_Button")
        {
            TweenPosition.Begin(this.GO[0], 0.3f, new Vector3(0.0f, -578f, 0.0f));
            yield return new WaitForSeconds(0.3f);
            ServerConnection.Send("StopPrint:");
            AndroidBack.BackScene();
        }
        else
        {
            if (name == "OperationPrinting_Reestart_Button")
            {
                TweenPosition.Begin(this.GO[0], 0.3f, new Vector3(0.0f, -578f, 0.0f));
                yield return new WaitForSeconds(0.3f);
                ServerConnection.Send("ResumePrint:");
                AndroidBack.BackScene();
            }
            else
            {
                if (name == "OperationPrinting_Pause_Button")
                {
                    TweenPosition.Begin(this.GO[0], 0.3f, new Vector3(0.0f, -578f, 0.0f));
                    yield return new WaitForSeconds(0.3f);
                    ServerConnection.Send("PausePrint:");
                    AndroidBack.BackScene();
                }
                else
                {
                    if (name == "OperationPrinting_Adjustment_Tem_Button")
                    {
                        TweenPosition.Begin(this.GO[0], 0.3f, new Vector3(0.0f, -578f, 0.0f));
                        yield return new WaitForSeconds(0.3f);
                        AndroidBack.nextScene(this.GO[1]);
                    }
                    else
                    {
                        if (name == "OperationPrinting_Adjustment_Speed_Button")
                        {
                            TweenPosition.Begin(this.GO[0], 0.3f, new Vector3(0.0f, -578f, 0.0f));
                            yield return new WaitForSeconds(0.3f);
                            AndroidBack.nextScene(this.GO[1]);
                        }
                        else
                        {
                            if (name == "OperationPrinting_Adjustment_Flow_Button")
                            {
                                TweenPosition.Begin(this.GO[0], 0.3f, new Vector3(0.0f, -578f, 0.0f));
                                yield return new WaitForSeconds(0.3f);
                                AndroidBack.nextScene(this.GO[1]);
                            }
                            else
                            {
                                // Clicking the backdrop closes the print menu the same way as the
                                // command buttons, without sending anything.
                                if (name == "OperationPrinting_bg_Sprite")
                                {
                                    TweenPosition.Begin(this.GO[0], 0.3f, new Vector3(0.0f, -578f, 0.0f));
                                    yield return new WaitForSeconds(0.3f);
                                    AndroidBack.BackScene();
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    public void OnDisable()
    {
    }

    /// <summary>
    /// Slots are read by index for each button name; an array shorter than a branch needs throws
    /// IndexOutOfRangeException when that button is clicked.
    /// </summary>
    [SerializeField]
    public GameObject[] GO;
}
