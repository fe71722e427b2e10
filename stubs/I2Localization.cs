/*
 * Working replacement for the I2 Localization engine asset (I2.Loc): terms read from the CSV file
 * Resources/I2Languages.csv that ships with the game (term, then one column per language).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		static List<string> languages;
		static Dictionary<string, string[]> terms;
		static string current;

		static void Load()
		{
			if (terms != null) return;
			string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "I2Languages.csv"));
			languages = lines[0].Split(',').Skip(1).ToList();
			terms = lines.Skip(1).Where(l => l.Length > 0).Select(l => l.Split(',')).ToDictionary(f => f[0], f => f.Skip(1).ToArray());
			string system = Application.systemLanguage.ToString();
			current = languages.Contains(system) ? system : languages[0];
		}

		public static List<string> GetAllLanguages()
		{
			Load();
			return languages.ToList();
		}

		/// <summary>The current language by name; a language that the terms file lacks is ignored.</summary>
		public static string CurrentLanguage
		{
			get { Load(); return current; }
			set { Load(); if (languages.Contains(value)) current = value; }
		}

		public static string CurrentLanguageCode =>
			CultureInfo.GetCultures(CultureTypes.NeutralCultures).FirstOrDefault(c => c.EnglishName == CurrentLanguage)?.TwoLetterISOLanguageName;

		public static string GetTermTranslation(string term) => TryGetTranslation(term, out string translation) ? translation : null;

		public static bool TryGetTranslation(string term, out string translation)
		{
			Load();
			int column = languages.IndexOf(current);
			translation = term != null && terms.TryGetValue(term, out string[] row) && column < row.Length && row[column].Length > 0 ? row[column] : null;
			return translation != null;
		}
	}
}
