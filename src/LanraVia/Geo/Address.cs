using System.Collections.Generic;

namespace LanraVia.Geo
{
    /// <summary>
    /// The address of a place (reverse geocoding): the service's display text (Default), the position it names, the
    /// address parts and any further "name=value" parts (Extra).
    /// </summary>
    public class Address
    {
        public string Default;
        public double Lat;
        public double Lon;
        public long Id;
        public string Building;
        public string Road;
        public string Residential;
        public string Suburb;
        public string County;
        public string Locality;
        public string City;
        public string Town;
        public string Region;
        public string Postcode;
        public string Country;
        public string CountryCode;
        public string Surface;
        public List<string> Extra = new List<string>();

        public void AddToExtra(string nameisvalue) => Extra.Add(nameisvalue);

        /// <summary>The whole address in one line: the display text, else the parts from building to country.</summary>
        public string Long
        {
            get
            {
                if (!string.IsNullOrEmpty(Default)) return Default;
                string s = "";
                foreach (var part in new[] { Building, Road, Residential, Suburb, Locality, Postcode, City ?? Town, County, Region, Country })
                    HelperX.AddToString(ref s, ", ", part);
                return s;
            }
        }
    }
}
