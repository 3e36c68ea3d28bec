/*
 * The fallback product that ihX.euG returns when no product's article number matches. It has an
 * empty article number, both QGVL overloads return false, and it only holds the module it is
 * given.
 */
namespace Pe
{
	public class Mhx : bhM
	{
		private HUC module;

		public string Name
		{
			get { return mQO.HI3u(139418); }
		}

		public string QvArticleNo
		{
			get { return string.Empty; }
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

		public virtual bool QGVL(string name)
		{
			return false;
		}

		public virtual bool QGVL(ShN feature)
		{
			return false;
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
