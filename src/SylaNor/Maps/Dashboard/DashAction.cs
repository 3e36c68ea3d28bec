namespace SylaNor.Maps.Dashboard
{
    /// <summary>What a message to the camera panel carries: the frame rate text, or the camera's angles and level.</summary>
    public enum DashAction
    {
        FPS,
        CAMERA,
    }
}
