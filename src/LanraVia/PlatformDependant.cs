/*
 * Holds process-wide static settings the host fills in at startup: which host app and OS it runs
 * on, branding strings, and factory delegates for navigation and geocoding back ends. Derived
 * flags read these values, and MyHttpClient uses IsLanraVia and IsQv7 to pick its User-Agent.
 * Every member is static, so all callers share one set of values for the life of the process.
 */
using System;
using System.Collections.Generic;
using LanraVia.Db;
using LanraVia.Geo;
using LanraVia.Navi;
using LanraVia.Portal;
using System.Runtime.CompilerServices;

namespace LanraVia
{
  public class PlatformDependant
  {
    public enum HostApp { Qvm3, LanraVia1 }
    /// <summary>
    /// Only some members are tested by the flags below, and IsAndroid matches AndroidXF rather than
    /// Android.
    /// </summary>
    public enum OS {
      _WindowsstoreappPhone,
      _Windowsstoreapp,
      _WP8,
      Android,
      IOS,
      AndroidXF,
      _WindowsstoreappPhoneXF,
      WindowsUwpXF,
      dontknow,
      WindowsQv7,
      MacOS,
      Windows,
    };

    public delegate INavi NaviHereCreateDelegate(Route route, List<RouteWaypoint> rwps);
    public delegate INavi NaviTelogisCreateDelegate(Route route, List<RouteWaypoint> rwps);
    public delegate INavi NaviQmrCreateDelegate(string qmrfile, Route route, List<RouteWaypoint> rwps);
    public delegate IOnlinePortal GeocodingHereCreateDelegate();

    /// <summary>
    /// The host assigns these factories. They stay null until set, so invoking one earlier throws
    /// NullReferenceException.
    /// </summary>
    public static NaviTelogisCreateDelegate CreateTelogisNavi;
    public static NaviQmrCreateDelegate CreateQmrNavi;
    public static NaviHereCreateDelegate CreateHereNavi;
    public static GeocodingHereCreateDelegate CreateHereGeocoder;
    public static string AppDataRootFolder = null;

    /// <summary>
    /// Defaults to Qvm3, so IsLanraVia is false until the host sets Host.
    /// </summary>
    static HostApp _host = HostApp.Qvm3;

    public static HostApp Host
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return _host; }
      [MethodImpl(MethodImplOptions.NoInlining)] set { _host = value; }
    }

    /// <summary>
    /// Starts as dontknow, so IsQv7, IsIOS, IsAndroid and IsUWP are all false until the platform is
    /// set.
    /// </summary>
    static OS _os = OS.dontknow;
    public static OS OS_Platform
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return _os; }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        // The value is stored before the check, so after an AndroidXF assignment throws,
        // OS_Platform already reads AndroidXF and IsAndroid is true.
        _os = value;
        if (_os == OS.AndroidXF) throw new Exception("LanraVia.dll, set build-argument ANDROID");
      }
    }


    /// <summary>
    /// Theme starts empty, while the other strings below start null.
    /// </summary>
    static string _theme = string.Empty;
    public static string Theme
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return _theme; }
      [MethodImpl(MethodImplOptions.NoInlining)] set { _theme = value; }
    }

    static string _wikibase;
    public static string WikiBase
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return _wikibase; }
      [MethodImpl(MethodImplOptions.NoInlining)] set { _wikibase = value; }
    }

    static string _applicationTitle;
    public static string ApplicationTitle
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return _applicationTitle; }
      [MethodImpl(MethodImplOptions.NoInlining)] set { _applicationTitle = value; }
    }

    static string _appNameShort;
    /// <summary>The program's short name (e.g. for a device name where the host has none).</summary>
    public static string AppNameShort
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return _appNameShort; }
      [MethodImpl(MethodImplOptions.NoInlining)] set { _appNameShort = value; }
    }

    static string _readme;
    public static string Readme
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return _readme; }
      [MethodImpl(MethodImplOptions.NoInlining)] set { _readme = value; }
    }

    static string _fileSuffix;
    public static string FileSuffix
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return _fileSuffix; }
      [MethodImpl(MethodImplOptions.NoInlining)] set { _fileSuffix = value; }
    }

    static string _backcolorHex;
    public static string BackcolorHex
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return _backcolorHex; }
      [MethodImpl(MethodImplOptions.NoInlining)] set { _backcolorHex = value; }
    }

    // easy-routes-traffic
    public static bool IsEasyRoutes
    {
      // An exact, case-sensitive match: "ERM" or ".erm" gives false.
      [MethodImpl(MethodImplOptions.NoInlining)] get { return PlatformDependant.FileSuffix == "erm"; }
    }

    public static bool IsQv7
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return PlatformDependant.OS_Platform == PlatformDependant.OS.WindowsQv7; }
    }

    public static bool IsIOS
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return PlatformDependant.OS_Platform == PlatformDependant.OS.IOS; }
    }

    public static bool IsAndroid
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return PlatformDependant.OS_Platform == PlatformDependant.OS.AndroidXF; }
    }

    public static bool IsUWP
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return PlatformDependant.OS_Platform == PlatformDependant.OS.WindowsUwpXF; }
    }

    static bool _uwpmobile = false;
    /// <summary>
    /// Set separately from OS_Platform, yet it still feeds IsQVM when the OS is not UWP.
    /// </summary>
    public static bool IsUWPMobile
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return _uwpmobile; }
      [MethodImpl(MethodImplOptions.NoInlining)] set { _uwpmobile = value; }
    }

    static bool _uwpmobileDarkTheme = false;
    public static bool IsUWPMobileDarkTheme
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return _uwpmobileDarkTheme; }
      [MethodImpl(MethodImplOptions.NoInlining)] set { _uwpmobileDarkTheme = value; }
    }

    public static bool IsLanraVia
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return PlatformDependant.Host == HostApp.LanraVia1; }
    }

    public static bool IsQVM
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        // True for iOS, AndroidXF or UWP, or when either UWP mobile flag is set, whatever
        // OS_Platform holds. Host is not consulted, so IsQVM and IsLanraVia can both be true.
        return (PlatformDependant.IsIOS || PlatformDependant.IsAndroid || PlatformDependant.IsUWP || PlatformDependant.IsUWPMobile || PlatformDependant.IsUWPMobileDarkTheme);
      }
    }
  }

}
