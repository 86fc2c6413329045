/*
 * The game's text service: every visible text is looked up by key, in a sheet (GameParameters.miscSheet,
 * levelTextSheet, achievementSheet, GetThemeTextSheetName(theme)) or, with no sheet, in the misc sheet.
 * A sheet is a plain tab-separated table, Resources/Text/<sheet>.txt: its first line is "Key" and then one
 * LanguageCode name a column; every other line is a key and its text in each of those languages.
 * An unknown key (and a key in a missing sheet, or with an empty cell) returns the key itself, so the
 * label shows which key has no text.
 * The current language is the one PlayerPrefs "languageCode" names (default: DetectedLanguageCode()); it lives
 * there, not in this class, so a game started again on the same data reads it afresh. SetCurrentLanguage stores
 * it (OptionsMenuLanguage stores its code too); labels set before keep their text until the next start. The languages are the misc sheet's columns, and a
 * language's name is its own text for "Options_Lang_Language".
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

public static class LocalizationSettings
{
	const string defaultSheet = "Misc";
	const string headerKey = "Key";
	const string nameKey = "Options_Lang_Language";

	// sheet -> key -> the line's cells (cell 0 is the key)
	static Dictionary<string, Dictionary<string, string[]>> sheets = new Dictionary<string, Dictionary<string, string[]>>();

	// The language the texts are shown in
	public static LanguageCode currentLanguage
	{
		get
		{
			LanguageCode code;
			return Find(PlayerPrefs.GetString("languageCode"), out code) ? code : DetectedLanguageCode();
		}
	}

	// The text for key in the current language, from sheet (the misc sheet if none)
	public static string GetText(string key, string sheet = null)
	{
		return GetText(key, sheet, currentLanguage);
	}

	static string GetText(string key, string sheet, LanguageCode code)
	{
		Dictionary<string, string[]> rows = Load(sheet ?? defaultSheet);
		string[] header, row;
		if (key == null || !rows.TryGetValue(headerKey, out header) || !rows.TryGetValue(key, out row))
			return key;
		int column = Array.IndexOf(header, code.ToString());
		if (column < 1 || column >= row.Length || row[column] == "")
			return key;
		return row[column];
	}

	// The system's language if the tables have it, else English
	public static LanguageCode DetectedLanguageCode()
	{
		string system = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToUpperInvariant();
		foreach (LanguageCode code in Languages())
		{
			if (code.ToString() == system)
				return code;
		}
		return LanguageCode.EN;
	}

	// The name of every language the tables hold, in column order
	public static string[] GetLanguageNames()
	{
		return Languages().ConvertAll(code => GetText(nameKey, null, code)).ToArray();
	}

	// The code of the language with this name (or code); English if there is none
	public static LanguageCode GetLanguageCode(string name)
	{
		LanguageCode code;
		return Find(name, out code) ? code : LanguageCode.EN;
	}

	// Makes the language with this name (or code) the current one, stored in PlayerPrefs; false (and no change) if there is none
	public static bool SetCurrentLanguage(string name)
	{
		LanguageCode code;
		if (!Find(name, out code))
			return false;
		PlayerPrefs.SetString("languageCode", code.ToString());
		return true;
	}

	static bool Find(string name, out LanguageCode found)
	{
		foreach (LanguageCode code in Languages())
		{
			found = code;
			if (name == code.ToString() || name == GetText(nameKey, null, code))
				return true;
		}
		found = LanguageCode.EN;
		return false;
	}

	// The languages of the misc sheet's columns
	static List<LanguageCode> Languages()
	{
		List<LanguageCode> codes = new List<LanguageCode>();
		string[] header;
		if (Load(defaultSheet).TryGetValue(headerKey, out header))
		{
			for (int i = 1; i < header.Length; i++)
				codes.Add((LanguageCode)Enum.Parse(typeof(LanguageCode), header[i]));
		}
		return codes;
	}

	// The sheet's lines by key, read once from Resources/Text/<sheet>.txt (none if it is missing)
	static Dictionary<string, string[]> Load(string sheet)
	{
		Dictionary<string, string[]> rows;
		if (sheets.TryGetValue(sheet, out rows))
			return rows;
		rows = new Dictionary<string, string[]>();
		TextAsset table = Resources.Load("Text/" + sheet, typeof(TextAsset)) as TextAsset;
		if (table != null)
		{
			foreach (string line in table.text.Split('\n'))
			{
				string[] cells = line.TrimEnd('\r').Split('\t');
				if (cells[0] != "")
					rows[cells[0]] = cells;
			}
		}
		sheets[sheet] = rows;
		return rows;
	}
}
