using System;
using UnityEngine;

[Serializable]
public class PrintBinding : MonoBehaviour
{
    public void Start()
    {
    }

    /// <summary>
    /// Waits for the server reply to a bind request. BtnDown stops replies from being handled
    /// unless this button sent the request, and the reply string is cleared afterwards so it is
    /// handled once.
    /// </summary>
    public void Update()
    {
        {
            string name = base.name;
            bool flag = name == "Pleas_Bind_Button";
            if (flag)
            {
                // Non-short-circuit &, so Con_str is always compared. Neither operand has side
                // effects.
                bool flag2 = this.BtnDown & InitApp.Con_str != "";
                if (flag2)
                {
                    // Reply codes: 0 bound, 1 already bound, 2 unknown error, 3 printer offline.
                    // Any other reply is consumed with no text set.
                    bool flag3 = InitApp.Con_str.Contains("APPConnect3D:0");
                    if (flag3)
                    {
                        InitApp.LogReTipLabel = Localization.Get("Printer_binding_success");
                        InitApp.IsConnect = true;
                        InitApp.Has_Camera = ((GetMacDetail)this.GO[3].GetComponent(typeof(GetMacDetail))).has_Camera;
                        // Uses the normalized id that was sent, not the raw input, so later
                        // disconnects match the server record.
                        InitApp.Current_BindingPrinter_Id = this.mid;
                        bool set_C = InitApp.Set_C;
                        if (set_C)
                        {
                            InitApp.Set_C = false;
                            AndroidBack.BackSceneTo("cjh_Main_Panel");
                            AndroidBack.nextScene(this.GO[2]);
                        }
                        else
                        {
                            bool flag4 = InitApp.Form_ad == "print";
                            if (flag4)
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
                        bool flag5 = InitApp.Con_str.Contains("APPConnect3D:1");
                        if (flag5)
                        {
                            InitApp.LogReTipLabel = Localization.Get("The_printer_has_binding");
                        }
                        else
                        {
                            bool flag6 = InitApp.Con_str.Contains("APPConnect3D:2");
                            if (flag6)
                            {
                                InitApp.LogReTipLabel = Localization.Get("An_unknown_error");
                            }
                            else
                            {
                                bool flag7 = InitApp.Con_str.Contains("APPConnect3D:3");
                                if (flag7)
                                {
                                    InitApp.LogReTipLabel = Localization.Get("The_target_printer_is_not_online");
                                }
                            }
                        }
                    }
                    this.BtnDown = false;
                    InitApp.Con_str = string.Empty;
                    // The tip scene opens on every outcome, success included, so the success path
                    // pushes two scenes.
                    AndroidBack.nextScene(InitApp.static_GameOb[1]);
                }
            }
        }
    }

    /// <summary>
    /// Normalizes the typed serial by mapping every 'o' or 'O' to '0' and upper-casing, e.g.
    /// "ab1o2" becomes "AB102". An empty input sends an empty id.
    /// </summary>
    public void OnClick()
    {
        string name = base.name;
        bool flag = name == "Pleas_Bind_Button";
        if (flag)
        {
            this.mid = string.Empty;
            string uid = InitApp.Serial_number;
            string s = string.Empty;
            string str = string.Empty;
            print(string.Concat(new object [] { "输入的UID====", uid }));
            for (int i = 0; i < uid.Length; i++)
            {
                bool flag2 = uid[i] == 'o' || uid[i] == 'O';
                if (flag2)
                {
                    s = "0";
                }
                else
                {
                    s = uid[i] + string.Empty;
                }
                bool flag3 = str == string.Empty;
                if (flag3)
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
            string Tip = "APPConnect3D:" + InitApp.User_ID + "|" + this.mid;
            ServerConnection.Send(Tip);
            this.BtnDown = true;
        }
    }

    private bool BtnDown;

    private string mid;

    [SerializeField]
    public GameObject[] GO;
}
