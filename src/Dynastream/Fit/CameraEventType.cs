/*
 * Byte-backed camera event codes running from 0 to 8 and then from 11 to 14, so a raw 9 or 10
 * casts to an unnamed value. Invalid reuses Fit's 8-bit marker.
 */
namespace Dynastream.Fit
{
    /// <summary>
    /// Implements the CameraEventType profile type.
    /// </summary>
    public enum CameraEventType : byte
    {
        VideoStart = 0,
        VideoSplit = 1,
        VideoEnd = 2,
        PhotoTaken = 3,
        VideoSecondStreamStart = 4,
        VideoSecondStreamSplit = 5,
        VideoSecondStreamEnd = 6,
        VideoSplitStart = 7,
        VideoSecondStreamSplitStart = 8,
        VideoPause = 11,
        VideoSecondStreamPause = 12,
        VideoResume = 13,
        VideoSecondStreamResume = 14,
        Invalid = Fit.UInt8Invalid
    }
} // namespace
