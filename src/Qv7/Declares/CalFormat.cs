namespace Qv7.Declares
{
    /// <summary>
    /// The type of a value in a BRU/KAL calibration text (key=type=value). The numbers the files use are not known
    /// from the code; these follow the order in which the reader handles them.
    /// </summary>
    public enum CalFormat
    {
        c_boolean = 1,
        c_byte = 2,
        c_integer = 3,
        c_double = 4,
        c_coord = 5,
        c_string = 6,
        c_memo = 7,
    }
}
