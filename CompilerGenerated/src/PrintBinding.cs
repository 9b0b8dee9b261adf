/*
 * Binds a printer to the logged-in user. A click normalizes InitApp.Serial_number into mid and
 * sends an APPConnect3D request; later frames wait for the server's reply in InitApp.Con_str.
 * BtnDown links the two, so a reply is handled only after this button sent a request. The reply
 * code picks the tip text and, on success, records the binding in InitApp and picks the next
 * screen.
 */
using System;
using UnityEngine;

[Serializable]
public class PrintBinding : MonoBehaviour
{
    public void Start()
    {
    }

    public void Update()
    {
        {
            string name = base.name;
            if (name == "Pleas_Bind_Button")
            {
                // The non-short-circuit & evaluates both sides; any non-empty reply is consumed
                // here, even one matching no known code.
                if (this.BtnDown & InitApp.Con_str != "")
                {
                    // Codes are tested in order 0 to 3 with Contains, so a reply holding several
                    // codes takes the first match.
                    if (InitApp.Con_str.Contains("APPConnect3D:0"))
                    {
                        InitApp.LogReTipLabel = Localization.Get("Printer_binding_success");
                        InitApp.IsConnect = true;
                        // Copies the camera flag from GetMacDetail on GO[3] at the moment binding
                        // succeeds.
                        InitApp.Has_Camera = ((GetMacDetail)this.GO[3].GetComponent(typeof(GetMacDetail))).has_Camera;
                        InitApp.Current_BindingPrinter_Id = this.mid;
                        // After success, Set_C returns to cjh_Main_Panel and opens GO[2];
                        // otherwise a Form_ad of print clears Form_ad and opens GO[1]; any other
                        // case opens GO[0].
                        if (InitApp.Set_C)
                        {
                            InitApp.Set_C = false;
                            AndroidBack.BackSceneTo("cjh_Main_Panel");
                            AndroidBack.nextScene(this.GO[2]);
                        }
                        else
                        {
                            if (InitApp.Form_ad == "print")
                            {
                                InitApp.Form_ad = string.Empty;
                                AndroidBack.nextScene(this.GO[1]);
                            }
                            else
                            {
                                AndroidBack.nextScene(this.GO[0]);
                            }
                        }
                    }
                    else
                    {
                        if (InitApp.Con_str.Contains("APPConnect3D:1"))
                        {
                            InitApp.LogReTipLabel = Localization.Get("The_printer_has_binding");
                        }
                        else
                        {
                            if (InitApp.Con_str.Contains("APPConnect3D:2"))
                            {
                                InitApp.LogReTipLabel = Localization.Get("An_unknown_error");
                            }
                            else
                            {
                                if (InitApp.Con_str.Contains("APPConnect3D:3"))
                                {
                                    InitApp.LogReTipLabel = Localization.Get("The_target_printer_is_not_online");
                                }
                            }
                        }
                    }
                    // Resetting BtnDown and Con_str stops the same reply from being handled next
                    // frame; the tip scene static_GameOb[1] opens for every outcome, success
                    // included.
                    this.BtnDown = false;
                    InitApp.Con_str = string.Empty;
                    AndroidBack.nextScene(InitApp.static_GameOb[1]);
                }
            }
        }
    }

    public void OnClick()
    {
        string name = base.name;
        if (name == "Pleas_Bind_Button")
        {
            this.mid = string.Empty;
            string uid = InitApp.Serial_number;
            string s = string.Empty;
            string str = string.Empty;
            print(string.Concat(new object [] { "输入的UID====", uid }));
            // Replaces each o or O with the digit 0 and keeps other characters; e.g. ab1o becomes
            // ab10, then AB10 after ToUpper.
            for (int i = 0; i < uid.Length; i++)
            {
                if (uid[i] == 'o' || uid[i] == 'O')
                {
                    s = "0";
                }
                else
                {
                    s = uid[i] + string.Empty;
                }
                if (str == string.Empty)
                {
                    str = s;
                }
                else
                {
                    str = str + s;
                }
            }
            this.mid = str.ToUpper();
            print(string.Concat(new object [] { "最后UID====", this.mid }));
            // e.g. user 12 with serial AB10 sends APPConnect3D:12|AB10.
            string Tip = "APPConnect3D:" + InitApp.User_ID + "|" + this.mid;
            ServerConnection.Send(Tip);
            this.BtnDown = true;
        }
    }

    /// <summary>
    /// Set by OnClick and cleared once Update handles a reply.
    /// </summary>
    private bool BtnDown;

    /// <summary>
    /// Normalized serial, kept so a success reply can store it as the bound printer id.
    /// </summary>
    private string mid;

    [SerializeField]
    public GameObject[] GO;
}
