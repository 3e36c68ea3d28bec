/*
 * Translates the English instruction templates and direction words used for route directions into
 * German. The indexer lowercases the requested key and matches it against a fixed set of keys.
 */
using System;

namespace Itinero.Navigation.Language
{
	public class GermanLanguageReference : ILanguageReference
	{
		public string this[string value]
		{
			get
			{
				// Lowercasing makes the lookup case-insensitive, so "North" and "NORTH" both
				// match. A null value throws here before any match is tried.
				switch (value.ToLower())
				{
					case "north":
						return "nördlich";
					case "south":
						return "südlich";
					case "east":
						return "östlich";
					case "west":
						return "westlich";
					case "southwest":
						return "südwestlich";
					case "southeast":
						return "südöstlich";
					case "northwest":
						return "nordwestlich";
					case "northeast":
						return "nordöstlich";
					case "start {0}.":
						// The "{0}er" suffix expects an inflected direction word, so "nördlich"
						// formats to "Starten Sie in nördlicher Richtung."
						return "Starten Sie in {0}er Richtung.";
					case "turn {0}.":
						return "{0} abbiegen.";
					case "turn {0} on {1}.":
						return "{0} abbiegen auf {1}.";
					case "left":
						return "Links";
					case "sharpleft":
						return "Scharf Links";
					case "slightlyleft":
						return "Halb Links";
					case "right":
						return "Rechts";
					case "sharpright":
						return "Scharf Rechts";
					case "slightlyright":
						return "Halb Rechts";
					case "go {0} on {1}.":
						return "{0} auf {1}.";
					case "go {0}.":
						return "{0}.";
					case "straighton":
						return "Geradeaus";
					case "take the first exit at the next roundabout.":
						return "Nehmen Sie die erste Ausfahrt aus dem Kreisverkehr.";
					case "take the second exit at the next roundabout.":
						return "Nehmen Sie die zweite Ausfahrt aus dem Kreisverkehr.";
					case "take the third exit at the next roundabout.":
						return "Nehmen Sie die dritte Ausfahrt aus dem Kreisverkehr.";
					case "take the forth exit at the next roundabout.":
						return "Nehmen Sie die vierte Ausfahrt aus dem Kreisverkehr.";
					// This is the general ordinal template. German writes ordinals as a number
					// with a period, so an argument of 5 gives "die 5. Ausfahrt".
					case "take the {0}th exit at the next roundabout.":
						return "Nehmen Sie die {0}. Ausfahrt aus dem Kreisverkehr.";
					case "arrived at destination.":
						return "Sie haben das Ziel erreicht.";
				}
				// Keys without a translation, such as street names, come back exactly as passed,
				// without the lowercasing.
				return value;
			}
		}
	}
}
