// Replacement for the NGUI plug-in's Localization and UILocalize (plain .NET, only the members the
// project calls). The table is the text asset Resources/Localization (CSV): first line
// "KEY,English,简体中文,繁體中文", then "key,value,value,value"; fields may be quoted ("" is a quote,
// newlines may sit inside quotes) and a written \n stands for a newline.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	static string[] mLanguages;
	static Dictionary<string, string[]> mDictionary;
	static string mLanguage;
	internal static readonly List<UILocalize> active = new List<UILocalize>();

	/// <summary>Starts as the table's first language; setting it relabels every enabled UILocalize.</summary>
	public static string language
	{
		get { Load(); return mLanguage; }
		set
		{
			Load();
			mLanguage = value;
			foreach (UILocalize loc in active.ToArray()) loc.OnLocalize();
		}
	}

	/// <summary>The key's text in the current language; the key itself when missing or empty.</summary>
	public static string Get(string key)
	{
		Load();
		string[] vals;
		if (key == null || !mDictionary.TryGetValue(key, out vals)) return key;
		int i = System.Array.IndexOf(mLanguages, mLanguage);
		return i >= 0 && i < vals.Length && vals[i].Length > 0 ? vals[i] : key;
	}

	static void Load()
	{
		if (mDictionary != null) return;
		TextAsset asset = Resources.Load("Localization") as TextAsset;
		LoadCSV(asset != null ? asset.text : "");
	}

	/// <summary>Replaces the table with the given CSV text.</summary>
	public static void LoadCSV(string csv)
	{
		mDictionary = new Dictionary<string, string[]>();
		mLanguages = new string[0];
		List<List<string>> rows = ParseCSV(csv);
		if (rows.Count > 0)
		{
			mLanguages = rows[0].GetRange(1, rows[0].Count - 1).ToArray();
			for (int r = 1; r < rows.Count; r++)
				if (rows[r].Count > 1 && rows[r][0].Length > 0)
					mDictionary[rows[r][0]] = rows[r].GetRange(1, rows[r].Count - 1).ConvertAll(v => v.Replace("\\n", "\n")).ToArray();
		}
		if (mLanguage == null && mLanguages.Length > 0) mLanguage = mLanguages[0];
	}

	static List<List<string>> ParseCSV(string s)
	{
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < s.Length; i++)
		{
			char c = s[i];
			if (quoted)
			{
				if (c != '"') field.Append(c);
				else if (i + 1 < s.Length && s[i + 1] == '"') { field.Append('"'); i++; }
				else quoted = false;
			}
			else if (c == '"') quoted = true;
			else if (c == ',') { row.Add(field.ToString()); field.Clear(); }
			else if (c == '\n' || c == '\r')
			{
				if (c == '\r' && i + 1 < s.Length && s[i + 1] == '\n') i++;
				row.Add(field.ToString()); field.Clear();
				if (row.Count > 1 || row[0].Length > 0) rows.Add(row);
				row = new List<string>();
			}
			else if (c != '\uFEFF') field.Append(c);
		}
		row.Add(field.ToString());
		if (row.Count > 1 || row[0].Length > 0) rows.Add(row);
		return rows;
	}
}

public class UILocalize : MonoBehaviour
{
	/// <summary>Localization key; when empty at Start the label's text is taken as the key.</summary>
	public string key;
	bool mStarted;

	public void Awake() { mStarted = false; }
	public void OnEnable() { Localization.active.Add(this); if (mStarted) OnLocalize(); }
	public void OnDisable() { Localization.active.Remove(this); }

	public void Start()
	{
		mStarted = true;
		UILabel lbl = GetComponent<UILabel>();
		if (string.IsNullOrEmpty(key) && lbl != null) key = lbl.text;
		OnLocalize();
	}

	/// <summary>Sets the label on this GameObject to the key's text in the current language.</summary>
	public void OnLocalize()
	{
		UILabel lbl = GetComponent<UILabel>();
		if (lbl != null && !string.IsNullOrEmpty(key)) lbl.text = Localization.Get(key);
	}
}
