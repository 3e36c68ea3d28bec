// Carries the PanelAllign declaration of 006_Pe/src/Pe/Pe.cs while Pe.cs is out of the build (as DashElement.cs
// does); when Pe.cs joins, this file leaves (file and Compile line).
using System;

namespace SylaNor.Maps.Dashboard
{
/// <summary>
/// Bit flags: a top/right anchor combines with sizing and text-alignment bits. An unset Top or
/// Right bit is the only way to express bottom or left.
/// </summary>
[Flags]
public enum PanelAllign
{
Top=1,Right=2,DynamicWidth=4,DynamicHeight=8,CenterTextHorizontally=16,CenterTextVertically=32,AllignTextBottom=64,CenterHorizontally=128,}
}
