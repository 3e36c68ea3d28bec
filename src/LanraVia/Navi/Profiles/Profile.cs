/*
 * Describes a routing profile as OptionFlags that pack an engine part and a vehicle part, plus
 * MoreOptionFlags and a router database path. Every flag write goes through the Flags setter,
 * which drops bits outside the listed engine and vehicle values. The flag-taking constructors then
 * run CheckValid, which swaps an EngineNone engine for offroad with shortest. Queries such as
 * IsQmr or IsWalking test single bits through HasFlag, IsOk checks that database-backed engines
 * have a path, and ToString, Hint and EngineWiki turn the flags into display text and a help
 * anchor.
 */
using System;
using System.Runtime.CompilerServices;
using LanraVia.Localization;
using Newtonsoft.Json;

namespace LanraVia.Navi.Profiles
{
  public class Profile
  {
    /// <summary>
    /// Each read builds a new instance, so callers may change the result without affecting anyone
    /// else.
    /// </summary>
    public static Profile CreateOffroadProfile { [MethodImpl(MethodImplOptions.NoInlining)] get { return new Profile(OptionFlags.EngineOffroad | OptionFlags.VehicleShortest); } }
    public static Profile NoProfile { [MethodImpl(MethodImplOptions.NoInlining)] get { return new Profile(OptionFlags.EngineNone); } }

    /// <summary>
    /// Leaves Flags at the enum default and does not call CheckValid, unlike every other
    /// constructor.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Profile()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Profile(OptionFlags flags)
    {
      Flags = flags;
      CheckValid();
    }

    /// <summary>
    /// Any integer casts to the enum, and bits outside the allowed set are then removed by the
    /// Flags setter.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Profile(int flags)
    {
      Flags = (OptionFlags)flags;
      CheckValid();
    }

    /// <summary>
    /// RouterDb is stored before CheckValid runs, and CheckValid only touches Flags, so the path
    /// survives a replaced engine.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Profile(OptionFlags flags, string qmrfile)
    {
      Flags = flags;
      RouterDb = qmrfile;
      CheckValid();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Profile(int flags, string qmrfile)
    {
      Flags = (OptionFlags)flags;
      RouterDb = qmrfile;
      CheckValid();
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CheckValid()
    {
      // Engine is Flags masked with EngineMask, so vehicle bits play no part in this test. When
      // the replacement applies, any vehicle choice is overwritten too, e.g. EngineNone with
      // walking becomes offroad with shortest.
      if (Engine == OptionFlags.EngineNone)
      {
        Flags = OptionFlags.EngineOffroad | OptionFlags.VehicleShortest;
      }
    }


    private OptionFlags _flags;

    public OptionFlags Flags
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return _flags; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        // Keeps only the listed engine and vehicle values, so anything else is silently dropped,
        // including bits ORed in through SetFlag or the int constructors.
        _flags = value &
                 (OptionFlags.EngineNone | OptionFlags.EngineGraphhopper | OptionFlags.EngineOnroadTelogis | OptionFlags.EngineOffroad | OptionFlags.EngineOnroadGoogle | OptionFlags.EngineRoadbook | OptionFlags.EngineOnroadQMR | OptionFlags.EngineOnroadBing | OptionFlags.EngineOnroadMicrosoft | OptionFlags.EngineOSRM |
                  OptionFlags.VehicleWalking | OptionFlags.VehicleCar | OptionFlags.VehicleFastest | OptionFlags.VehicleShortest | OptionFlags.VehicleBicycle | OptionFlags.Vehicle4x4 | OptionFlags.VehicleCarTomTom |
                  OptionFlags.VehicleScooter | OptionFlags.VehicleHiking | OptionFlags.VehicleMotorcycleCurvy | OptionFlags.VehicleSmallTruck | OptionFlags.VehicleTruck | OptionFlags.VehicleMoutainbike | OptionFlags.VehicleRacebike);
      }
    }

    /// <summary>
    /// Backs RouterDb, which IsOk requires for Telogis as well as QMR profiles.
    /// </summary>
    private string qmrfile;

    public string RouterDb
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return qmrfile; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { qmrfile = value; }
    }

