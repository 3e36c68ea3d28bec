/*
 * Defines a vehicle built from a Lua script that gives every edge FactorAndSpeed.NoFactor,
 * whatever its attributes. The whitelists and parameters come unchanged from DynamicVehicle.
 */
using Itinero.Profiles;
using System.Collections.Generic;
using Itinero.Attributes;

namespace Itinero.Profiles
{
	public class CarTest1 : DynamicVehicle
	{
		public CarTest1(string lua) : base(lua)
		{
		}

		public override FactorAndSpeed FactorAndSpeed(IAttributeCollection attributes, Whitelist whitelist)
		{
			// Both the attributes and the whitelist are ignored, and the base evaluation is
			// bypassed entirely.
			return Itinero.Profiles.FactorAndSpeed.NoFactor;
		}

		public override bool AddToWhiteList(IAttributeCollection attributes, Whitelist whitelist)
		{
			return base.AddToWhiteList(attributes, whitelist);
		}

		public override HashSet<string> MetaWhiteList
		{
			get
			{
				return base.MetaWhiteList;
			}
		}

		public override IReadonlyAttributeCollection Parameters
		{
			get
			{
				return base.Parameters;
			}
		}

		public override HashSet<string> ProfileWhiteList
		{
			get
			{
				return base.ProfileWhiteList;
			}
		}
	}
}
