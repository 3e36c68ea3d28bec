// Replacement for the Itinero routing library (not served by any registry): a vehicle written in Lua, run with
// MoonSharp. The script sets these globals:
//   name = "car"                                   -- the vehicle's name; profiles are "car" and "car.shortest"
//   profile_whitelist = { "highway", "oneway" }    -- tag keys factor_and_speed reads (kept on the graph)
//   meta_whitelist = { "name" }                    -- tag keys kept for the directions only
//   parameters = { key = "value" }                 -- optional, free values of the vehicle
//   function factor_and_speed(tags)                -- tags: key -> value of the whitelisted tags of one way
//     return speed, direction                      -- km/h (nil or 0: the vehicle can't use the way),
//   end                                            -- direction 0 both ways (nil too), 1 along the way only, 2 against it
using System.Collections.Generic;
using System.Linq;
using Itinero.Attributes;
using MoonSharp.Interpreter;

namespace Itinero.Profiles
{
    public class DynamicVehicle : Vehicle
    {
        private readonly string _lua;
        private readonly Script _script;
        private readonly DynValue _factorAndSpeed;
        private readonly string _name;
        private readonly HashSet<string> _profileWhiteList;
        private readonly HashSet<string> _metaWhiteList;
        private readonly AttributeCollection _parameters = new AttributeCollection();
        private readonly Dictionary<string, FactorAndSpeed> _cache = new Dictionary<string, FactorAndSpeed>();

        public DynamicVehicle(string lua)
        {
            _lua = lua;
            _script = new Script(CoreModules.Basic | CoreModules.GlobalConsts | CoreModules.TableIterators | CoreModules.String | CoreModules.Table | CoreModules.Math);
            _script.DoString(lua);
            _name = _script.Globals.Get("name").CastToString();
            if (string.IsNullOrEmpty(_name)) { throw new System.ArgumentException("The vehicle script sets no name."); }
            _factorAndSpeed = _script.Globals.Get("factor_and_speed");
            if (_factorAndSpeed.Type != DataType.Function) { throw new System.ArgumentException("The vehicle script " + _name + " has no function factor_and_speed."); }
            _profileWhiteList = ReadList("profile_whitelist");
            _metaWhiteList = ReadList("meta_whitelist");
            DynValue parameters = _script.Globals.Get("parameters");
            if (parameters.Type == DataType.Table)
            {
                foreach (TablePair p in parameters.Table.Pairs)
                {
                    _parameters.AddOrReplace(p.Key.CastToString(), p.Value.CastToString());
                }
            }
        }

        private HashSet<string> ReadList(string global)
        {
            DynValue list = _script.Globals.Get(global);
            if (list.Type != DataType.Table) { return new HashSet<string>(); }
            return new HashSet<string>(list.Table.Values.Select(v => v.CastToString()));
        }

        public override string Name { get { return _name; } }

        public override HashSet<string> ProfileWhiteList { get { return _profileWhiteList; } }

        public override HashSet<string> MetaWhiteList { get { return _metaWhiteList; } }

        public virtual IReadonlyAttributeCollection Parameters { get { return _parameters; } }

        internal override string Lua { get { return _lua; } }

        /// <summary>Runs factor_and_speed on the tags the profile reads; equal tag sets are answered from a cache.</summary>
        public override FactorAndSpeed FactorAndSpeed(IAttributeCollection attributes, Whitelist whitelist)
        {
            List<Attribute> tags = attributes.Where(a => _profileWhiteList.Contains(a.Key)).ToList();
            foreach (Attribute a in tags)
            {
                whitelist.Add(a.Key);
            }
            string key = string.Join(";", tags.OrderBy(a => a.Key, System.StringComparer.Ordinal));
            lock (_cache)
            {
                FactorAndSpeed result;
                if (_cache.TryGetValue(key, out result)) { return result; }

                Table table = new Table(_script);
                foreach (Attribute a in tags)
                {
                    table.Set(a.Key, DynValue.NewString(a.Value));
                }
                DynValue answer = _script.Call(_factorAndSpeed, DynValue.NewTable(table));
                DynValue speed = answer.Type == DataType.Tuple ? (answer.Tuple.Length > 0 ? answer.Tuple[0] : DynValue.Nil) : answer;
                DynValue direction = answer.Type == DataType.Tuple && answer.Tuple.Length > 1 ? answer.Tuple[1] : DynValue.Nil;
                double kmh = speed.CastToNumber() ?? 0;
                if (kmh > 0)
                {
                    float secondsPerMeter = (float)(3.6 / kmh);
                    result = new FactorAndSpeed() { Value = secondsPerMeter, SpeedFactor = secondsPerMeter, Direction = (short)(direction.CastToNumber() ?? 0) };
                }
                else
                {
                    result = Profiles.FactorAndSpeed.NoFactor;
                }
                _cache[key] = result;
                return result;
            }
        }
    }
}