    /// <summary>
    /// Masks Flags down to the engine part, which Equals and EngineWiki compare as a whole.
    /// </summary>
    public OptionFlags Engine
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return Flags & OptionFlags.EngineMask; }
    }

    /// <summary>
    /// Kept apart from Flags, so the Flags mask never touches it, and only EqualsFull compares it.
    /// </summary>
    MoreOptionFlags _moreoptions;

    public MoreOptionFlags MoreOptions
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return _moreoptions; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { _moreoptions = value; }
    }

    public OptionFlags Vehicle
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return Flags & OptionFlags.VehicleMask; }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool HasFlag(OptionFlags flag)
    {
      // The result comes from HelperX.IsFlagSet on the integer values.
      var ret = HelperX.IsFlagSet((int)Flags, (int)flag);
      var ret2 = Flags.HasFlag(flag);
      return ret;
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool HasOption(MoreOptionFlags flag)
    {
      return MoreOptions.HasFlag(flag);
    }

    /// <summary>
    /// Routes through the Flags setter, so the OR result is masked to the allowed values and
    /// CheckValid is not run again.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetFlag(OptionFlags flag)
    {
      Flags |= flag;
    }


    public bool IsRoadbook
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return HasFlag(OptionFlags.EngineRoadbook); }
    }

    public bool IsOffroad
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return HasFlag(OptionFlags.EngineOffroad); }
    }

    public bool IsQmr
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return HasFlag(OptionFlags.EngineOnroadQMR); }
    }

    public bool IsTelogis
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return HasFlag(OptionFlags.EngineOnroadTelogis); }
    }

    /// <summary>
    /// True for the two engines whose IsOk check demands a RouterDb path.
    /// </summary>
    public bool HasRouterDb
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return IsQmr || IsTelogis; }
    }

    /// <summary>
    /// Any profile that is neither offroad nor roadbook counts as onroad, whatever engine bits it
    /// carries.
    /// </summary>
    public bool IsOnroad
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return !IsOffroad && !IsRoadbook; }
    }

    public bool IsWalking
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return HasFlag(OptionFlags.VehicleWalking) || HasFlag(OptionFlags.VehicleHiking); }
    }

    public bool IsBicycle
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return HasFlag(OptionFlags.VehicleBicycle) || HasFlag(OptionFlags.VehicleMoutainbike) || HasFlag(OptionFlags.VehicleRacebike); }
    }

    /// <summary>
    /// Covers walking, hiking, bicycle, mountain bike and race bike.
    /// </summary>
    public bool IsNotMotorized
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return IsWalking || IsBicycle; }
    }


    public bool NeedInternetForRecalc
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return HasFlag(OptionFlags.EngineOnroadGoogle) || HasFlag(OptionFlags.EngineGraphhopper) || HasFlag(OptionFlags.EngineOnroadBing); }
    }

    /// <summary>
    /// is contracted
    /// </summary>
    private bool __qmrContracted;

    /// <summary>
    /// XmlIgnore keeps this out of XmlSerializer output. Neither Equals nor EqualsFull looks at it,
    /// but ToString appends " (c)" when it is set.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public bool QmrContracted
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return __qmrContracted; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { __qmrContracted = value; }
    }

    private bool _quickcalc;

    /// <summary>
    /// Also left out of XML serialization and out of both equality checks.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public bool QuickCalc
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return _quickcalc; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { _quickcalc = value; }
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool EqualsFull(Profile other)
    {
      // Strict comparison: all stored flag bits, MoreOptions and RouterDb must match.
      if (other == null) return false;
      return Flags == other.Flags && MoreOptions == other.MoreOptions && RouterDb == other.RouterDb;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool Equals(object obj)
    {
      Profile @profile = obj as Profile;
      if (@profile == null) return false;
      // Compares only the engine and vehicle parts plus RouterDb, so two profiles that differ only
      // in MoreOptions are Equal here but not EqualsFull.
      OptionFlags thisf = Vehicle | Engine;
      OptionFlags otherf = profile.Vehicle | profile.Engine;
      var mixcompare = (thisf == otherf);
      if (!mixcompare) return false;
      // String == compares ordinally, and two null paths count as equal.
      return RouterDb == @profile.RouterDb;
    }

    /// <summary>
    /// Static, so changing it alters ToString for every Profile at once. When false, the engine
    /// text is dropped unless there is no vehicle text.
    /// </summary>
    public static bool IncludeEgineInToString = true;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsOk(Profile profile, out string reasonifnot)
    {
      // Checks run in order and the first failure sets reasonifnot. On success it is set to an
      // empty string rather than null.
      if (profile == null)
      {
        reasonifnot = "profile is null";
        return false;
      }

      if (profile.IsQmr && string.IsNullOrEmpty(profile.RouterDb))
      {
        reasonifnot = "Please install at least one *.qmr-file in LANRAVIA_Data\\Routing";
        return false;
      }

      if (profile.IsTelogis && string.IsNullOrEmpty(profile.RouterDb))
      {
        reasonifnot = "Please install at least one *.qgbfs-file in LANRAVIA_Data\\Routing";
        return false;
      }

      reasonifnot = string.Empty;
      return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string ToString()
    {
      var enginestr = "";
      var vehicleoptstr = "";
      // The first matching engine in this chain wins, so the order decides the label if several
      // engine bits are set.
      if (IsOffroad) enginestr = AppResources.NaviLineofsight;
      else if (IsRoadbook) enginestr = "Roadbook";
      else if (HasFlag(OptionFlags.EngineOnroadGoogle)) enginestr = "Google (online)"; // tell as online! e.g. for profile no internet enabled
      else if (HasFlag(OptionFlags.EngineOnroadBing)) enginestr = "Bing (online)";
      else if (HasFlag(OptionFlags.EngineOnroadTelogis)) enginestr = "Telogis (offline)";
      else if (HasFlag(OptionFlags.EngineOnroadMicrosoft)) enginestr = "Microsoft Maps (on/offline)";
      else if (HasFlag(OptionFlags.EngineOnroadQMR)) enginestr = "QMR (offline)";
      else if (HasFlag(OptionFlags.EngineGraphhopper)) enginestr = "Graphhopper (online)";
      else if (HasFlag(OptionFlags.EngineOSRM)) enginestr = "OSRM (online, debug)";
      else if (HasFlag(OptionFlags.EngineNone)) enginestr = "-";

      const string sep4 = "|";
      // The indexes read below are 0 shortest, 1 fastest, 2 car, 3 walking and 4 bicycle, so the
      // resource must split on '|' into at least five parts for these reads to stay in range.
      string[] options = AppResources.NaviOptions.Split(sep4.ToCharArray());
      // Vehicle labels follow the same first-match order, and TomTom reuses the car label with a
      // suffix.
      if (HasFlag(OptionFlags.VehicleWalking)) vehicleoptstr = options[3];
      else if (HasFlag(OptionFlags.VehicleBicycle)) vehicleoptstr = options[4];
      else if (HasFlag(OptionFlags.Vehicle4x4)) vehicleoptstr = "4x4";
      else if (HasFlag(OptionFlags.VehicleCar)) vehicleoptstr = options[2];
      else if (HasFlag(OptionFlags.VehicleMotorcycleCurvy)) vehicleoptstr = OptionFlags.VehicleMotorcycleCurvy.LocalizeEnum();
      else if (HasFlag(OptionFlags.VehicleSmallTruck)) vehicleoptstr = OptionFlags.VehicleSmallTruck.LocalizeEnum();
      else if (HasFlag(OptionFlags.VehicleTruck)) vehicleoptstr = OptionFlags.VehicleTruck.LocalizeEnum();
      else if (HasFlag(OptionFlags.VehicleMoutainbike)) vehicleoptstr = OptionFlags.VehicleMoutainbike.LocalizeEnum();
      else if (HasFlag(OptionFlags.VehicleRacebike)) vehicleoptstr = OptionFlags.VehicleRacebike.LocalizeEnum();
      else if (HasFlag(OptionFlags.VehicleScooter)) vehicleoptstr = OptionFlags.VehicleScooter.LocalizeEnum();
      else if (HasFlag(OptionFlags.VehicleCarTomTom)) vehicleoptstr = options[2] + " (TomTom)";
      else if (HasFlag(OptionFlags.VehicleHiking)) vehicleoptstr = OptionFlags.VehicleHiking.LocalizeEnum();
      // Fastest is checked before shortest, so only one of the two labels is added to the vehicle
      // text.
      if (HasFlag(OptionFlags.VehicleFastest)) HelperX.AddToString(ref vehicleoptstr, " ", options[1]);
      else if (HasFlag(OptionFlags.VehicleShortest)) HelperX.AddToString(ref vehicleoptstr, " ", options[0]);
      string s;

      // With no vehicle text the engine text alone is used. Example: offroad with shortest and
      // IncludeEgineInToString true gives the NaviLineofsight text followed by the shortest label,
      // trimmed at both ends.
      if (vehicleoptstr == "")
        s = enginestr;
      else if (!IncludeEgineInToString)
        s = vehicleoptstr;
      else
        s = (enginestr + " " + vehicleoptstr).Trim();

      if (QmrContracted) s += " (c)";

      return s;
    }

    public string Hint
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // Starts from the ToString text, and when a vehicle below matches, the hint follows after
        // a blank line.
        var s = ToString();
        string h;
        // The vehicle order here differs from ToString, with hiking checked before walking. When
        // none of these vehicle bits is set, e.g. a plain car or 4x4 profile, the ToString text is
        // returned alone.
        if (HasFlag(OptionFlags.VehicleMotorcycleCurvy))
        {
          h = AppResources.ProfileHintVehicleMotorcycleCurvy;
        }
        else if (HasFlag(OptionFlags.VehicleSmallTruck))
        {
          h = AppResources.ProfileHintVehicleSmallTruck;
        }
        else if (HasFlag(OptionFlags.VehicleTruck))
        {
          h = AppResources.ProfileHintVehicleTruck;
        }
        else if (HasFlag(OptionFlags.VehicleMoutainbike))
        {
          h = AppResources.ProfileHintVehicleMoutainbike;
        }
        else if (HasFlag(OptionFlags.VehicleRacebike))
        {
          h = AppResources.ProfileHintVehicleRacebike;
        }
        else if (HasFlag(OptionFlags.VehicleScooter))
        {
          h = AppResources.ProfileHintVehicleScooter;
        }
        else if (HasFlag(OptionFlags.VehicleHiking))
        {
          h = AppResources.ProfileHintVehicleHiking;
        }
        else if (HasFlag(OptionFlags.VehicleWalking))
        {
          h = AppResources.ProfileHintVehicleWalking;
        }
        else if (HasFlag(OptionFlags.VehicleBicycle))
        {
          h = AppResources.ProfileHintVehicleBicycle;
        }
        else if (HasFlag(OptionFlags.VehicleCarTomTom))
        {
          // This is the only hint not taken from AppResources, so it is the same English text in
          // every language.
          h = "Car, fastest, using TomTom data, no elevations, directions still 'work-in-progress'";
        }
        else
        {
          return s;
        }

        return s + "\n\n" + h;
      }
    }


    public string EngineWiki
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // This is the help page path, and the engine name becomes the anchor after '#'.
        var wiki = "40_functions:20_routeplanning:40_engines#";
        switch (Engine)
        {
          case OptionFlags.EngineGraphhopper:
            return wiki + "graphhopper";
          case OptionFlags.EngineOffroad:
            return wiki + "offroad";
          case OptionFlags.EngineOnroadGoogle:
            return wiki + "google";
          case OptionFlags.EngineOnroadTelogis:
            return wiki + "here_telogis";
          case OptionFlags.EngineOnroadQMR:
            return wiki + "qmr";
          case OptionFlags.EngineOnroadBing:
            return wiki + "bing";
          case OptionFlags.EngineOnroadMicrosoft:
            return wiki + "microsoft_maps";
          // Roadbook, OSRM and any other engine value land here and return the path with an empty
          // anchor.
          default:
            return wiki;
        }
      }
    }
  }
}
