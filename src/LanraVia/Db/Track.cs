/*
 * Maps one track's header to a sqlite-net row; its points are stored elsewhere. Links and
 * Statistics are ignored objects kept in LinksXml and StatisticsXml, which convert on every
 * access. Clone gives a shallow copy without Id or category.
 */
using System;
using SQLite;
using LanraVia.Db.Statistic;

namespace LanraVia.Db
{
    /// <summary>
    /// A track, a row of the table Track (sqlite-net record named after its table); its points are rows of Trackpoint with IdParent = Id.
    /// </summary>
    public class Track : IMark, IMarkStyle, IStatistic
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        [Indexed]
        public int IdCat { get; set; }
        [Indexed]
        public bool Deleted { get; set; }
        [Indexed]
        public string Name { get; set; }
        public string Info { get; set; }
        public int Flags { get; set; }
        public DateTime Modified { get; set; }
        public DateTime Created { get; set; }
        public string Source { get; set; }
        public string Summary { get; set; }
        public bool Visible { get; set; } = true;
        public int Rating { get; set; }
        public int Layer { get; set; }
        public string LinksXml { get; set; }
        [Ignore]
        public bool Selected { get; set; }
        [Ignore]
        public Links Links
        {
            // Each get calls Links.Create on LinksXml, so changes to the returned object persist
            // only once it is assigned back; null stores null.
            get { return Links.Create(LinksXml); }
            set { LinksXml = value?.ToXml(); }
        }
        public int Color1 { get; set; }
        public int Color2 { get; set; }
        public int Size1 { get; set; } = 100;
        public int Size2 { get; set; } = 100;
        public string Symbol { get; set; }
        public int Flagstyle { get; set; }
        [Ignore]
        public MarkStyleEx MarkStyleEx { get; set; } = new MarkStyleEx();
        public double LengthMeters { get; set; }
        public double DurationSeconds { get; set; }
        public DateTime StartTime { get; set; }
        public int CountPoints { get; set; }
        /// <summary>Extended statistics, kept in the column StatisticsXml.</summary>
        [Ignore]
        public Statistics Statistics { get; set; } = new Statistics();
        public string StatisticsXml
        {
            // Serialised on every read, so the saved column follows the current Statistics.
            get { return HelperX.SerialiseXmlString(Statistics, out _); }
            // An empty column, or a null deserialisation result, gives a fresh empty Statistics
            // instead of null.
            set { Statistics = (string.IsNullOrEmpty(value) ? null : HelperX.DeserialiseXmlString<Statistics>(value, out _)) ?? new Statistics(); }
        }
        [Ignore]
        public IMark Clone
        {
            get
            {
                // Statistics and MarkStyleEx are shared with the original, not copied, and only Id
                // and IdCat are cleared.
                var c = (Track)MemberwiseClone();
                c.Id = 0;
                c.IdCat = 0;
                return c;
            }
        }
        [Ignore]
        public DateTime DatetimeLocal => StartTime.ToLocalTime();
    }
}
