/*
 * A DhG product: Uu1 builds a single-use HUC module that lasts 25 days from its creation time. Uu1
 * throws once that period plus one day has passed. ToString appends the expiry text of the module
 * set through bGVO.
 */
using System;

namespace Pe
{
	public class DhG : sh2
	{
		public static HUC Uu1(int number, System.DateTime created)
		{
			HUC module = new HUC
			{
				QvArticleNo = mQO.HI3u(115272),
				Serial = string.Concat(mQO.HI3u(139210), number, mQO.HI3u(139238)),
				Created = created,
				MaxUsage = 1,
				UsageDays = 25
			};

			// For example, a module created ten days ago passes this check, while one created 27
			// days ago throws.
			if (created.AddDays(module.UsageDays + 1) < System.DateTime.Now) {
				throw new System.Exception(mQO.HI3u(139246));
			}
			return module;
		}

		public override string Name
		{
			get {
				return mQO.HI3u(115760);
			}
		}

		public override string QvArticleNo
		{
			get {
				return mQO.HI3u(115272);
			}
		}

		public override string ToString()
		{
			return Name + string.Format(mQO.HI3u(139402), YGVb().ExpiryText());
		}
	}
}
