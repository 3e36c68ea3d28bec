/*
 * Maps a module to its product type by article number and keeps a static list of four product
 * instances. euG creates DhG, RhW, Vha, HhK, sh2 and wht in that order. It returns the first one
 * whose article number uh7.Vro matches, with the module assigned; otherwise, or for a null module,
 * it returns an Mhx.
 */
using System;
using System.Collections.Generic;

namespace Pe
{
	public class ihX
	{
		private static readonly List<bhM> products;

		public static List<bhM> Cu7()
		{
			return products;
		}

		public static bhM euG(HUC module)
		{
			if (module != null) {
				List<Type> productTypes = new List<Type>();
				// The first match wins, so the order of this list decides which product is
				// returned when several types could match.
				productTypes.Add(typeof(DhG));
				productTypes.Add(typeof(RhW));
				productTypes.Add(typeof(Vha));
				productTypes.Add(typeof(HhK));
				productTypes.Add(typeof(sh2));
				productTypes.Add(typeof(wht));
				foreach (Type productType in productTypes)
				{
					bhM product = System.Activator.CreateInstance(productType) as bhM;
					if (uh7.Vro(product.QvArticleNo, module.QvArticleNo))
					{
						product.bGVO(module);
						return product;
					}
				}
			}
			return new Mhx();
		}

		static ihX() {
			List<bhM> list = new List<bhM>();
			list.Add(new Vha());
			list.Add(new sh2());
			list.Add(new HhK());
			list.Add(new wht());
			products = list;
		}
	}
}
