/*
 * Plain settings objects for a diagram: DiagranSettings holds the X and Y axis modes plus two
 * flags, and CurveData describes one plotted curve through its Segment data, name, colour, size
 * and visibility. Every property only reads or writes its backing field, with no checks on the
 * values.
 */
using System;
using static System.Environment;
using HelperWeb = LanraVia.HelperWeb;
using HelperX = LanraVia.HelperX;
using static LanraVia.Extensions;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using LanraVia.Geo;

namespace LanraVia.Xy
{
	public class DiagranSettings
	{
		/// <summary>
		/// Until set, the axis modes hold their enum's zero value and both flags are false.
		/// </summary>
		XAxisMode __XAxisMode;
		YAxisMode __YAxisMode;
		bool __Y0;
		bool __Showmenu;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DiagranSettings() { }
		public XAxisMode XAxisMode { [MethodImpl(MethodImplOptions.NoInlining)] get { return __XAxisMode; } [MethodImpl(MethodImplOptions.NoInlining)] set { __XAxisMode = value; } }
		public YAxisMode YAxisMode { [MethodImpl(MethodImplOptions.NoInlining)] get { return __YAxisMode; } [MethodImpl(MethodImplOptions.NoInlining)] set { __YAxisMode = value; } }
		public bool Y0 { [MethodImpl(MethodImplOptions.NoInlining)] get { return __Y0; } [MethodImpl(MethodImplOptions.NoInlining)] set { __Y0 = value; } }
		public bool Showmenu { [MethodImpl(MethodImplOptions.NoInlining)] get { return __Showmenu; } [MethodImpl(MethodImplOptions.NoInlining)] set { __Showmenu = value; } }
	}

	public class CurveData
	{
		Segment __Data;
		string __Name;
		/// <summary>
		/// A new curve starts black, with size 50 and visible; Data and Name stay null until
		/// assigned.
		/// </summary>
		int __Color = HelperX.ColorBlack;
		int __Size = 50;
		bool __Visible = true;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CurveData() { }
		public Segment Data { [MethodImpl(MethodImplOptions.NoInlining)] get { return __Data; } [MethodImpl(MethodImplOptions.NoInlining)] set { __Data = value; } }
		public string Name { [MethodImpl(MethodImplOptions.NoInlining)] get { return __Name; } [MethodImpl(MethodImplOptions.NoInlining)] set { __Name = value; } }
		public int Color { [MethodImpl(MethodImplOptions.NoInlining)] get { return __Color; } [MethodImpl(MethodImplOptions.NoInlining)] set { __Color = value; } }
		public int Size { [MethodImpl(MethodImplOptions.NoInlining)] get { return __Size; } [MethodImpl(MethodImplOptions.NoInlining)] set { __Size = value; } }
		public bool Visible { [MethodImpl(MethodImplOptions.NoInlining)] get { return __Visible; } [MethodImpl(MethodImplOptions.NoInlining)] set { __Visible = value; } }
	}
}
