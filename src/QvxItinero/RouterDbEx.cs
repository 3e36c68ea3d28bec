/*
 * Wraps an Itinero RouterDb loaded from a file and derives two parallel lookups from its supported
 * profiles: engine profiles keyed by option flags, and the matching navigation profiles. The
 * constructor loads the database, either wholly into memory or backed by an open stream, then
 * builds both lookups; Dispose releases that stream when there is one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using LanraVia;
using LanraVia.Navi;
using Itinero;
using Itinero.Profiles;

namespace QvxItinero {
    public class RouterDbEx : IDisposable {
        /// <summary>
        /// Only set in lazy mode; it stays open for the object's lifetime because the database
        /// reads from it.
        /// </summary>
        Stream _stream;

        public Boolean FullyLoaded { get; private set; }

        public RouterDb RouterDb { get; }

        public Dictionary<OptionFlags, Itinero.Profiles.Profile> ItineroProfiles { get; private set; }

        public List<LanraVia.Navi.Profiles.Profile> QvxProfiles { get; private set; }

        public RouterDbEx(string file, Boolean loadfull) {
            FullyLoaded = loadfull;

            if (loadfull) {
                // In a full load the whole database is read into memory, so the file can be closed
                // right away.
                using (var f = File.OpenRead(file)) {
                    RouterDb = RouterDb.Deserialize(f);
                }
            }
            else {
                _stream = File.OpenRead(file);
                // With NoCache the database keeps reading from this open stream instead of holding
                // the data in memory.
                RouterDb = RouterDb.Deserialize(_stream, RouterDbProfile.NoCache);
            }

            ReadVehiclesAndProfiles();
        }

        public void Dispose() {
            _stream?.Dispose();
        }

        void ReadVehiclesAndProfiles() {
            var cp = RouterDb.GetContractedProfiles().ToList();
            var sp = RouterDb.GetSupportedProfiles().ToList();
            var sv = RouterDb.GetSupportedVehicles().ToList();

            QvxProfiles = new List<LanraVia.Navi.Profiles.Profile>();
            ItineroProfiles = new Dictionary<OptionFlags, Itinero.Profiles.Profile>();

            // Names are compared case-insensitively, and any unlisted name leaves nav null and is
            // skipped. QmrContracted records whether the profile also has a contracted graph.
            foreach (var p in sp) {

                LanraVia.Navi.Profiles.Profile nav = null;


                if (p.FullName.EqualCaseInvariant("car") || p.FullName.EqualCaseInvariant("t4a.car"))
                    nav = new LanraVia.Navi.Profiles.Profile(OptionFlags.EngineOnroadQMR | OptionFlags.VehicleCar) {QmrContracted = cp.Contains(p.FullName)};
                else if (p.FullName.EqualCaseInvariant("car.shortest") || p.FullName.EqualCaseInvariant("t4a.car.shortest"))
                    nav = new LanraVia.Navi.Profiles.Profile(OptionFlags.EngineOnroadQMR | OptionFlags.VehicleCar | OptionFlags.VehicleShortest) {QmrContracted = cp.Contains(p.FullName)};
                else if (p.FullName.EqualCaseInvariant("car_overland"))
                    nav = new LanraVia.Navi.Profiles.Profile(OptionFlags.EngineOnroadQMR | OptionFlags.Vehicle4x4) {QmrContracted = cp.Contains(p.FullName)};

                else if (p.FullName.EqualCaseInvariant("t4a.car.4x4"))
                    nav = new LanraVia.Navi.Profiles.Profile(OptionFlags.EngineOnroadQMR | OptionFlags.Vehicle4x4) {QmrContracted = cp.Contains(p.FullName)};
                else if (p.FullName.EqualCaseInvariant("t4a.car.4x4.shortest"))
                    nav = new LanraVia.Navi.Profiles.Profile(OptionFlags.EngineOnroadQMR | OptionFlags.Vehicle4x4 | OptionFlags.VehicleShortest) {QmrContracted = cp.Contains(p.FullName)};

                else if (p.FullName.EqualCaseInvariant("bicycle"))
                    nav = new LanraVia.Navi.Profiles.Profile(OptionFlags.EngineOnroadQMR | OptionFlags.VehicleBicycle) {QmrContracted = cp.Contains(p.FullName)};

                else if (p.FullName.EqualCaseInvariant("pedestrian"))
                    nav = new LanraVia.Navi.Profiles.Profile(OptionFlags.EngineOnroadQMR | OptionFlags.VehicleWalking) {QmrContracted = cp.Contains(p.FullName)};

                // Flags are the key, so names that map to the same flags collapse to the first one
                // seen. If both car and t4a.car are supported, only the earlier keeps its engine
                // profile. Both lists grow in step.
                if (nav != null && !ItineroProfiles.ContainsKey(nav.Flags)) {
                    ItineroProfiles.Add(nav.Flags, p);
                    QvxProfiles.Add(nav);
                }
            }
        }
    }
}
