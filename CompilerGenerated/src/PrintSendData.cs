/*
 * Runs the print-confirmation buttons, choosing each behaviour by the GameObject's name. A click
 * on either print button checks for a model id and a connection. It then sends a request built by
 * GetSendStr, clears the chosen quality and support, sets click_bool and opens a scene. On each
 * frame after that, Update waits for InitApp.Print_Msg to fill with a reply, or for InitApp.Error,
 * and acts once. GetSendStr reads the shared parameters in PublicMethods.WebPrintDataAndBasi, so
 * _quality and _support must be set before the send and cleared after it. OnDisable resets
 * InitApp.photoP for the cancel and new-print buttons.
 */
using System;
using UnityEngine;

[Serializable]
public class PrintSendData : MonoBehaviour
{
	/// <summary>
	/// GO[1]–GO[3] select _quality "1"–"3", GO[4]–GO[6] select _support "2", "1" or "0", and GO[7]
	/// gates both; they are read only by PrintConfirm_Print_New_Button.
	/// </summary>
	public GameObject[] GO;

	/// <summary>
	/// Set only after a request has been sent; Update clears it on the first reply or error, so
	/// each click is acted on at most once.
	/// </summary>
	private bool click_bool;

	/// <summary>
	/// A non-empty _quality switches GetSendStr to the short quality/support form; when empty, the
	/// full parameter set is sent.
	/// </summary>
	private string _quality;

	private string _support;

	public PrintSendData()
	{
		this._quality = string.Empty;
		this._support = string.Empty;
	}

	public void Start()
	{
	}

	public void Update()
	{
		string name = base.name;
		if (name == "PrintConfirm_Print_Button" || name == "PrintConfirm_Print_New_Button")
		{
			// If a reply and an error are both present in the same frame, the reply branch wins
			// and the error is left unreported.
			if (this.click_bool && !InitApp.Print_Msg.Equals(string.Empty))
			{
				this.click_bool = false;
				AndroidBack.BackScene();
				print("------------------打开GO[0]-------11111-----------");
				AndroidBack.nextScene(InitApp.static_GameOb[38]);
				print("------------------打开GO[0]-------22222-----------");
			}
			else if (this.click_bool && InitApp.Error)
			{
				this.click_bool = false;
				InitApp.Errorbool = true;
				InitApp.TipLabel = Localization.Get("There_is_an_error");
			}
		}
	}

	public void OnClick()
	{
		bool AddDic = true;
		string name = base.name;
		if (name == "PrintConfirm_Cancel_Button")
		{
			AndroidBack.BackScene();
		}
		else if (name == "PrintConfirm_Print_Button" || name == "PrintConfirm_Print_New_Button")
		{
			print("=====打印确认页面===1111==" + LanralorPublic.stlId);
			print("=====打印确认页面===2222==" + LanralorPublic.modelId);
			if (LanralorPublic.stlId != string.Empty)
			{
				if (InitApp.IsConnect)
				{
					// AddDic is always true, so this just tests whether GO[7] is checked;
					// otherwise both fields stay empty and the full form is sent. Example: GO[7]
					// and GO[2] checked, no support toggle checked, gives quality "2" with the
					// default support "2".
					if (base.name.Equals("PrintConfirm_Print_New_Button") && this.GO[7].GetComponent<UIToggle>().isChecked == AddDic)
					{
						this._quality = "1";
						this._support = "2";
						if (this.GO[1].GetComponent<UIToggle>().isChecked)
						{
							this._quality = "1";
						}
						else if (this.GO[2].GetComponent<UIToggle>().isChecked)
						{
							this._quality = "2";
						}
						else if (this.GO[3].GetComponent<UIToggle>().isChecked)
						{
							this._quality = "3";
						}
						if (this.GO[4].GetComponent<UIToggle>().isChecked)
						{
							this._support = "2";
						}
						else if (this.GO[5].GetComponent<UIToggle>().isChecked)
						{
							this._support = "1";
						}
						else if (this.GO[6].GetComponent<UIToggle>().isChecked)
						{
							this._support = "0";
						}
					}
					InitApp.StopPrint = false;
					// The request must be built before the next two lines clear _quality and
					// _support, or the short form would never be sent.
					ServerConnection.Send(this.GetSendStr());
					this._quality = string.Empty;
					this._support = string.Empty;
					this.click_bool = true;
					AndroidBack.nextScene(InitApp.static_GameOb[0]);
				}
				else
				{
					InitApp.Set_C = false;
					// With no printer connected, a Printer_Number of 0 leads to one scene with
					// Form_ad "print", and any other count opens two scenes after setting a tip.
					if (InitApp.Printer_Number == 0)
					{
						InitApp.Form_ad = "print";
						AndroidBack.nextScene(InitApp.static_GameOb[19]);
					}
					else
					{
						InitApp.LogReTipLabel = Localization.Get("Please_link_the_printer");
						AndroidBack.nextScene(InitApp.static_GameOb[16]);
						AndroidBack.nextScene(InitApp.static_GameOb[1]);
					}
				}
			}
			else
			{
				// An empty stlId means the model has no id yet, so a prompt is shown instead of
				// sending.
				LanralorPublic.prompt_flag = true;
				LanralorPublic.prompt_string = "Model_data_is_uploading";
				AndroidBack.nextScene(InitApp.static_GameOb[13]);
			}
		}
	}

