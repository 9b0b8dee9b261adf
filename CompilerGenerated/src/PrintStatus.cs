/*
 * Drives a print-progress panel from shared InitApp state polled each frame. OnEnable hides the
 * panel's parts when the current stlId differs from the last printed one, then either records the
 * id or sets busy. Update acts only on the object named sjs_Tip_PrintLoad_Panel. It reads a status
 * code from Print_Msg and updates parts and sliders, then clears the message so each one is
 * handled once. The same pass consumes upload-size and error flags. Error codes run clo, which
 * shows label GO[4] for three seconds and then goes back.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PrintStatus : MonoBehaviour
{
	public GameObject[] GO;

	/// <summary>
	/// Set by OnEnable and cleared at the end of every Update and in clo, so it suppresses progress
	/// display only in the first Update after enabling.
	/// </summary>
	private bool busy;

	/// <summary>
	/// Remembers that GO[8] was shown for a download error, so OnDisable hides it.
	/// </summary>
	private bool downErr;

	public PrintStatus()
	{
	}

	public void Start()
	{
	}

	public void OnEnable()
	{
		print("------------进入状态栏界面----------------");
		// Example: a last id of "" with stlId "B" records "B", and busy stays false; a last id of
		// "A" with stlId "B" sets busy.
		if (LanralorPublic.last_print_Stl_Id != LanralorPublic.stlId)
		{
			NGUITools.SetActiveSelf(this.GO[0], false);
			NGUITools.SetActiveSelf(this.GO[1], false);
			NGUITools.SetActiveSelf(this.GO[2], false);
			NGUITools.SetActiveSelf(this.GO[3], false);
			NGUITools.SetActiveSelf(this.GO[4], false);
			NGUITools.SetActiveSelf(this.GO[5], false);
			NGUITools.SetActiveSelf(this.GO[6], false);
			NGUITools.SetActiveSelf(this.GO[8], false);
			if (LanralorPublic.last_print_Stl_Id.Equals(string.Empty))
			{
				LanralorPublic.last_print_Stl_Id = LanralorPublic.stlId;
			}
			else
			{
				busy = true;
				print("busy=" + busy);
			}
		}
	}

	public void Update()
	{
		string strName = base.name;
		if (strName == "sjs_Tip_PrintLoad_Panel")
		{
			if (!InitApp.Print_Msg.Equals(string.Empty))
			{
				// Print_Msg must hold at least 10 characters; the first 10, such as "APPPrint:1",
				// pick the branch.
				string strLout = InitApp.Print_Msg.Substring(0, 10);
				if (strLout == "APPPrint:0")
				{
					// When GO[0] and slider GO[5] are both already shown, only GO[2] is added.
					// Otherwise the slider is filled to 1, and Goods_version "0" goes back while
					// "1" shows GO[5] and GO[2]. Any other Goods_version changes nothing more.
					if (this.GO[0].active && this.GO[5].active)
					{
						NGUITools.SetActiveSelf(this.GO[2], true);
					}
					else
					{
						NGUITools.SetActiveSelf(this.GO[0], true);
						NGUITools.SetActiveSelf(this.GO[1], false);
						this.GO[5].GetComponent<UISlider>().value = 1;
						string printerStatus = InitApp.Goods_version;
						if (printerStatus == "0")
						{
							AndroidBack.BackScene();
						}
						else if (printerStatus == "1")
						{
							NGUITools.SetActiveSelf(this.GO[5], true);
							NGUITools.SetActiveSelf(this.GO[2], true);
						}
					}
				}
				else if (strLout == "APPPrint:1")
				{
					// Everything after the 11th character is the progress value; e.g.
					// "APPPrint:1x0.42" sets slider GO[5] to 0.42, and an empty remainder leaves
					// the slider alone.
					string tempStr = InitApp.Print_Msg.Substring(11);
					if (!this.GO[0].active && !busy)
					{
						NGUITools.SetActiveSelf(this.GO[0], true);
						NGUITools.SetActiveSelf(this.GO[1], true);
					}
					if (!this.GO[5].active && !tempStr.Equals(string.Empty) && !busy)
					{
						NGUITools.SetActiveSelf(this.GO[1], false);
						this.GO[5].GetComponent<UISlider>().value = UnityScript.Lang.UnityBuiltins.parseFloat(tempStr);
						NGUITools.SetActiveSelf(this.GO[5], true);
					}
					else if (this.GO[5].active && !tempStr.Equals(string.Empty) && !busy)
					{
						this.GO[5].GetComponent<UISlider>().value = UnityScript.Lang.UnityBuiltins.parseFloat(tempStr);
					}
				}
				else if (strLout == "APPPrint:2")
				{
					// Codes 2–7 and 9 each put a localized message in GO[4] and start clo.
					this.GO[4].GetComponent<UILabel>().text = Localization.Get("An_unknown_error");
					this.StartCoroutine(clo());
				}
				else if (strLout == "APPPrint:3")
				{
					this.GO[4].GetComponent<UILabel>().text = Localization.Get("Print_file_does_not_exist");
					this.StartCoroutine(clo());
				}
				else if (strLout == "APPPrint:4")
				{
					this.GO[4].GetComponent<UILabel>().text = Localization.Get("Slice_failure");
					this.StartCoroutine(clo());
				}
				else if (strLout == "APPPrint:5")
				{
					this.GO[4].GetComponent<UILabel>().text = Localization.Get("Not_connected_printer");
					this.StartCoroutine(clo());
					// Code 5 also navigates at once, while clo still runs and calls BackScene
					// three seconds later.
					if (InitApp.Printer_Number == 0)
					{
						InitApp.Form_ad = "print";
						AndroidBack.nextScene(InitApp.static_GameOb[19]);
					}
					else
					{
						AndroidBack.nextScene(InitApp.static_GameOb[16]);
					}
				}
				else if (strLout == "APPPrint:6")
				{
					this.GO[4].GetComponent<UILabel>().text = Localization.Get("SD_card_space_is_full");
					this.StartCoroutine(clo());
				}
				else if (strLout == "APPPrint:7")
				{
					this.GO[4].GetComponent<UILabel>().text = Localization.Get("No_card_or_damage");
					this.StartCoroutine(clo());
				}
				else if (strLout == "APPPrint:8")
				{
					print("*****************yyy**********************");
					// Code 8 is acted on only before progress is shown or in the busy frame.
					if (!this.GO[5].active || busy)
					{
						NGUITools.SetActiveSelf(this.GO[0], false);
						NGUITools.SetActiveSelf(this.GO[1], false);
						NGUITools.SetActiveSelf(this.GO[2], false);
						NGUITools.SetActiveSelf(this.GO[3], false);
						NGUITools.SetActiveSelf(this.GO[4], false);
						NGUITools.SetActiveSelf(this.GO[5], false);
						NGUITools.SetActiveSelf(this.GO[6], false);
						NGUITools.SetActiveSelf(this.GO[8], false);
						print("-----------------------aaa-------------------------");
						this.GO[4].GetComponent<UILabel>().text = Localization.Get("The_printer_is_busy");
						this.StartCoroutine(clo());
					}
				}
				else if (strLout == "APPPrint:9")
				{
					this.GO[4].GetComponent<UILabel>().text = Localization.Get("Parameter_parsing_errors");
					this.StartCoroutine(clo());
				}
				// Cleared after any code, unknown ones included, so the next reply is seen.
				InitApp.Print_Msg = string.Empty;
			}
			if (!InitApp.fileSizesta.Equals(string.Empty))
			{
				// fileSizesta becomes the total size in FileSize once and starts upload slider
				// GO[6] at 0; later values are dropped while GO[6] is shown.
				if (!this.GO[6].active && !busy)
				{
					NGUITools.SetActiveSelf(this.GO[2], false);
					this.GO[6].GetComponent<UISlider>().value = 0;
					NGUITools.SetActiveSelf(this.GO[6], true);
					InitApp.FileSize = InitApp.fileSizesta;
				}
				InitApp.fileSizesta = string.Empty;
			}
			if (!InitApp.fileSizeing.Equals(string.Empty) && !InitApp.FileSize.Equals(string.Empty))
			{
				// Upload fraction; e.g. fileSizeing "512" over FileSize "2048" sets GO[6] to 0.25,
				// and GO[5] is held at 1.
				float tempfile = UnityScript.Lang.UnityBuiltins.parseFloat(InitApp.fileSizeing) / UnityScript.Lang.UnityBuiltins.parseFloat(InitApp.FileSize);
				this.GO[5].GetComponent<UISlider>().value = 1f;
				this.GO[6].GetComponent<UISlider>().value = tempfile;
				InitApp.fileSizeing = string.Empty;
			}
			// Requires all three flags; clearing last_print_Stl_Id makes the next OnEnable accept
			// a new model without setting busy.
			if (InitApp.fileSizeed && InitApp.NoprintOrPrint.Equals("1") && InitApp.Slice_Dicboo)
			{
				print("QQQQQQQQQQQQQQ");
				InitApp.fileSizeed = false;
				InitApp.Slice_Dicboo = false;
				LanralorPublic.last_print_Stl_Id = string.Empty;
				AndroidBack.nextScene(this.GO[7]);
			}
			if (InitApp.DownToPrintError)
			{
				InitApp.DownToPrintError = false;
				NGUITools.SetActiveSelf(this.GO[2], false);
				NGUITools.SetActiveSelf(this.GO[8], true);
				NGUITools.SetActiveSelf(this.GO[6], false);
				downErr = true;
			}
		}
		// Runs for every object name, not just the panel.
		busy = false;
	}

	/// <summary>
	/// Leaves GO[8] as it is, unlike the other parts.
	/// </summary>
	public IEnumerator clo()
	{
		NGUITools.SetActiveSelf(this.GO[0], false);
		NGUITools.SetActiveSelf(this.GO[1], false);
		NGUITools.SetActiveSelf(this.GO[2], false);
		NGUITools.SetActiveSelf(this.GO[3], false);
		NGUITools.SetActiveSelf(this.GO[4], true);
		NGUITools.SetActiveSelf(this.GO[5], false);
		NGUITools.SetActiveSelf(this.GO[6], false);
		yield return new WaitForSeconds(3f);
		this.GO[4].GetComponent<UILabel>().text = string.Empty;
		busy = false;
		AndroidBack.BackScene();
	}

	public void OnDisable()
	{
		// Only GO[8] is hidden here; the other parts keep their state until the next OnEnable or
		// clo.
		if (downErr)
		{
			NGUITools.SetActiveSelf(this.GO[8], false);
			downErr = false;
		}
	}

	public void Main()
	{
	}
}
