/*
 * The base product, which allows any name or feature that is not on its exclusion lists.
 * Subclasses replace Name and QvArticleNo, and sh2 also overrides both QGVL overloads to allow
 * everything.
 */
using System;
using System.Collections.Generic;

namespace Pe
{
	public class Vha : bhM
	{
		/// <summary>
		/// Set by bGVO and read back through YGVb; it stays null until a module is assigned.
		/// </summary>
		private HUC module;

		private readonly List<string> excludedNames;

		private readonly List<ShN> excludedFeatures;

		public virtual string Name
		{
			get {
				return mQO.HI3u(137084);
			}
		}

		public virtual string QvArticleNo
		{
			get {
				return mQO.HI3u(115424);
			}
		}

		public string WGVS()
		{
			return mQO.HI3u(139442);
		}

		public HUC YGVb()
		{
			return module;
		}

		public void bGVO(HUC value)
		{
			module = value;
		}

		private List<string> GetExcludedNames()
		{
			return excludedNames;
		}

		public virtual bool QGVL(string name)
		{
			// The constructor leaves this list empty, so every name is allowed unless a subclass
			// changes that.
			return !GetExcludedNames().Contains(name);
		}

		private List<ShN> GetExcludedFeatures()
		{
			return excludedFeatures;
		}

		public virtual bool QGVL(ShN feature)
		{
			// For example, QGVL(ShN.RouteOptimization) returns false, and any other feature
			// returns true.
			return !GetExcludedFeatures().Contains(feature);
		}

		public override string ToString()
		{
			return Name;
		}

		public Vha()
		{
			excludedNames = new List<string>();
			List<ShN> features = new List<ShN>();
			features.Add(ShN.RouteOptimization);
			excludedFeatures = features;
		}
	}
}
