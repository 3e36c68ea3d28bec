// Replacement for the Itinero routing library (not served by any registry): a kind of vehicle, which tells for a
// way's tags whether and how fast it goes there, and gives a fastest and a shortest routing profile.
using System.Collections.Generic;
using Itinero.Attributes;

namespace Itinero.Profiles
{
    public abstract class Vehicle
    {
        private Profile _fastest, _shortest;

        public abstract string Name { get; }

        /// <summary>Tag keys the vehicle decides on.</summary>
        public abstract HashSet<string> ProfileWhiteList { get; }

        /// <summary>Tag keys kept only for the directions (street names).</summary>
        public abstract HashSet<string> MetaWhiteList { get; }

        public abstract FactorAndSpeed FactorAndSpeed(IAttributeCollection attributes, Whitelist whitelist);

        /// <summary>Adds the keys the vehicle read to the whitelist; true when the vehicle can use the way.</summary>
        public virtual bool AddToWhiteList(IAttributeCollection attributes, Whitelist whitelist)
        {
            return FactorAndSpeed(attributes, whitelist).Value > 0;
        }

        public Profile Fastest()
        {
            return _fastest ?? (_fastest = new Profile(this, false));
        }

        public Profile Shortest()
        {
            return _shortest ?? (_shortest = new Profile(this, true));
        }

        /// <summary>The text the vehicle is stored as in a RouterDb file.</summary>
        internal abstract string Lua { get; }
    }
}
