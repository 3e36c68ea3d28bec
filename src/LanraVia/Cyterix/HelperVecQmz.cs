/*
 * Enumerates a sequence of Line items and counts them in a local variable; a null sequence is
 * skipped.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace LanraVia.Cyterix
{
	public class HelperVecQmz
	{
		#region Debug Print
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DebugPrint(IEnumerable<Line> lines)
		{
			if (lines != null)
			{
				int count = 0;
				foreach (var line in lines)
				{
					count++;
				}
			}
		}
		#endregion
	}
}
