/*
 * Reads a delimited text file into a list of objects of a type the caller picks. The first line is
 * the header, and each mapping pair links a column name (first item) to a property name (second
 * item) by the column's position. Every later line is split into fields, and a new T is created.
 * Each mapped field is converted according to its property's type and assigned by reflection. The
 * separator characters come from the Settings passed to the constructor.
 */
using LanraVia.Db;
using LanraVia.Geo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

namespace LanraVia.Import
{ 
    public class CsvImporter
    {
        private ReportProgressDelegate _reportProgress;

        /// <summary>
        /// Holds the two characters the parser splits on. A new instance uses a comma between
        /// fields and a double quote around fields that contain the field separator.
        /// </summary>
        public class Settings
        {
            public char FieldSep
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return this.fieldSep; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { this.fieldSep = value; }
            }

            public char StringSep
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return this.stringSep; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { this.stringSep = value; }
            }

            char fieldSep = ',';
            char stringSep = '"';

            [MethodImpl(MethodImplOptions.NoInlining)]
            public Settings() { }
        }

        Settings _settings;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CsvImporter(ReportProgressDelegate reportprogress, Settings settings)
        {
            _reportProgress = reportprogress;
            _settings = settings;
        }

        /// <summary>
        /// The returned task is already complete because nothing is awaited, so the whole file is
        /// read and parsed first. An empty file, or one holding only a header, gives an empty list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<List<T>> ImportCsv<T>(string file, List<Tuple<string, string>> csvtoclassmappings)
        {
            var it = new List<T>();

            try
            {
                var lines = File.ReadAllLines(file);

                Dictionary<string, int> fieldmap = null;

                foreach (var ln in lines)
                {
                    var fields = new List<string>();

                    if (ln.Contains(_settings.StringSep))
                    {

                        // Field separators inside quotes are swapped for a marker before splitting
                        // and restored afterwards, and the quote characters are dropped. With the
                        // defaults, a,"b,c",d becomes a,bxxxxxxxc,d, splits into a, bxxxxxxxc and
                        // d, and the middle field turns back into b,c.
                        bool inStr = false;
                        var s2 = "";
                        string marker = "xxxxxxx";
                        foreach (var ch in ln)
                        {
                            if (ch == _settings.StringSep)
                            {
                                inStr = !inStr;
                            }
                            else if (ch == _settings.FieldSep && inStr)
                            {
                                s2 += marker;
                            }
                            else
                            {
                                s2 += ch;
                            }
                        }

                        fields = s2.Split(_settings.FieldSep).ToList();
                        for (int n = 0; n < fields.Count; n++) fields[n] = fields[n].Replace(marker, _settings.FieldSep.ToString());
                    }
                    else
                    {
                        fields = ln.Split(_settings.FieldSep).ToList();
                    }

                    // The first line only builds the map from property name to column index.
                    // Header names that are not found are skipped, and a property named in two
                    // mappings makes Dictionary.Add throw.
                    if (fieldmap == null)
                    {
                        fieldmap = new Dictionary<string, int>();

                        foreach (var map in csvtoclassmappings)
                        {
                            var i = fields.IndexOf(map.Item1);
                            if (i >= 0)
                                fieldmap.Add(map.Item2, i);
                        }
                        continue;

                    }
                    // T needs a public parameterless constructor.
                    var o1 = (T)Activator.CreateInstance(typeof(T));
                    var props = o1.GetType().GetProperties();

                    foreach (var kv in fieldmap)
                    {
                        // Each row must have more fields than the largest mapped index, or the
                        // indexer throws.
                        var p1 = props.FirstOrDefault((p) => p.Name == kv.Key);

                        // Only DateTime, int, string and double properties are filled. Other
                        // types, names with no matching property, and dates or integers that fail
                        // to parse leave the default value in place. Double fields are assigned
                        // whatever Units.StringToDouble returns.
                        if (p1?.PropertyType == typeof(DateTime))
                        {
                            if (DateTime.TryParse(fields[kv.Value], out DateTime d))
                                p1.SetValue(o1, d);
                        }
                        else if (p1?.PropertyType == typeof(int))
                        {
                            if (int.TryParse(fields[kv.Value], out int i))
                                p1.SetValue(o1, i);
                        }
                        else if (p1?.PropertyType == typeof(string))
                        {
                            p1.SetValue(o1, fields[kv.Value]);
                        }
                        else if (p1?.PropertyType == typeof(double))
                        {
                            var d1 = Units.StringToDouble(fields[kv.Value]);
                            p1.SetValue(o1, d1);
                        }

                    }

                    it.Add(o1);
                }
            }
            catch (Exception)
            {
                throw;
            }
            return it;
        }
    }
}
