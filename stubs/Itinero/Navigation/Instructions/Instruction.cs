// Replacement for the Itinero routing library (not served by any registry): one turn-by-turn direction.
namespace Itinero.Navigation.Instructions
{
    public class Instruction
    {
        /// <summary>"start", "turn", "roundabout" or "stop".</summary>
        public string Type { get; set; }

        /// <summary>Index into the route's shape where the direction applies.</summary>
        public int Shape { get; set; }

        public string Text { get; set; }

        public override string ToString()
        {
            return Type + "@" + Shape + ": " + Text;
        }
    }
}
