// Stand-in for the PreciseLocale plug-in (a small working replacement): the device's language
// from .NET's current UI culture (so LANG picks it).
using System.Globalization;

public static class PreciseLocale
{
	/// <summary>The language code, e.g. "de" or "zh".</summary>
	public static string GetLanguage() => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;

	/// <summary>The full ID with underscores and the script where the language has one, e.g. "de_DE", "zh_Hans_CN".</summary>
	public static string GetLanguageID()
	{
		CultureInfo culture = CultureInfo.CurrentUICulture;
		string[] parts = culture.Name.Split('-');
		if (parts.Length == 2)
			for (CultureInfo p = culture.Parent; p.Name != ""; p = p.Parent)
			{
				string[] up = p.Name.Split('-');
				if (up.Length == 2 && up[1].Length == 4) return parts[0] + "_" + up[1] + "_" + parts[1];
			}
		return string.Join("_", parts);
	}
}
