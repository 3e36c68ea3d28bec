namespace Dynastream.Fit
{
    /// <summary>
    /// Implements the ActivityType profile type.
    /// </summary>
    public enum ActivityType : byte
    {
        Generic = 0,
        Running = 1,
        Cycling = 2,
        Transition = 3, // Mulit-sport transition
        FitnessEquipment = 4,
        Swimming = 5,
        Walking = 6,
        /// <summary>
        /// 7 is unassigned, so a byte value of 7 matches no name.
        /// </summary>
        Sedentary = 8,
        All = 254, // All is for goals only to include all sports.
        Invalid = Fit.UInt8Invalid
    }
} // namespace
