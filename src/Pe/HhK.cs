/*
 * A Vha variant whose name adds the localized subscription text and whose ToString appends the
 * expiry text of the module assigned through bGVO.
 */
namespace Pe
{
	public class HhK : Vha
	{
		public override string Name
		{
			get {
				return mQO.HI3u(137170) + LanraVia.Localization.AppResources.TextSubscription;
			}
		}

		public override string QvArticleNo
		{
			get { return mQO.HI3u(115194); }
		}

		public override string ToString()
		{
			return Name + string.Format(mQO.HI3u(139402), YGVb().ExpiryText());
		}
	}
}
