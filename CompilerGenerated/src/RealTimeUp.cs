/*
 * Serves three panel objects and picks its role from the GameObject's name. On the printing panel,
 * Update refreshes the progress, temperature, speed, layer and fan labels from InitApp every
 * frame. Upd counts elapsed seconds from InitApp.Printing_Time and shows them through setTime. On
 * the floor height label, OnEnable copies Offset into ls_Offset, and Update shows ls_Offset in
 * millimetres.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;

public class RealTimeUp : MonoBehaviour {

    public GameObject[] GO;

    private string gettime;
	private int zz;

	// Use this for initialization
	void Start () {

    }

    void OnEnable()
    {
        if (this.name == "Floor_height_Value_Label")
        {
            InitApp.ls_Offset = InitApp.Offset;
        }else if (this.name == "sjs_Printing_Panel")
        {
            gettime = InitApp.Printing_Time;

            StartCoroutine(Upd());
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (this.name == "sjs_Printing_Panel")
        {
            string ss = string.Empty;
            // With no total size, ss stays empty, and the progress label and slider keep their old
            // values.
            if (!InitApp.Slice_Dic["printTotalSize"].Equals(string.Empty))
            {
                ss = System.Convert.ToString(InitApp.Slice_Dic["printTotalSize"]); 
            }
            //已打印
            if (!InitApp.Printed_Data.Equals(string.Empty) && !ss.Equals(string.Empty))
            {
				// Converts bytes to KB rounded to two decimals: 2000 gives 1.953125, times 100 is
				// 195.3125, which rounds to 195 and shows as 1.95.
				float ggg = Mathf.RoundToInt(UnityBuiltins.parseFloat(InitApp.Printed_Data) / 1024 * 100) / 100f;
				float ggd = Mathf.RoundToInt(UnityBuiltins.parseFloat(ss) / 1024 * 100) / 100f;
				GO[0].GetComponent<UILabel>().text = ggg + "K/" + ggd + "K";
				// The fraction uses the rounded KB values, so 1.95 of 3.9 K sets the slider to
				// 0.5.
				GO[9].GetComponent<UISlider>().value = (UnityBuiltins.parseFloat(ggg) / UnityBuiltins.parseFloat(ggd) );
            }
            GO[1].GetComponent<UILabel>().text = InitApp.Current_Tem + "°C";
            GO[2].GetComponent<UILabel>().text = InitApp.Target_Tem + "°C";
            GO[3].GetComponent<UILabel>().text = InitApp.Speed_pro + "%";
            GO[4].GetComponent<UILabel>().text = InitApp.Slice_Dic["printSpeed"] + "mm/s";
            GO[5].GetComponent<UILabel>().text = InitApp.Current_Layer;
            GO[6].GetComponent<UILabel>().text = System.Convert.ToString(InitApp.Slice_Dic["zMax"]);
            GO[7].GetComponent<UILabel>().text = InitApp.Fan_floor_speed + "%";
            GO[8].GetComponent<UILabel>().text = InitApp.Fan_print_speed + "%";
        }
        else if (this.name == "sjs_Floor_height_Panel")
        {
            return;
        }
        else if (this.name == "Floor_height_Value_Label"){

			// Formatting and then parsing drops trailing zeros: 1.5 becomes "1.50", then 1.5, and
			// shows as 1.5mm.
			string t2ss = (InitApp.ls_Offset).ToString("f2");
			float ss = UnityBuiltins.parseFloat(t2ss);

			this.gameObject.GetComponent<UILabel>().text = ss + "mm";
        }
    }

	public IEnumerator Upd()
	{
		// The count starts once from the value read at enable, then only grows locally by one each
		// second.
		zz = UnityBuiltins.parseInt(gettime);
		while(true)
        {

			setTime(zz);

            yield return new WaitForSeconds(1f);

			zz++;
		}
	}

    public void setTime(int s)
    {
        // 3725 seconds gives hh 1, mm (3725 - 3600) / 60 = 2 and ss 3725 % 3600 % 60 = 5, shown as
        // 01:02:05. At 100 hours or more, the hours show three digits.
        int hh = s / 3600;
        int mm = (s - hh * 3600) / 60;
        int ss = s % 3600 % 60;
        string sh = null;//时
        string sm = null;//分
        string ss2 = null;

            if (hh < 10)
            {
                sh = "0" + hh;
            }
            else
            {
                sh = hh + "";
            }

            if (mm < 10)
            {
                sm = "0" + mm;
            }
            else
            {
                sm = mm + "";

            }
            if (ss < 10)
            {
                ss2 = "0" + ss;
            }
            else
            {
                ss2 = ss + "";

            }
			GO[12].GetComponent<UILabel>().text = sh + ":" + sm + ":" + ss2;

    }

}