	/// <summary>
	/// Builds "APPPrint:" followed by a JSON-shaped object; each field starts with \",\" to close
	/// the previous quoted value, and the last line closes the object.
	/// </summary>
	public string GetSendStr()
	{
		string support = string.Empty;
		string platform_adhesion = string.Empty;
		// Label-to-code mapping; a value matching none of the labels leaves the code as an empty
		// string.
		object objSupport = PublicMethods.WebPrintDataAndBasi["support"];
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(objSupport, "None"))
		{
			support = "0";
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(objSupport, "Touching Buildplate"))
		{
			support = "1";
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(objSupport, "Everywhere"))
		{
			support = "2";
		}
		object objPlatform_adhesion = PublicMethods.WebPrintDataAndBasi["platform_adhesion"];
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(objPlatform_adhesion, "None"))
		{
			platform_adhesion = "0";
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(objPlatform_adhesion, "Brim"))
		{
			platform_adhesion = "1";
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(objPlatform_adhesion, "Raft"))
		{
			platform_adhesion = "2";
		}
		string tempStr = "APPPrint:{\"id\":\"" + LanralorPublic.stlId + "\",\"uid\":\"" + InitApp.User_ID;
		int scanPhoto = InitApp.photoP;
		// photoP equal to 1 forces fill_density to 100 regardless of the stored parameter.
		if (scanPhoto == 1)
		{
			tempStr += "\",\"fill_density\":\"" + 100;
		}
		else
		{
			tempStr += "\",\"fill_density\":\"" + PublicMethods.WebPrintDataAndBasi["fill_density"];
		}
		// Example short form:
		// APPPrint:{"id":…,"uid":…,"fill_density":…,"support":"2","quality":"1","m":…,"filament_diameter":…}.
		if (!this._quality.Equals(string.Empty))
		{
			tempStr = tempStr + "\",\"support\":\"" + this._support + "\",\"quality\":\"" + this._quality;
		}
		else
		{
			tempStr = tempStr + "\",\"layer_height\":\"" + PublicMethods.WebPrintDataAndBasi["layer_height"] + "\",\"travel_speed\":\"" + PublicMethods.WebPrintDataAndBasi["travel_speed"] + "\",\"bottom_layer_speed\":\"" + PublicMethods.WebPrintDataAndBasi["bottom_layer_speed"] + "\",\"support_angle\":\"" + PublicMethods.WebPrintDataAndBasi["support_angle"] + "\",\"suppor_surface\":\"" + PublicMethods.WebPrintDataAndBasi["suppor_surface"] + "\",\"support_fill_rate\":\"" + PublicMethods.WebPrintDataAndBasi["support_fill_rate"] + "\",\"support_xy_distance\":\"" + PublicMethods.WebPrintDataAndBasi["support_xy_distance"] + "\",\"support_z_distance\":\"" + PublicMethods.WebPrintDataAndBasi["support_z_distance"] + "\",\"solid_layer_count\":\"" + PublicMethods.WebPrintDataAndBasi["solid_layer_count"] + "\",\"wall_count\":\"" + PublicMethods.WebPrintDataAndBasi["wall_count"] + "\",\"retraction_enable\":\"" + PublicMethods.WebPrintDataAndBasi["retraction_enable"] + "\",\"retraction_speed\":\"" + PublicMethods.WebPrintDataAndBasi["retraction_speed"] + "\",\"retraction_amount\":\"" + PublicMethods.WebPrintDataAndBasi["retraction_amount"] + "\",\"print_speed\":\"" + PublicMethods.WebPrintDataAndBasi["print_speed"] + "\",\"support\":\"" + support + "\",\"platform_adhesion\":\"" + platform_adhesion;
		}
		// "m" joins nine modelParam entries with commas in the order 0,4,8,1,5,9,2,6,10.
		tempStr = tempStr + "\",\"m\":\"" + InitApp.modelParam[0] + "," + InitApp.modelParam[4] + "," + InitApp.modelParam[8] + "," + InitApp.modelParam[1] + "," + InitApp.modelParam[5] + "," + InitApp.modelParam[9] + "," + InitApp.modelParam[2] + "," + InitApp.modelParam[6] + "," + InitApp.modelParam[10] + "\",\"filament_diameter\":\"" + InitApp.Machines_Wire_Diameter + "\"}";
		Debug.Log("====InitApp.photoP====" + InitApp.photoP);
		Debug.Log("====Machines_Wire_Diameter====" + tempStr);
		return tempStr;
	}

	public void OnDisable()
	{
		string name = base.name;
		if (name == "PrintConfirm_Cancel_Button" || name == "PrintConfirm_Print_New_Button")
		{
			// Resets photoP so its fill_density override does not carry into a later request.
			InitApp.photoP = 0;
		}
	}

	public void Main()
	{
	}
}
