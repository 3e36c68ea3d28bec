/*
 * Holds one snapshot of navigation state: result and busy flags, the next maneuver's symbol and
 * texts, distances and times to the next point and to the destination, a set of bs_ boolean flags,
 * a lost-route counter, and the route figures that IStatistic requires. Almost every member is a
 * plain field or a pass-through property, so callers fill and read them directly. Clear resets the
 * bs_ flags except bs_closetodest, along with lost-route and arrival state, but leaves distances,
 * texts, Error and ResultOk untouched. Empty yields a new instance whose ResultOk is false.
 */
using System;

using LanraVia.Db;
using LanraVia.Db.Statistic;

// ReSharper disable InconsistentNaming
// ReSharper disable UnusedMember.Global
namespace LanraVia.Navi
{
    public class NaviStatus : IStatistic
    {
        bool _resultOk;
        public bool ResultOk { get=>_resultOk; set=>_resultOk = value; }
        bool _busy;
        public bool IsBusy { get => _busy; set => _busy = value; }

        public string ResultSummary;
        public eManeuver Symbol;
        public double SymbolRotation;
        public string NextInfo1;
        public string NextInfo2;
        public string NextInfo3;
        public bool OffroadNavi;
        string _nextDistanceText;
        public string NextDistanceText
        {
            get=>_nextDistanceText;
            set=> _nextDistanceText = value;
        }
        public string NextDirectionText;

        public string DestDistanceText;
        public string DestArrivalText;

        public Exception Error;

        public bool Arrived;
        /// <summary>
        /// Derived only from Error, so assigning null to Error is what clears the error state.
        /// </summary>
        public bool IsError => Error != null;
        /// <summary>
        /// Counts how many times true has been assigned to LostRoute since the last false.
        /// </summary>
        int _lostcount;
        /// <summary>
        /// LostRoute only reads true after at least two true assignments. For example, the first
        /// true sets the count to 1 and the getter still returns false; the second sets it to 2 and
        /// the getter returns true. Assigning false resets the count and also zeroes LostBackDist
        /// and LostBackCourse.
        /// </summary>
        public bool LostRoute { get => _lostcount > 1; set { if (value) _lostcount++; else { _lostcount = 0; LostBackDist = 0; LostBackCourse = 0; } } }

        /// <summary>
        /// Zeroed whenever LostRoute is set to false, so Clear also wipes it.
        /// </summary>
        public double LostBackDist;
        public double LostBackCourse;
        public int NextManeuverIndex;
        public int LastRwpPosPassed;

        public string Blabla;
        public bool DontTalk;

        public double NextDistMeter;
        public double DestDistMeter;
        public double TotalDistMeter0;
        public double TotalDistMeter;
        public double DistanceTravelledRoadbookMeter;

        public double NextSeconds;
        public double DestSeconds;
        public double TotalSeconds;

        public double NextBearingDegree;
        public int NextTrpIndex;

        public float Autozoom;
        public double AutozoomAreaWidth;

        /// <summary>
        /// Clear resets each of these flags except bs_closetodest, which keeps its value across a
        /// Clear.
        /// </summary>
        public bool bs_jetzt;
        public bool bs_100;
        public bool bs_500;
        public bool bs_1000;
        public bool bs_2000;
        public bool bs_offroute;
        public bool bs_wrongdirection;
        public bool bs_closetodest;

        public bool navi_wrongdirection;

        /// <summary>
        /// Builds a new object on every read, so changing one Empty result never affects a later
        /// one.
        /// </summary>
        public static NaviStatus Empty => new NaviStatus { ResultOk = false };

        /// <summary>
        /// Starts as true; Clear does not reset it.
        /// </summary>
        public bool SayitNow = true;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InitFromRoute(RouteEx route)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public NaviStatus()
        {

        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Clear()
        {

            // LostRoute is also set to false a few lines below, and its setter additionally zeroes
            // LostBackDist and LostBackCourse. Resetting _lostcount here on its own would leave
            // those two values intact.
            _lostcount = 0;
            bs_jetzt = false;
            bs_100 = false;
            bs_500 = false;
            bs_1000 = false;
            bs_2000 = false;
            bs_offroute = false;
            bs_wrongdirection = false;
            LostRoute = false;
            navi_wrongdirection = false;

            // Distances, seconds, texts, Error, ResultOk and IsBusy keep their values, so callers
            // must overwrite them separately.
            Arrived = false;
        }

        /// <summary>
        /// This property and the ones after it up to MaxSpeed satisfy IStatistic by plainly reading
        /// and writing the backing fields declared below, with no validation.
        /// </summary>
        public double LengthMeters {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => _lengthMeters; set => _lengthMeters = value;
        }
        public double DurationSeconds {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => _durationSeconds; set => _durationSeconds = value;
        }
        public DateTime StartTime {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => _startTime; set => _startTime = value;
        }
        public int CountPoints {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => _countPoints; set => _countPoints = value;
        }
        public int AscentMeters {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => _ascentMeters; set => _ascentMeters = value;
        }
        public int DescentMeters {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => _descentMeters; set => _descentMeters = value;
        }
        public int Calories {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => _calories; set => _calories = value;
        }
        public int AvgCadence {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => _avgCadence; set => _avgCadence = value;
        }
        public double MaxSpeed {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => _maxSpeed; set => _maxSpeed = value;
        }

        double _lengthMeters;
        double _durationSeconds;
        DateTime _startTime;
        int _countPoints;
        int _ascentMeters;
        int _descentMeters;
        int _calories;
        int _avgCadence;
        double _maxSpeed;

        /// <summary>
        /// Each NaviStatus gets its own Statistics instance. StatisticsXml starts as null, and
        /// nothing in this class keeps it in sync with Statistics.
        /// </summary>
        public Statistics Statistics { get; set; } = new Statistics();
        public string StatisticsXml { get; set; }
    }
}
