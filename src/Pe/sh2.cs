/*
 * A Vha variant with its own name and article number that allows every name and feature, ignoring
 * the exclusion lists.
 */
namespace Pe
{
	public class sh2 : Vha
	{
		public override string Name
		{
			get { return mQO.HI3u(137126); }
		}

		public override string QvArticleNo
		{
			get { return mQO.HI3u(115568); }
		}

		public override bool QGVL(string name)
		{
			return true;
		}

		public override bool QGVL(ShN feature)
		{
			return true;
		}
	}
}
