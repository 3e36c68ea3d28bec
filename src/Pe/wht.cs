/*
 * An sh2 variant whose name adds the localized subscription text and whose ToString appends the
 * expiry text of the module assigned to it.
 */
namespace Pe
{
	public class wht : sh2
	{
		public override string Name
		{
			get {
				return mQO.HI3u(137214) + LanraVia.Localization.AppResources.TextSubscription;
			}
		}

		public override string QvArticleNo
		{
			get { return mQO.HI3u(115210); }
		}

		public override string ToString()
		{
			return Name + string.Format(mQO.HI3u(139402), YGVb().ExpiryText());
		}
	}
}
