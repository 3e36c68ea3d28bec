/*
 * Reads a FIT file into a list of map marks. ReadFit resets the per-read fields, hooks the library
 * decoder to a message broadcaster and decodes, retrying in a lenient mode when the integrity
 * check fails. ReadFit sets the simple flag on entry, so every message goes to OnMesgSimple. That
 * handler builds one TrackEx named after the file, appends course, session, activity and lap
 * fields to its Info text, and turns each record message into a Trackpoint through the typed
 * GetFieldValue. The other handlers only log to the console. Instance fields carry state between
 * handler calls, so one instance decodes one file at a time, and caught exceptions become the
 * Error text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.IO;
using Dynastream.Fit;
using LanraVia.Db;

namespace QvFit
{
    public class FitManager
    {
        /// <summary>
        /// Decodes a fixed test path. ReadFit contains no await, so its work finishes before the
        /// call returns even though the task is not awaited.
        /// </summary>
        public static void Test()
        {
            var fit = Path.Combine(@"d:\QV_Maps\Testmaps\fit\","Steinwald_course.fit");
            var fm = new FitManager();
            fm.ReadFit(fit);
        }
        public int Export(Stream resultstream, List<IMarkEx> marks, string creator,
                                                    bool includeroutetracks, Func<string, string> modifysymbolname = null)
        {
            return 0;
        }

        /// <summary>
        /// Null until the first ReadFit, which swaps in a new list; after a read through the simple
        /// path it holds at most one TrackEx.
        /// </summary>
        public List<IMarkEx> Marks => _marks;
        private List<IMarkEx> _marks;
        /// <summary>
        /// Written only in ReadFit's catch block; ReadFit leaves it unchanged on entry and on
        /// success.
        /// </summary>
        public string Error => _error;
        private string _error;
        /// <summary>
        /// Set only in ReadFit's detailed branch; when true, the detailed handlers log their first
        /// line and return without reading the message.
        /// </summary>
        private bool _debug1;
        /// <summary>
        /// Selects the single-handler wiring over the detailed one; ReadFit sets it true on entry,
        /// so ReadFit never takes the detailed branch.
        /// </summary>
        private bool _simple;
        /// <summary>
        /// The one track of the current read, created lazily by OnMesgSimple and set back to null
        /// by each ReadFit.
        /// </summary>
        private TrackEx _trackEx;
        /// <summary>
        /// Value handed to the next record point's Fp. It is true after the track is created and
        /// after each lap, and false once a point takes it, so for record, record, lap, record the
        /// points get Fp true, false, true.
        /// </summary>
        private bool _nextIsFp;

        /// <summary>
        /// The body has no await, so the whole decode runs synchronously and the returned task is
        /// already complete. The using block closes the stream before the method returns, and any
        /// exception from opening or decoding becomes Error instead of propagating.
        /// </summary>
        public async System.Threading.Tasks.Task ReadFit(string fitfile)
        {
            _simple = true;
            _marks = new List<IMarkEx>();
            _trackEx = null;
            // Reset here so lap labels restart at 1 for each file, since OnMesgSimple
            // pre-increments the counter.
            _lapcount = 0;
            // The file name without extension becomes the track name, for example Steinwald_course
            // for the path used by Test.
            _name = Path.GetFileNameWithoutExtension(fitfile);
            try
            {
                // Opened for reading only; a missing file throws and lands in Error.
                using (FileStream fitDest = new FileStream(fitfile, FileMode.Open, FileAccess.Read))
                {
                    Decode decode = new Decode();
                    MesgBroadcaster mesgBroadcaster = new MesgBroadcaster();

                    if (_simple)
                    {
                        //Connects the Broadcaster to the Decoder
                        decode.MesgEvent += mesgBroadcaster.OnMesg;
                        // Only the generic event is hooked, so every decoded message, whatever its
                        // type, reaches OnMesgSimple, which dispatches on the global number.
                        mesgBroadcaster.MesgEvent += OnMesgSimple;
                    }
                    else
                    {
                        // The detailed wiring raises _debug1, which makes each detailed handler
                        // return right after its first log line.
                        _debug1 = true;
                        decode.MesgEvent += mesgBroadcaster.OnMesg;
                        decode.MesgDefinitionEvent += mesgBroadcaster.OnMesgDefinition;
                        // Developer field descriptions come straight from the decoder, without
                        // passing through the broadcaster.
                        decode.DeveloperFieldDescriptionEvent += OnDeveloperFieldDescriptionEvent;

                        // subscribe to events of interest
                        mesgBroadcaster.MesgEvent += OnMesg;
                        mesgBroadcaster.MesgDefinitionEvent += OnMesgDefn;
                        mesgBroadcaster.FileIdMesgEvent += OnFileIDMesg;
                        mesgBroadcaster.UserProfileMesgEvent += OnUserProfileMesg;
                        mesgBroadcaster.MonitoringMesgEvent += OnMonitoringMessage;
                        mesgBroadcaster.DeviceInfoMesgEvent += OnDeviceInfoMessage;
                        mesgBroadcaster.RecordMesgEvent += OnRecordMessage;
                    }

                    // The non-short-circuit & evaluates CheckIntegrity even when IsFIT is false,
                    // and the same stream is then handed to Read.
                    if (decode.IsFIT(fitDest) & decode.CheckIntegrity(fitDest))
                    {
                        decode.Read(fitDest);
                    }
                    else
                    {
                        Console.WriteLine("Integrity Check Failed {0}", fitfile);
                        // Recovery depends on the decoder's InvalidDataSize flag: if it is set, a
                        // normal Read is tried anyway; otherwise Read runs in InvalidHeader mode
                        // to skip the header.
                        if (decode.InvalidDataSize)
                        {
                            Console.WriteLine("Invalid Size Detected, Attempting to decode...");
                            decode.Read(fitDest);
                        }
                        else
                        {
                            Console.WriteLine("Attempting to decode by skipping the header...");
                            decode.Read(fitDest, DecodeMode.InvalidHeader);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Marks gathered before the failure stay in Marks, so a partly decoded file can
                // still yield a partial track.
                _error = LanraVia.HelperX.CreateExeptionMessage(ex);
            }
        }

        /// <summary>
        /// Every exception is swallowed, so a message that fails to convert is skipped and the
        /// decoder goes on with the next one.
        /// </summary>
        void OnMesgSimple(object sender, MesgEventArgs e)
        {
            System.Console.WriteLine("OnMesg: Received Mesg with global ID#{0}, its name is {1} localnum {2}", e.mesg.Num, e.mesg.Name , e.mesg.LocalNum);
            try
            {
                //MesgDefinitions are numbered dynamically per FIT file. 
                //The same local message type, on a per FIT file basis, can be associated with a different MesgDefinition (different fields or packed differently)
                //Because of this, it is recommended that the global messages numbers are checked prior to accessing the message content.
                Action CreateTrackEx = () =>
                {
                    if (_trackEx == null)
                    {
                        _trackEx = new TrackEx(new Track { Name = _name }, null);
                        _marks.Add(_trackEx);
                        _nextIsFp = true;
                    }
                };

                switch (e.mesg.Num)
                {
                    // Course, session and activity messages share one handler that appends a block
                    // titled with the message name, followed by one indented name: value line per
                    // field.
                    case (ushort)MesgNum.Course:
                    case (ushort)MesgNum.Session:
                    case (ushort)MesgNum.Activity:
                        {
                            CreateTrackEx();
                            var headline = AllFieldsToString(e.mesg);
                            _trackEx.Mark.Info += string.Format("{0}:\n" + headline + "\n", e.mesg.Name, headline);
                            break;
                        }
                    case (ushort)MesgNum.Lap:
                        {
                            CreateTrackEx();
                            var info = AllFieldsToString(e.mesg);
                            var mark = _trackEx.Mark;
                            // The pre-increment numbers laps from 1: the first lap appends Lap 1:
                            // followed by its field lines, the second Lap 2:, and so on.
                            mark.Info += string.Format("Lap {0}:\n{1}\n", ++_lapcount, info);
                            // Makes the first record after this lap get Fp true.
                            _nextIsFp = true;
                            break;
                        }
                    case (ushort)MesgNum.Record:
                        {
                            CreateTrackEx();
                            var mesg = e.mesg;
                            // A field that is absent, or whose value does not unbox to the
                            // requested type, comes back as default(T), so a record without
                            // position still adds a point at 0.0, 0.0.
                            var trackpoint = new Trackpoint
                            {
                                Fp = _nextIsFp,
                                Lat = GetFieldValue<double>(mesg, (byte)RecordMesg.FieldDefNum.PositionLat),
                                Lon = GetFieldValue<double>(mesg, (byte)RecordMesg.FieldDefNum.PositionLong),
                                Datetime = GetFieldValue<System.DateTime>(mesg, (byte)RecordMesg.FieldDefNum.Timestamp),
                                Alt = GetFieldValue<float>(mesg, (byte)RecordMesg.FieldDefNum.Altitude),
                                HeartBeatsPerMinute = GetFieldValue<byte>(mesg, (byte)RecordMesg.FieldDefNum.HeartRate),
                                StepsPerMinute = GetFieldValue<byte>(mesg, (byte)RecordMesg.FieldDefNum.Cadence),
                                Temperature = GetFieldValue<sbyte>(mesg, (byte)RecordMesg.FieldDefNum.Temperature),
                                Pressure = GetFieldValue<uint>(mesg, (byte)RecordMesg.FieldDefNum.AbsolutePressure),
                                Speed = GetFieldValue<double>(mesg, (byte)RecordMesg.FieldDefNum.Speed)
                            };
                            // Cleared only after the initializer has read it, so this point still
                            // carries the pending flag and later points get false.
                            _nextIsFp = false;
                            _trackEx.AddPoint(trackpoint);
                            break;
                        }
                    default:
                        Console.WriteLine("OnMesgSimple: Ignored Received Mesg with global ID#{0}, its name is {1}", e.mesg.Num, e.mesg.Name);
                        break;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Takes the first Field among the native field and its overrides for the number, converts
        /// it and casts it to T; when there is none, or any step throws, it returns default(T).
        /// </summary>
        private T GetFieldValue<T>(Mesg mesg, byte fieldNumber)
        {
            try
            {
                // Entries that are not a Field are passed over, so only a native Field value is
                // ever returned.
                foreach (FieldBase field in mesg.GetOverrideField(fieldNumber))
                {
                    var f = field as Field;
                    if (f != null)
                    {
                        var value = f.GetValue();
                        object val = value;
                        // The type test runs first, so any SInt32 field in any message is read as
                        // semicircles; the 253 and 6 tests below check only the field number,
                        // whatever message is passed.
                        if (f.Type == Fit.SInt32)
                        {
                            // For example, 1073741824 semicircles (2^30) gives about 90.0 degrees.
                            val = SemicircleToDegree((int)value);
                        }
                        else if (fieldNumber == 253)
                        {
                            // The unboxing cast needs a boxed uint; any other runtime type throws,
                            // and the method returns default(T).
                            val = ToTime((uint)value);
                        }
                        else if (fieldNumber == 6)
                        {
                            // The product is a double, for example 5 m/s gives 18.0 km/h, so
                            // callers must ask for double or object.
                            val = Convert.ToSingle(value) * 3.6; //in m/s convert to km/h
                        }
                        else if (value is byte[])
                        {
                            // Byte arrays become a string through the helper, so only string or
                            // object requests succeed for them.
                            val = LanraVia.Extensions.ByteArrayToString((byte[])value);
                        }
                        // This is an exact unboxing cast: for example, a boxed float requested as
                        // double throws and falls through to default(T).
                        return (T)val;
                    }
                }
            }
            catch (Exception)
            {
            }
            return default(T);
        }
        /// <summary>
        /// Builds one indented name: value line per field using GetFieldValue&lt;object&gt;, whose
        /// final cast cannot fail; a null value formats as an empty string, leaving just the name.
        /// </summary>
        private string AllFieldsToString(Mesg mesg)
        {
            var sb = new StringBuilder();
            foreach (Field field in mesg.Fields)
            {
                var name = field.GetName();
                var val = GetFieldValue<object>(mesg, field.Num);
                var s = string.Format("      {0}: {1}", name, val);
                sb.AppendLine(s);
            }
            return sb.ToString();
        }

        ////////// FIT Event Handlers//////////////////////////////

        void OnDeveloperFieldDescriptionEvent(object sender, DeveloperFieldDescriptionEventArgs args)
        {
            Console.WriteLine("New Developer Field Description");
            Console.WriteLine("   App Id: {0}", args.Description.ApplicationId);
            Console.WriteLine("   App Version: {0}", args.Description.ApplicationVersion);
            Console.WriteLine("   Field Number: {0}", args.Description.FieldDefinitionNumber);
        }

        void OnMesgDefn(object sender, MesgDefinitionEventArgs e)
        {
            Console.WriteLine("OnMesgDef: Received Defn for local message #{0}, global num {1}", e.mesgDef.LocalMesgNum,
                                                                                                  e.mesgDef.GlobalMesgNum);
            Console.WriteLine("\tIt has {0} fields {1} developer fields and is {2} bytes long", e.mesgDef.NumFields,
                                                                                                 e.mesgDef.NumDevFields,
                                                                                                 e.mesgDef.GetMesgSize());
        }

        /// <summary>
        /// After the header line it returns when _debug1 is set; otherwise a lap message starts a
        /// new TrackEx named after the message, and every field and developer field value is
        /// printed with its index and raw value.
        /// </summary>
        void OnMesg(object sender, MesgEventArgs e)
        {
            Console.WriteLine("OnMesg: Received Mesg with global ID#{0}, its name is {1}", e.mesg.Num, e.mesg.Name);
            if (_debug1) return;
            if (e.mesg.Num == (ushort)Dynastream.Fit.MesgNum.Lap)
            {
                _trackEx = new TrackEx(new Track { Name = e.mesg.Name }, null);
                _marks.Add(_trackEx);
            }

            // Iterate through all the fields in the message
            int count = 0;
            // count is the field's position in the message, printed alongside the separate field
            // number.
            foreach (Field field in e.mesg.Fields)
            {
                // Array fields hold several values, so each index is printed on its own line.
                for (int i = 0; i < field.GetNumValues(); i++)
                {
                    Console.WriteLine("\tField{0} Index{1} (\"{2}\" Field#{4}) Value: {3} (raw value {5})", count, i,
                                                                                                          field.GetName(),
                                                                                                          field.GetValue(i),
                                                                                                          field.Num,
                                                                                                          field.GetRawValue(i));
                }
                count++;
            }
            foreach (DeveloperField field in e.mesg.DeveloperFields)
            {
                for (int i = 0; i < field.GetNumValues(); i++)
                {
                    Console.WriteLine("\tDeveloper{0} Field#{1} Index{2} (\"{3}\") Value: {4} (raw value {5})", field.DeveloperDataIndex,
                                                                                                          field.Num, i,
                                                                                                          field.Name,
                                                                                                          field.GetValue(i),
                                                                                                          field.GetRawValue(i));
                }
            }
        }

        void OnFileIDMesg(object sender, MesgEventArgs e)
        {
            Console.WriteLine("FileIdHandler: Received {1} Mesg with global ID#{0}", e.mesg.Num, e.mesg.Name);
            if (_debug1) return;
            FileIdMesg myFileIdMsg = (FileIdMesg)e.mesg;
            try
            {
                Console.WriteLine("\tType: {0}", myFileIdMsg.GetType());
                Console.WriteLine("\tManufacturer: {0}", myFileIdMsg.GetManufacturer());
                Console.WriteLine("\tProduct: {0}", myFileIdMsg.GetProduct());
                Console.WriteLine("\tSerialNumber {0}", myFileIdMsg.GetSerialNumber());
                Console.WriteLine("\tNumber {0}", myFileIdMsg.GetNumber());
                Console.WriteLine("\tTimeCreated {0}", myFileIdMsg.GetTimeCreated().ToString());
                if (myFileIdMsg.GetTimeCreated() != null)
                {
                    var my_dt1 = new Dynastream.Fit.DateTime(myFileIdMsg.GetTimeCreated().GetTimeStamp());
                }
            }
            catch (FitException ex)
            {
                Console.WriteLine("\tOnFileIDMesg Error {0}", ex.Message);
                Console.WriteLine("\t{0}", ex.InnerException);

            }
        }

        void OnUserProfileMesg(object sender, MesgEventArgs e)
        {
            Console.WriteLine("UserProfileHandler: Received {1} Mesg, it has global ID#{0}", e.mesg.Num, e.mesg.Name);
            if (_debug1) return;
            UserProfileMesg myUserProfileMsg = (UserProfileMesg)e.mesg;
            try
            {
                // Check availability of field before accessing
                String FriendlyName;
                // An ArgumentNullException from the name getter is mapped to an empty name, so the
                // remaining profile fields still print.
                try
                {
                    FriendlyName = myUserProfileMsg.GetFriendlyNameAsString();
                }
                catch (System.ArgumentNullException)
                {
                    FriendlyName = "";
                }
                Console.WriteLine("\tFriendlyName \"{0}\"", FriendlyName);
                Console.WriteLine("\tGender {0}", myUserProfileMsg.GetGender().ToString());
                Console.WriteLine("\tAge {0}", myUserProfileMsg.GetAge());
                Console.WriteLine("\tWeight  {0}", myUserProfileMsg.GetWeight());
            }
            catch (FitException ex)
            {
                Console.WriteLine("\tOnUserProfileMesg Error {0}", ex.Message);
                Console.WriteLine("\t{0}", ex.InnerException);
            }
        }

        void OnDeviceInfoMessage(object sender, MesgEventArgs e)
        {
            Console.WriteLine("DeviceInfoHandler: Received {1} Mesg, it has global ID#{0}", e.mesg.Num, e.mesg.Name);
            if (_debug1) return;
            DeviceInfoMesg myDeviceInfoMsg = (DeviceInfoMesg)e.mesg;
            try
            {
                Console.WriteLine("\tTimestamp  {0}", myDeviceInfoMsg.GetTimestamp());
                Console.WriteLine("\tBattery Status{0}", myDeviceInfoMsg.GetBatteryStatus());
            }
            catch (FitException ex)
            {
                Console.WriteLine("\tOnDeviceInfoMesg Error {0}", ex.Message);
                Console.WriteLine("\t{0}", ex.InnerException);
            }
        }

        void OnMonitoringMessage(object sender, MesgEventArgs e)
        {
            Console.WriteLine("MonitoringHandler: Received {1} Mesg, it has global ID#{0}", e.mesg.Num, e.mesg.Name);
            if (_debug1) return;
            MonitoringMesg myMonitoringMsg = (MonitoringMesg)e.mesg;
            try
            {
                Console.WriteLine("\tTimestamp  {0}", myMonitoringMsg.GetTimestamp());
                Console.WriteLine("\tActivityType {0}", myMonitoringMsg.GetActivityType());
                // Walking and running print steps, swimming and cycling print strokes, and every
                // other type, Invalid included, prints cycles.
                switch (myMonitoringMsg.GetActivityType())
                {
                    case ActivityType.Walking:
                    case ActivityType.Running:
                        {
                            Console.WriteLine("\tSteps {0}", myMonitoringMsg.GetSteps());
                            break;
                        }
                    case ActivityType.Swimming:
                    case ActivityType.Cycling:
                        {
                            Console.WriteLine("\tStrokes {0}", myMonitoringMsg.GetStrokes());
                            break;
                        }
                    default:
                        {
                            Console.WriteLine("\tCycles {0}", myMonitoringMsg.GetCycles());
                            break;
                        }
                }
            }
            catch (FitException ex)
            {
                Console.WriteLine("\tOnDeviceInfoMesg Error {0}", ex.Message);
                Console.WriteLine("\t{0}", ex.InnerException);
            }
        }
        /// <summary>
        /// Track name for the current read, set from the file name in ReadFit.
        /// </summary>
        private string _name;
        /// <summary>
        /// Lap counter for OnMesgSimple's labels, reset to 0 on each ReadFit.
        /// </summary>
        private int _lapcount;
        /// <summary>
        /// Appends a point with position and timestamp only to the current _trackEx, for example
        /// the one OnMesg creates for a lap message.
        /// </summary>
        void OnRecordMessage(object sender, MesgEventArgs e)
        {
            Console.WriteLine("Record Handler: Received {0} Mesg, it has global ID#{1}", e.mesg.Num, e.mesg.Name);
            if (_debug1) return;
            RecordMesg myRecordMsg = (RecordMesg)e.mesg;
            if (e.mesg.Num == (ushort)MesgNum.Record)
            {
                // The untyped GetFieldValue converts latitude, longitude and timestamp by field
                // number before these casts unbox them.
                var TrackpointX = new Trackpoint
                {
                    Lat = (double)GetFieldValue(myRecordMsg, (byte)RecordMesg.FieldDefNum.PositionLat),
                    Lon = (double)GetFieldValue(myRecordMsg, (byte)RecordMesg.FieldDefNum.PositionLong),
                    Datetime = (System.DateTime)GetFieldValue(myRecordMsg, (byte)RecordMesg.FieldDefNum.Timestamp)
                };
                _trackEx.AddPoint(TrackpointX);
            }
        }

        ////////// FIT Event Handlers End//////////////////////////////

        void WriteDeveloperFields(Mesg mesg)
        {
            // Prints one line per developer field that has values: the name and units when the
            // field is defined, else an Undefined Field label, then the values separated by
            // commas.
            foreach (DeveloperField devField in mesg.DeveloperFields)
            {
                if (devField.GetNumValues() > 0)
                {
                    if (devField.IsDefined)
                    {
                        Console.Write("\t{0}", devField.Name);
                        if (devField.Units != null)
                        {
                            Console.Write(" [{0}]", devField.Units);
                        }
                        Console.Write(": ");
                    }
                    else
                    {
                        Console.Write("\tUndefined Field: ");
                    }
                    Console.Write("{0}", devField.GetValue(0));
                    // Value 0 is written before the loop, so starting at 1 puts a comma before
                    // each later value and none before the first.
                    for (int i = 1; i < devField.GetNumValues(); i++)
                    {
                        Console.Write(",{0}", devField.GetValue(i));
                    }
                    Console.WriteLine();
                }
            }
        }

        /// <summary>
        /// Prints the profile's field name once, then each native value with its converted form and
        /// each override value; it returns quietly when the profile defines no field of that number
        /// for the message.
        /// </summary>
        void WriteFieldWithOverrides(Mesg mesg, byte fieldNumber)
        {
            Field localStorage = Profile.GetField(mesg.Num, fieldNumber);
            bool displayedField = false;

            if (localStorage == null)
                return;

            foreach (FieldBase fieldBase in mesg.GetOverrideField(fieldNumber))
            {
                // The header is written lazily, so nothing is printed when the message carries no
                // instance of the field.
                if (!displayedField)
                {
                    Console.WriteLine("   {0}", localStorage.GetName());
                    displayedField = true;
                }

                if (fieldBase is Field)
                {
                    object value = fieldBase.GetValue();

                    // For latitude and longitude this holds degrees, for the timestamp the
                    // converted time, and for other fields an empty string.
                    String units = (fieldNumber == (byte)RecordMesg.FieldDefNum.PositionLat ||
                        fieldNumber == (byte)RecordMesg.FieldDefNum.PositionLong) ? SemicircleToDegree((int)value).ToString() :
                        (fieldNumber == (byte)RecordMesg.FieldDefNum.Timestamp ? ToTime((uint)value).ToString() : "");

                    Console.WriteLine("      native: {0} {1}", value, units);
                }
                else
                {
                    Console.WriteLine("      override: {0}", fieldBase.GetValue());

                }
            }
        }

        //Decodes a fields value
        //Checks for an 'override' which is contains a field with a dif type (the original can be deleted)
        //This allows the app to modify fields while still staying in spec
        object GetFieldValue(Mesg mesg, byte fieldNumber)
        {
            // Unlike the generic version, conversion depends only on the field number, only
            // latitude, longitude and timestamp are converted, and null comes back when no native
            // Field is present.
            foreach (FieldBase fieldBase in mesg.GetOverrideField(fieldNumber))
            {
                if (fieldBase is Field)
                {
                    var value = fieldBase.GetValue();

                    //This will remain unhandle in the case of lat/longs raw values
                    //Semicircles are stored as Sint32s which are impossible to differentiate from normal Sint32s
                    //So we explicitly catch Semicircles and lat/long fields 

                    return fieldNumber == (byte)RecordMesg.FieldDefNum.PositionLat ||
                           fieldNumber == (byte)RecordMesg.FieldDefNum.PositionLong ?
                           (object)SemicircleToDegree((int)value) :
                           (fieldNumber == (byte)RecordMesg.FieldDefNum.Timestamp ?
                           (object)ToTime((uint)value) : value);
                }
            }
            return null;
        }

        /// <summary>
        /// Divides by 2^31 − 1, so int.MaxValue maps to exactly 180.0 and int.MinValue to just
        /// beyond −180; the sign of the input is kept.
        /// </summary>
        double SemicircleToDegree(int semicircles)
        {
            var k = (180.0 / (Math.Pow(2, 31) - 1));
            return semicircles * k;
        }

        /// <summary>
        /// The library's DateTime interprets the raw FIT timestamp, and GetDateTime turns it into a
        /// System.DateTime.
        /// </summary>
        System.DateTime ToTime(uint timestamp)
        {
            var t = new Dynastream.Fit.DateTime(timestamp);
            return t.GetDateTime();
        }
    }
}
