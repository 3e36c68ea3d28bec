/*
 * Extends MapItem with mark-style settings (two colors, two sizes, a symbol and a flag style), a
 * search job and a cache tile size. The constructor seeds defaults for flags, flag style, first
 * size and layer, and sets Url to an empty string.
 */
using System;
using System.Xml.Serialization;
using LanraVia.Db;
using SQLite;

using LanraVia.Portal;

namespace LanraVia.Db
{
    public class OnlinePoiMapItem_old : MapItem, IMarkStyle
    {


        public OnlinePoiMapItem_old()
        {
            // The unchecked cast is needed because 0x80000100 exceeds int.MaxValue; it keeps the
            // bit pattern, so Flags becomes a negative int.
            Flags = unchecked((int)0x80000100);
            Flagstyle = 2;
            Size1 = 150;
            Layer = 20;
            Url = "";
        }

        public SearchJob SearchJob { get; set; }


        /// <summary>
        /// Starts at 1 unless a caller assigns another value.
        /// </summary>
        public float CacheTileSizeDegrees { get; set; } = 1f;


        public int Color1
        {
            get; set;
        }
        public int Color2
        {
            get; set;
        }
        public int Size1
        {
            get; set;
        }
        public int Size2
        {
            get; set;
        }
        public string Symbol
        {
            get; set;
        }
        public int Flagstyle
        {
            get; set;
        }


        /// <summary>
        /// Ignore keeps this object out of the SQLite table mapping.
        /// </summary>
        [Ignore]
        public MarkStyleEx MarkStyleEx { get; set; }


    }

}
