/*
 * Compiles OSM PBF files into .qmr router database files. The public overload picks vehicles from
 * the flags, then compiles either all inputs into one file or each input into its own file. The
 * private overload runs on a background task. It loads all input streams into one RouterDb,
 * optionally adds a contracted graph per vehicle, and serializes the result. Progress and
 * cancellation go through the progress delegate, and failures come back as result text rather than
 * exceptions.
 */
using Itinero;
using Itinero.IO.Osm;
using Itinero.Profiles;
using LanraVia;
using LanraVia.Geo;
using LanraVia.Localization;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace QvxItinero
{
	public class QmrTools
	{
		public static async Task<string> CompileQmrMulti(List<string> infiles, string outpath, bool car, bool overland, bool walk, bool bicycle, bool contract, bool join, ReportProgressDelegate progress)
		{
			List<Vehicle> vehicles = new List<Vehicle>();
			if (car)
			{
				string lua = HelperX.ReadTextFromResource("QvxItinero.Vehicles.car_qvx.lua", typeof(QmrTools).GetTypeInfo().Assembly);
				// Car and overland vehicles are DynamicVehicles built from Lua scripts embedded in
				// this assembly.
				vehicles.Add(new DynamicVehicle(lua));
			}
			if (overland)
			{
				string lua = HelperX.ReadTextFromResource("QvxItinero.Vehicles.car_overland_qvx.lua", typeof(QmrTools).GetTypeInfo().Assembly);
				vehicles.Add(new DynamicVehicle(lua));
			}
			if (walk)
			{
				string lua = HelperX.ReadTextFromResource("QvxItinero.Vehicles.pedestrian.lua", typeof(QmrTools).GetTypeInfo().Assembly);
				// Pedestrian and bicycle use Itinero's built-in OSM vehicles.
				vehicles.Add(Itinero.Osm.Vehicles.Vehicle.Pedestrian);
			}
			if (bicycle)
			{
				string lua = HelperX.ReadTextFromResource("QvxItinero.Vehicles.bicycle.lua", typeof(QmrTools).GetTypeInfo().Assembly);
				vehicles.Add(Itinero.Osm.Vehicles.Vehicle.Bicycle);
			}
			Vehicle[] vehiclesarray = vehicles.ToArray();

			string result = "";
			if (join)
			{
				// Joining merges all inputs into a single database and file.
				result = await CompileQmrMulti(infiles, outpath, vehiclesarray, contract, progress);
			}
			else
			{
				foreach (string file in infiles)
				{
					string r = await CompileQmrMulti(new List<string>() { file }, outpath, vehiclesarray, contract, progress);
					// Each per-file result becomes one line of the combined report.
					HelperX.AddLine(ref result, r);
				}
			}
			return result;
		}

		private static async Task<string> CompileQmrMulti(List<string> infiles, string outpath, Vehicle[] vehiclesarray, bool contract, ReportProgressDelegate progress)
		{
			string result = "";
			try
			{
				await Task.Run(() =>
				{
					// Two steps are counted per file, plus one per vehicle when contracting. For
					// example, 2 files, 2 vehicles and contraction give (2 + 2) * 2 = 8.
					int countsteps = (2 + (contract ? vehiclesarray.Length : 0)) * infiles.Count;
					int nowstep = 0;
					bool allowInlinedHistory = true;
					bool allowZeroTimestamp = false;
					RouterDb routerDb = new RouterDb(5000);

					List<StreamWithProgress> streamswp = new List<StreamWithProgress>();
					List<OsmSharp.Streams.OsmStreamSource> sources = new List<OsmSharp.Streams.OsmStreamSource>();
					foreach (string file in infiles)
					{
						// Each input is wrapped so that reading reports progress labelled with its
						// step number.
						StreamWithProgress sp = new StreamWithProgress(File.OpenRead(file), progress, $"{++nowstep}/{countsteps} - reading {file}");
						streamswp.Add(sp);
						sources.Add(new OsmSharp.Streams.PBFOsmStreamSource(sp.Stream));
					}

					// add the data from the stream and expand to edge.
					routerDb.LoadOsmData(sources.ToArray(), allowZeroTimestamp, allowInlinedHistory, vehiclesarray);

					//close all input streams
					foreach (StreamWithProgress sp in streamswp)
					{
						// The inputs are only needed during loading, so they are closed before the
						// memory-heavy contraction.
						sp.Dispose();
					}
					GC.Collect();

					//add contract network
					if (contract)
					{
						foreach (Vehicle v in vehiclesarray)
						{
							// A false return from progress cancels the compile: the lambda returns
							// before saving, so no output file is written.
							if (!progress($"{++nowstep}/{countsteps} - add contraction {v.Name}", LanraVia.eReportStatus.Working))
							{
								result = LanraVia.Localization.AppResources.TextCancelled;
								return;
							}
							// The contracted graph is built for each vehicle's fastest profile.
							routerDb.AddContracted(v.Fastest(), allowInlinedHistory);
							GC.Collect();
						}
					}

					//write to disk
					progress($"Saving {outpath}", LanraVia.eReportStatus.Working);
					string outfile = OutFile(outpath, infiles, contract);
					// FileMode.Create overwrites an existing output file.
					using (StreamWithProgress spw = new StreamWithProgress(new FileInfo(outfile).Open(FileMode.Create), progress, $"{++nowstep}/{countsteps} - saving {outfile}"))
					{
						Stream stream = spw.Stream;
						routerDb.Serialize(stream);
					}
					long writefilelen = new FileInfo(outfile).Length;

					progress("", LanraVia.eReportStatus.Ready);
					result = $"Ok, {outfile}, size {LanraVia.Geo.Units.FormatSizeMem(writefilelen)}";
				});
			}
			catch (Exception ex)
			{
				// Errors are reported as an Error status and returned as message text, so callers
				// never see the exception.
				progress("", LanraVia.eReportStatus.Error);
				result = LanraVia.HelperX.CreateExeptionMessage(ex);
			}
			GC.Collect();
			return result;
		}

		private static void TestRb1(RouterDb routerDb, Vehicle[] vehiclesarray)
		{
			List<Profile> profiles = routerDb.GetSupportedProfiles().ToList();
			List<Vehicle> vehicles = routerDb.GetSupportedVehicles().ToList();
			List<string> contracted = routerDb.GetContractedProfiles().ToList();
		}

		private static string OutFile(string root, List<string> files, bool contracted)
		{
			// A path ending in .qmr is used as the output file. Any other path is treated as a
			// folder.
			if (root.EndsWithCaseInvariant(".qmr")) { return root; }

			// For example, "bayern-latest.osm.pbf" becomes "bayern" before ToProperCase. Joined
			// names are separated by "-", and contraction adds "_c", otherwise "_nc".
			IEnumerable<string> names = from f in files select Path.GetFileNameWithoutExtension(f).Replace("-latest.osm", "").ToProperCase();
			string filename = string.Join("-", names) + (contracted?"_c":"_nc") + ".qmr";
			return Path.Combine(root, filename);
		}
	}
}
