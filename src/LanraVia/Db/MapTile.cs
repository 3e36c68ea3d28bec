/*
 * Stores one tile's bytes as a SQLite row with an auto-increment Id and separately indexed Z, X
 * and Y columns, and formats those coordinates as text.
 */
using System.Xml.Serialization;
using SQLite;

namespace LanraVia.Db
{
    public class MapTile
    {
        /// <summary>
        ///  Returns the string representation for the Tile
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // For example Z=3, X=5, Y=2 yields "z:3 x:5 y:2".
            return string.Format("z:{0} x:{1} y:{2}", Z, X, Y);
        }

        #region QvX
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        [Indexed]
        public int Z { get; set; }
        [Indexed]
        public int X { get; set; }
        [Indexed]
        public int Y { get; set; }
        public byte[] Tile { get; set; }
        #endregion
    }
}
