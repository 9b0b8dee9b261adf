/*
 * Holds the print-parameter dictionaries shared by the print screens as statics. Awake parses a
 * built-in factory string into Reduction_Basi_Dic. It then loads Default_Basi_Dic from the
 * PlayerPrefs key "Default_Basi" or, when that is empty, from a copy of the factory set. Finally
 * it points WebPrintDataAndBasi at the same dictionary instance. PrintSendData.GetSendStr reads
 * WebPrintDataAndBasi, so this Awake must run before a request is built. The Default_* strings
 * list pipe-separated choices per parameter.
 */
using MiniJSON;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PublicMethods : MonoBehaviour
{
	[NonSerialized]
	public static Dictionary<string, object> Reduction_Basi_Dic = new Dictionary<string, object>();

	[NonSerialized]
	public static Dictionary<string, object> Default_Basi_Dic = new Dictionary<string, object>();

	[NonSerialized]
	public static Dictionary<string, object> WebPrintDataAndBasi = new Dictionary<string, object>();

	/// <summary>
	/// Every value is quoted, so the dictionary holds strings; the floats concatenate with default
	/// formatting, so 3.0f becomes "3". The support and adhesion entries are labels that GetSendStr
	/// maps to codes.
	/// </summary>
	private string Reduction_Basi_str = "{" + "\"layer_height\":\"" + 0.1f + "\"," + "\"fill_density\":\"" + 10 + "\"," + "\"travel_speed\":\"" + 100 + "\"," + "\"bottom_layer_speed\":\"" + 30 + "\"," + "\"support_angle\":\"" + 60 + "\"," + "\"suppor_surface\":\"" + 5 + "\"," + "\"support_fill_rate\":\"" + 5 + "\"," + "\"support_xy_distance\":\"" + 2 + "\"," + "\"support_z_distance\":\"" + 0.2f + "\"," + "\"solid_layer_count\":\"" + 6 + "\"," + "\"wall_count\":\"" + 2 + "\"," + "\"retraction_enable\":\"" + 1 + "\"," + "\"retraction_speed\":\"" + 50 + "\"," + "\"retraction_amount\":\"" + 3.0f + "\"," + "\"print_speed\":\"" + 30 + "\"," + "\"support\":\"Touching Buildplate\"," + "\"platform_adhesion\":\"Raft\"" + "}";

	/// <summary>
	/// Pipe-separated choices; the support and platform_adhesion labels match exactly those
	/// GetSendStr turns into codes.
	/// </summary>
	[NonSerialized]
	public static string Default_layer_height = "0.1|0.15|0.2|0.3";

	[NonSerialized]
	public static string Default_fill_density = "0|10|20|30";

	[NonSerialized]
	public static string Default_print_speed = "30|40|50|60|80";

	[NonSerialized]
	public static string Default_support = "None|Touching Buildplate|Everywhere";

	[NonSerialized]
	public static string Default_platform_adhesion = "None|Brim|Raft";

	[NonSerialized]
	public static string Default_solid_layer_count = "4|5|6";

	[NonSerialized]
	public static string Default_wall_count = "1|2|3";

	[NonSerialized]
	public static string Default_retraction_speed = "50|80|100|120";

	[NonSerialized]
	public static string Default_retraction_amount = "3.0|4.5|5.0|5.5";

	[NonSerialized]
	public static string Default_support_angle = "30|45|60";

	[NonSerialized]
	public static string Default_suppor_surface = "4|5|6";

	[NonSerialized]
	public static string Default_support_fill_rate = "5|10|15|20";

	[NonSerialized]
	public static string Default_support_xy_distance = "0.7|1.5|2";

	[NonSerialized]
	public static string Default_support_z_distance = "0.1|0.15|0.2";

	[NonSerialized]
	public static string Default_travel_speed = "80|100|120";

	[NonSerialized]
	public static string Default_bottom_layer_speed = "15|20|30";

	public PublicMethods()
	{
	}

	public void Awake()
	{
		PublicMethods.Reduction_Basi_Dic = (Json.Deserialize(Reduction_Basi_str) as Dictionary<string, object>);
		if (PlayerPrefs.GetString("Default_Basi").Equals(string.Empty))
		{
			// A copy, so that editing Default_Basi_Dic leaves the factory set to restore from.
			PublicMethods.Default_Basi_Dic = new Dictionary<string, object>(PublicMethods.Reduction_Basi_Dic);
		}
		else
		{
			// The stored JSON replaces the factory set whole; keys missing from it are not filled
			// in from Reduction_Basi_Dic.
			PublicMethods.Default_Basi_Dic = (Json.Deserialize(PlayerPrefs.GetString("Default_Basi")) as Dictionary<string, object>);
		}
		// The print settings of a model that no web parameters merge into (my models, generated ones).
		PublicMethods.WebPrintDataAndBasi = PublicMethods.Default_Basi_Dic;
	}

	public void Start()
	{
	}

	public void Update()
	{
	}

	public void Main()
	{
	}
}
