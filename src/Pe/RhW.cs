/*
 * A product with a fixed name, article number and WGVS text. Both QGVL overloads return false, so
 * it allows no name or feature, and it only stores the module passed to bGVO.
 */
namespace Pe
{
	public class RhW : bhM
	{
		private HUC module;

		public string Name
		{
			get { return mQO.HI3u(137338); }
		}

		public string QvArticleNo
		{
			get { return mQO.HI3u(118372); }
		}

		public string WGVS()
		{
			return mQO.HI3u(139182);
		}

		public HUC YGVb()
		{
			return module;
		}

		public void bGVO(HUC value)
		{
			module = value;
		}

		public bool QGVL(string name)
		{
			return false;
		}

		public bool QGVL(ShN feature)
		{
			return false;
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
