/*
 * Empty class holding only a parameterless constructor.
 */
namespace SylaNor.Maps.Source.Raster.Ecw
{
    public class Test
    {
        public Test()
        {
        }
    }
}
