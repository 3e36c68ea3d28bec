// Replaces the Garmin FIT SDK (Dynastream.Fit), which no registry serves: how Decode.Read treats the file header.
namespace Dynastream.Fit
{
    public enum DecodeMode
    {
        /// <summary>The header must carry the ".FIT" signature.</summary>
        Normal,
        /// <summary>The header is not checked; only its length (byte 0, else 14) is skipped.</summary>
        InvalidHeader
    }
}
