// Replacement for the Itinero routing library (not served by any registry): turn-by-turn directions for a route.
// English keys handed to the language reference:
//   "Start {0}." with "north", "northeast", "east", "southeast", "south", "southwest", "west", "northwest"
//   "Turn {0}." / "Turn {0} on {1}." with "left", "sharpleft", "slightlyleft", "right", "sharpright", "slightlyright"
//   "Go {0}." / "Go {0} on {1}." with "straighton"
//   "Take the first|second|third|forth exit at the next roundabout.", "Take the {0}th exit at the next roundabout."
//   "Arrived at destination."
using System;
using System.Collections.Generic;
using System.Linq;
using Itinero.Attributes;
using Itinero.LocalGeo;
using Itinero.Navigation.Instructions;
using Itinero.Navigation.Language;
using Itinero.Profiles;

namespace Itinero
{
    public static class RouteExtensions
    {
        private static readonly string[] Compass = { "north", "northeast", "east", "southeast", "south", "southwest", "west", "northwest" };
        private static readonly string[] Exits = { "first", "second", "third", "forth" };

        /// <summary>
        /// A "start" at the first point, a "turn" where the street name changes or where the route bends at a junction,
        /// one "roundabout" at the entry of each roundabout (junction=roundabout) telling the exit to take, and a
        /// "stop" at the last point.
        /// </summary>
        public static List<Instruction> GenerateInstructions(this Route route, RouterDb db, ILanguageReference language)
        {
            List<Instruction> instructions = new List<Instruction>();
            int n = route.Shape.Length;
            if (n == 0) { return instructions; }
            FactorAndSpeed[] factors = db.Factors(route.Profile);

            string start = n > 1 ? Compass[(int)Math.Round(Bearing(route, 0) / 45.0) % 8] : Compass[0];
            instructions.Add(new Instruction() { Type = "start", Shape = 0, Text = string.Format(language["Start {0}."], language[start]) });

            int roundabout = -1, exits = 0;
            for (int i = 1; i < n - 1; i++)
            {
                int vertex = route.ShapeVertices[i];
                if (vertex < 0) { continue; }
                IAttributeCollection before = route.ShapeMeta[i].Attributes, after = route.ShapeMeta[i + 1].Attributes;
                if (IsRoundabout(after) && !IsRoundabout(before))
                {
                    roundabout = i;
                    exits = 0;
                }
                else if (IsRoundabout(before))
                {
                    if (roundabout < 0) { continue; }
                    bool exit = db.EdgesAt(vertex).Any(e => !IsRoundabout(db.TagSets[db.EdgeTags[e]]) && factors[db.EdgeTags[e]].CanGo(db.EdgeFrom[e] == vertex));
                    if (exit) { exits++; }
                    if (!IsRoundabout(after))
                    {
                        string text = exits <= Exits.Length ? language["Take the " + Exits[Math.Max(exits, 1) - 1] + " exit at the next roundabout."]
                                                            : string.Format(language["Take the {0}th exit at the next roundabout."], exits);
                        instructions.Add(new Instruction() { Type = "roundabout", Shape = roundabout, Text = text });
                        roundabout = -1;
                    }
                }
                else
                {
                    string name = Name(after);
                    double angle = (Bearing(route, i) - Bearing(route, i - 1) + 540.0) % 360.0 - 180.0;
                    string turn = Turn(angle);
                    bool junction = db.EdgesAt(vertex).Select(e => db.EdgeFrom[e] == vertex ? db.EdgeTo[e] : db.EdgeFrom[e]).Distinct().Count() > 2;
                    if (name != Name(before) || (junction && turn != "straighton"))
                    {
                        string key = (turn == "straighton" ? "Go {0}" : "Turn {0}") + (name.Length > 0 ? " on {1}." : ".");
                        instructions.Add(new Instruction() { Type = "turn", Shape = i, Text = string.Format(language[key], language[turn], name) });
                    }
                }
            }

            instructions.Add(new Instruction() { Type = "stop", Shape = n - 1, Text = language["Arrived at destination."] });
            return instructions;
        }

        /// <summary>Bearing of the piece from shape point i to i + 1.</summary>
        private static double Bearing(Route route, int i)
        {
            Coordinate a = route.Shape[i], b = route.Shape[i + 1];
            return Coordinate.Bearing(a.Latitude, a.Longitude, b.Latitude, b.Longitude);
        }

        /// <summary>Key of a change of direction in degrees, right positive.</summary>
        private static string Turn(double angle)
        {
            double a = Math.Abs(angle);
            string side = angle < 0 ? "left" : "right";
            if (a < 25) { return "straighton"; }
            if (a < 60) { return "slightly" + side; }
            if (a < 135) { return side; }
            return "sharp" + side;
        }

        private static bool IsRoundabout(IReadonlyAttributeCollection tags)
        {
            string junction;
            return tags != null && tags.TryGetValue("junction", out junction) && junction == "roundabout";
        }

        private static string Name(IReadonlyAttributeCollection tags)
        {
            string name;
            return tags != null && tags.TryGetValue("name", out name) ? name : "";
        }
    }
}
