/*
 * Plain stand-in for the RTVoice speech engine asset (Crosstales.RTVoice): the host declares the
 * voices, and Speak reports what it would say as one line on standard output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Crosstales.RTVoice.Model;
using UnityEngine;

namespace Crosstales.RTVoice.Model
{
	public class Voice
	{
		public string Name;
		public string Culture;

		public Voice(string name, string culture)
		{
			Name = name;
			Culture = culture;
		}
	}
}

namespace Crosstales.RTVoice.Model.Enum
{
	public enum Gender { UNKNOWN, MALE, FEMALE }
}

namespace Crosstales.RTVoice
{
	public static class Speaker
	{
		public static List<Voice> Voices = new List<Voice>();

		public static List<Voice> VoicesForCulture(string culture) =>
			Voices.Where(v => v.Culture.StartsWith(culture, StringComparison.OrdinalIgnoreCase)).ToList();

		public static Voice VoiceForCulture(string culture, int index = 0)
		{
			List<Voice> voices = VoicesForCulture(culture);
			return index < voices.Count ? voices[index] : null;
		}

		public static string Speak(string text, AudioSource source = null, Voice voice = null, bool speakImmediately = true, float rate = 1f)
		{
			Console.WriteLine($"speak ({voice?.Name}): {text}");
			return Guid.NewGuid().ToString();
		}
	}
}
