/*
 * Defines a callback that reports a status change as one text string.
 */
namespace LanraVia.NetDrop
{
    public delegate void StatusChangedDelegate(string status);
}
