// Carries the DashElement declaration of 006_Pe/src/Pe/Pe.cs while Pe.cs is out of the build; when Pe.cs joins,
// this file leaves (file and Compile line).
using System;

namespace SylaNor.Maps.Dashboard
{
/// <summary>
/// Each value is a distinct bit so that elements can be combined with |. Mouse=1 and Cursor=2 are
/// followed by Camera=8, leaving 4 unused, so new members must take a free power of two.
/// </summary>
[Flags]
public enum DashElement
{
Mouse=1,Cursor=2,Camera=8,Scale=16,Tooltip=32,NaviInstructions=64,NaviCurrent=128,Compass=256,Toolbar=512,Busy=1024,}
}
