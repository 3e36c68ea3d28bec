namespace LanraVia.Xy
{
    /// <summary>What a diagram's Y axis shows.</summary>
    public enum YAxisMode
    {
        Altitude,
        Speed
    }
}
