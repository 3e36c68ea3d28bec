using System;

namespace LanraVia.Db
{
    /// <summary>
    /// A shape of a drawing.
    /// </summary>
    public class DrawingEntity : IMark
    {
        public int Id { get; set; }
        public int IdCat { get; set; }
        public bool Deleted { get; set; }
        public string Name { get; set; }
        public string Info { get; set; }
        public int Flags { get; set; }
        public DateTime Modified { get; set; }
        public DateTime Created { get; set; }
        public string Source { get; set; }
        public string Summary { get; set; }
        public bool Visible { get; set; } = true;
        public bool Selected { get; set; }
        public int Rating { get; set; }
        public int Layer { get; set; }
        public Links Links { get; set; }
        public DateTime DatetimeLocal => Modified.ToLocalTime();
        /// <summary>The shape's points.</summary>
        public LanraVia.Geo.Segment Segment { get; set; }
        /// <summary>Line colour (0xAARRGGBB) and width (percent).</summary>
        public int Color1 { get; set; }
        public int Size1 { get; set; }

        public IMark Clone
        {
            get
            {
                var c = (DrawingEntity)MemberwiseClone();
                c.Id = 0;
                c.IdCat = 0;
                return c;
            }
        }
    }
}
