/*
 * Answers licence and module questions for an account and holds a fixed catalog of article
 * entries. Ar5 is the central check: an article on the special list is allowed at once; otherwise
 * the account's licence list rr6 is searched, and the entry found must pass the activation,
 * usability and product checks. hrA builds on Ar5 for one fixed article. Article numbers are
 * compared through Vro, which accepts exact equality or, for strings of six or more characters, a
 * prefix in either direction. The catalog is built on first use and cached in a static field, and
 * Prh, Xrr and hru search it in list order, so the first matching entry wins. The other methods
 * map shop status text to ShopStatus, merge licence lists by serial, pick a licence for a set of
 * products and map article numbers to related ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using LanraVia;
using LanraVia.Localization;
using LanraVia.Navi;
using LanraVia.Navi.Profiles;
using LanraVia.Search;
using QvxAppShared;
using QvxUserShared;
using static QvxUserShared.User;

namespace Pe
{
    /// <summary>
    /// All state is static and shared by every caller. Prh, irS and Xri hand out the cached catalog
    /// objects themselves, so a caller that changes one of those entries changes it for every later
    /// lookup.
    /// </summary>
    internal static class uh7
    {
        /// <summary>
        /// Filled once in the static constructor with two article numbers. irG tests membership
        /// with exact string equality, not with the prefix rule of Vro, so a longer or shorter
        /// variant of one of these numbers does not count as special.
        /// </summary>
        private static List<string> specialLicenseArticles;

        // Sortierung entsprechend dem SrI-Wert
        private static List<HUC> articleCatalog;

        /// <summary>
        /// Each comparison uses string equality, which is exact and case-sensitive. Null, different
        /// casing, surrounding spaces or any other text all fall through to ShopStatus.unknown, so
        /// the method never throws and never returns null.
        /// </summary>
        public static ShopStatus qrq(string statusText)
        {
            if (statusText == mQO.HI3u(115290))
            {
                return ShopStatus.Ordered;
            }
            if (statusText == mQO.HI3u(115328))
            {
                return ShopStatus.Payed;
            }
            if (statusText == mQO.HI3u(115348))
            {
                return ShopStatus.Storno;
            }
            if (statusText == mQO.HI3u(115308))
            {
                return ShopStatus.Imported;
            }
            if (statusText == mQO.HI3u(115364))
            {
                return ShopStatus.Locked;
            }
            return ShopStatus.unknown;
        }

        /// <summary>
        /// The checks run in a fixed order, and the first failure decides the reason returned.
        /// Example: an account whose matching licence is both not activated and not usable gets
        /// ModuleNotActivated, because that test comes first. When irG succeeds, neither account
        /// nor product is read, so the early return happens before either object is touched.
        /// </summary>
        internal static ModuleUsageAllowed Ar5(string articleNo, chd account, bhM product)
        {
            // ausreichendes Sonderlizenzrecht muss vorliegen
            if (irG(articleNo))
            {
                return ModuleUsageAllowed.Yes;
            }

            // Find returns the first licence in rr6 order that matches by prefix and has a finished order
            // and is not expired. The activation and readiness checks below look at that one entry only.
            // A later matching entry that is activated and ready is not considered.
            HUC hUC = account.rr6.Find((HUC h) => Vro(h.QvArticleNo, articleNo) && h.IsOrderFinished() && !h.Is2_Expired());
            // Null here means no entry in rr6 passed all three conditions of the Find. An account
            // whose entries all exist but are expired or unfinished gets the same result as an
            // account with no entry at all.
            if (hUC == null)
            {
                return ModuleUsageAllowed.NoLicenseForModuleFound;
            }
            // Is5_NotActivated being true means the found licence is reported as not activated. The sense of
            // the test is inverted compared with the IsUsable check below.
            if (hUC.Is5_NotActivated())
            {
                return ModuleUsageAllowed.ModuleNotActivated;
            }
            if (!hUC.IsUsable())
            {
                return ModuleUsageAllowed.ModuleNotReadyToUse;
            }
            // This last gate is independent of the account. A licence that passes every account
            // check can still be refused by the product object passed in, for example the current
            // version that hrA supplies.
            if (!product.QGVL(articleNo))
            {
                return ModuleUsageAllowed.DeniedByActualVersion;
            }
            return ModuleUsageAllowed.Yes;
        }

        /// <summary>
        /// Returns true only when au0 is exactly 12 or 1 and Ar5 grants one fixed article for the
        /// running version. Example: with au0 = 5 the method returns false at once and never looks
        /// at the licence list. With au0 = 1 the answer depends entirely on Ar5.
        /// </summary>
        internal static bool hrA(chd account)
        {
            if (account.au0 != 12 && account.au0 != 1)
            {
                return false;
            }
            // QvxApp.ActualVersion is passed as the product, so the version gate inside Ar5 is
            // applied against the running application rather than a caller-chosen product. The
            // fixed article here is the first group-1 entry of the catalog.
            if (Ar5(mQO.HI3u(115380), account, QvxApp.ActualVersion) != ModuleUsageAllowed.Yes)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Merges updates into target, keyed on Serial. New serials are added as the same object
        /// instances. Known serials copy only MaxUsage, UsageDays and OrderStatus onto the existing entry, and
        /// every other field of the existing entry stays as it was. A null updates list does
        /// nothing. Target must not be null.
        /// </summary>
        internal static void lr4(List<HUC> target, List<HUC> updates)
        {
            if (updates == null)
            {
                return;
            }
            foreach (HUC i in updates)
            {
                // Find returns the first entry with an equal Serial. If target already holds two
                // entries with one serial, only the first is ever updated. If updates holds one
                // serial twice, the first occurrence is added as an object, and the second then
                // copies its three fields onto that same added object.
                HUC hUC = target.Find((HUC h) => h.Serial == i.Serial);
                if (hUC == null)
                {
                    // Because the update object itself is stored, later changes made through the
                    // updates list are visible in target, and the reverse holds too.
                    target.Add(i);
                }
                else
                {
                    // Only these three fields are copied. Anything else that differs in the
                    // update, such as article number or activation state, is dropped for serials
                    // already present.
                    hUC.MaxUsage = i.MaxUsage;
                    hUC.UsageDays = i.UsageDays;
                    hUC.OrderStatus = i.OrderStatus;
                }
            }
        }

        /// <summary>
        /// Returns null when rr6 is null or no candidate product has a usable licence. The
        /// candidate list always starts with a new DhG, and the products from ihX.Cu7 are appended
        /// only when xuy is set on the account.
        /// </summary>
        internal static HUC prU(chd account)
        {
            HUC result = null;
            if (account.rr6 != null)
            {
                List<bhM> orgAndReg = new List<bhM>
                {
                    new DhG()
                };
                if (account.xuy)
                {
                    orgAndReg.AddRange(ihX.Cu7());
                }
                // Every candidate is checked, and result is overwritten on each match, so the last
                // matching product in the list wins, not the first. Example: if DhG matches
                // licence A and a later product from Cu7 matches licence B, B is returned.
                foreach (bhM license in orgAndReg)
                {
                    // Only IsUsable and the Vro article match are tested. Unlike Ar5, there is no
                    // order-finished or expiry condition here. Within rr6 the first qualifying
                    // entry for each product is taken.
                    HUC hUC = account.rr6.Find((HUC h) => h.IsUsable() && Vro(h.QvArticleNo, license.QvArticleNo));
                    if (hUC != null)
                    {
                        result = hUC;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// A symmetric relation used by every article lookup in this class, so Vro(a, b) always
        /// equals Vro(b, a). Null or empty on either side is never a match.
        /// </summary>
        internal static bool Vro(this string first, string second)
        {
            if (string.IsNullOrEmpty(first) || string.IsNullOrEmpty(second))
            {
                return false;
            }
            // Exact equality is tested before the length rule, so short numbers can still match
            // themselves. Example: "ABCDE" against "ABCDE" is true, though both are under six
            // characters.
            if (first == second)
            {
                return true;
            }
            // Below six characters only exact equality counts. Example: "ABC" against "ABCDEF" is
            // false, because the length test rejects the pair before any prefix comparison.
            if (first.Length < 6 || second.Length < 6)
            {
                return false;
            }
            // Either string may be the prefix of the other. Example: "ABCDEF" and "ABCDEFGH" match
            // in both argument orders. This lets article numbers with extra trailing characters
            // map onto a shorter catalog entry.
            if (first.StartsWithCaseInvariant(second))
            {
                return true;
            }
            if (second.StartsWithCaseInvariant(first))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only country and city are mapped; every other eWhere value returns null. The result can
        /// also be null if Prh finds no catalog entry for the article.
        /// </summary>
        internal static HUC irS(SearchParameter.eWhere where)
        {
            switch (where)
            {
                case SearchParameter.eWhere.country:
                    {
                        return Prh(mQO.HI3u(115242));
                    }
                case SearchParameter.eWhere.city:
                    {
                        return Prh(mQO.HI3u(115226));
                    }
            }
            return null;
        }

        /// <summary>
        /// Returns null for any engine other than Fast, OSRM and Backend. Fast with
        /// NoTurnRestrictions and OSRM both need only the article irS uses for country. Fast
        /// without that option and Backend need the city article and the country article, in that
        /// order. A list item is null if Prh finds no catalog entry.
        /// </summary>
        internal static List<HUC> Xri(Profile profile)
        {
            switch (profile.Engine)
            {
                case OptionFlags.Fast:
                    if (profile.HasOption(MoreOptionFlags.NoTurnRestrictions))
                    {
                        return new List<HUC>
                        {
                            Prh(mQO.HI3u(115242))
                        };
                    }
                    return new List<HUC>
                    {
                        Prh(mQO.HI3u(115226)),
                        Prh(mQO.HI3u(115242))
                    };
                case OptionFlags.OSRM:
                    return new List<HUC>
                    {
                        Prh(mQO.HI3u(115242))
                    };
                case OptionFlags.Backend:
                    return new List<HUC>
                    {
                        Prh(mQO.HI3u(115226)),
                        Prh(mQO.HI3u(115242))
                    };
            }
            return null;
        }

        /// <summary>
        /// Returns the first match of a fixed pattern, or an empty string when nothing matches,
        /// since Match.Value is empty for a failed match. Regex.Match throws ArgumentNullException
        /// when text is null.
        /// </summary>
        public static string crs(string text)
        {
            string pattern = mQO.HI3u(115396);
            return Regex.Match(text, pattern).Value;
        }

        /// <summary>
        /// Returns the first catalog entry, in list order, that matches under Vro. Group-0 entries
        /// come first, so they shadow later entries with the same or a prefix-related article
        /// number. Example: the article number built from key 118372 appears in group 0 and again
        /// in group 1, and Prh returns the group-0 object.
        /// </summary>
        internal static HUC Prh(string articleNo)
        {
            return GetArticleCatalog().Find((HUC h) => Vro(articleNo, h.QvArticleNo));
        }

        /// <summary>
        /// Uses the same first-match search as Prh and returns an empty string instead of null when
        /// nothing is found. For the subscription entries the name includes the appended
        /// subscription text.
        /// </summary>
        internal static string Xrr(string articleNo)
        {
            HUC hUC = GetArticleCatalog().Find((HUC h) => Vro(articleNo, h.QvArticleNo));
            if (hUC == null)
            {
                return "";
            }
            return hUC.Name;
        }

        /// <summary>
        /// The sort group is part of the Find predicate, so earlier entries from other groups are
        /// skipped rather than ending the search. Example: for the article with key 118372, the
        /// group-0 entry is passed over and the later group-1 entry makes the result true.
        /// </summary>
        internal static bool hru(string articleNo)
        {
            return GetArticleCatalog().Find((HUC h) => Vro(articleNo, h.QvArticleNo) && h.SrI == 1) != null;
        }

        /// <summary>
        /// Extension method on string. It uses exact List.Contains equality, so it matches none of
        /// the prefix variants that Vro would accept.
        /// </summary>
        internal static bool irG(this string articleNo)
        {
            return specialLicenseArticles.Contains(articleNo);
        }

        /// <summary>
        /// Compares exactly, not through Vro, and resolves one level only. Example: the two
        /// articles in the second-to-last branch map to the two keys 115488 and 115504, and each of
        /// those has its own seven-item list, but that list is not expanded here. Any other value,
        /// including null, gives a new empty list, never null.
        /// </summary>
        public static List<string> ir7(string articleNo)
        {
            if (articleNo == mQO.HI3u(115226))
            {
                return new List<string>
                {
                    mQO.HI3u(115242)
                };
            }
            if (articleNo == mQO.HI3u(115424))
            {
                return new List<string>
                {
                    mQO.HI3u(115568)
                };
            }
            if (articleNo == mQO.HI3u(115440))
            {
                return new List<string>
                {
                    mQO.HI3u(115584)
                };
            }
            if (articleNo == mQO.HI3u(115456))
            {
                return new List<string>
                {
                    mQO.HI3u(115600)
                };
            }
            if (articleNo == mQO.HI3u(115472))
            {
                return new List<string>
                {
                    mQO.HI3u(115616),
                    mQO.HI3u(115632)
                };
            }
            if (articleNo == mQO.HI3u(115488) || articleNo == mQO.HI3u(115504))
            {
                return new List<string>
                {
                    mQO.HI3u(115648),
                    mQO.HI3u(115664),
                    mQO.HI3u(115680),
                    mQO.HI3u(115696),
                    mQO.HI3u(115712),
                    mQO.HI3u(115728),
                    mQO.HI3u(115744)
                };
            }
            // Both articles in this branch return the two keys that the branch above maps to the
            // seven-item list. A caller that wants the full set must call again for each result.
            if (articleNo == mQO.HI3u(115520) || articleNo == mQO.HI3u(115536))
            {
                return new List<string>
                {
                    mQO.HI3u(115488),
                    mQO.HI3u(115504)
                };
            }
            if (articleNo == mQO.HI3u(115552))
            {
                return new List<string>
                {
                    mQO.HI3u(115424),
                    mQO.HI3u(115568)
                };
            }
            return new List<string>();
        }

        /// <summary>
        /// Returns a single related article for only two inputs, and agrees with the first element
        /// ir7 returns for them. Null or any other value gives string.Empty.
        /// </summary>
        public static string krF(string articleNo)
        {
            if (articleNo != null)
            {
                // The nested test is inverted: the else branch handles the first article and
                // returns its partner, while the inner if handles the second one.
                if (!(articleNo == mQO.HI3u(115226)))
                {
                    if (articleNo == mQO.HI3u(115424))
                    {
                        return mQO.HI3u(115568);
                    }
                }
                else
                {
                    return mQO.HI3u(115242);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Builds the list on the first call and returns the same instance on every later call. The
        /// order is all group-0 entries, then group 1, then group 2. Every lookup in this class
        /// uses List.Find, so that order decides which entry wins when several match under Vro.
        /// </summary>
        private static List<HUC> GetArticleCatalog()
        {
            // The field stays null until the complete list is assigned at the end. An exception
            // thrown part-way through the build therefore leaves no partial catalog, and the next
            // call starts again from scratch.
            if (articleCatalog == null)
            {
                List<HUC> list = new List<HUC>();
                list.Add(CreateArticle(0, mQO.HI3u(115272), mQO.HI3u(115760)));
                list.Add(CreateArticle(0, mQO.HI3u(115808), mQO.HI3u(115824)));
                list.Add(CreateArticle(0, mQO.HI3u(115918), mQO.HI3u(115934)));
                list.Add(CreateArticle(0, mQO.HI3u(116002), mQO.HI3u(116018)));
                list.Add(CreateArticle(0, mQO.HI3u(116052), mQO.HI3u(116068)));
                list.Add(CreateArticle(0, mQO.HI3u(116130), mQO.HI3u(116146)));
                list.Add(CreateArticle(0, mQO.HI3u(116210), mQO.HI3u(116226)));
                list.Add(CreateArticle(0, mQO.HI3u(116268), mQO.HI3u(116284)));
                list.Add(CreateArticle(0, mQO.HI3u(116340), mQO.HI3u(116356)));
                list.Add(CreateArticle(0, mQO.HI3u(116410), mQO.HI3u(116426)));
                list.Add(CreateArticle(0, mQO.HI3u(116476), mQO.HI3u(116492)));
                list.Add(CreateArticle(0, mQO.HI3u(116550), mQO.HI3u(116566)));
                list.Add(CreateArticle(0, mQO.HI3u(116602), mQO.HI3u(116618)));
                list.Add(CreateArticle(0, mQO.HI3u(116668), mQO.HI3u(116684)));
                list.Add(CreateArticle(0, mQO.HI3u(116732), mQO.HI3u(116748)));
                list.Add(CreateArticle(0, mQO.HI3u(116792), mQO.HI3u(116808)));
                list.Add(CreateArticle(0, mQO.HI3u(116860), mQO.HI3u(116876)));
                list.Add(CreateArticle(0, mQO.HI3u(116924), mQO.HI3u(116940)));
                list.Add(CreateArticle(0, mQO.HI3u(116986), mQO.HI3u(117002)));
                list.Add(CreateArticle(0, mQO.HI3u(117042), mQO.HI3u(117058)));
                list.Add(CreateArticle(0, mQO.HI3u(117098), mQO.HI3u(117114)));
                list.Add(CreateArticle(0, mQO.HI3u(117154), mQO.HI3u(117170)));
                list.Add(CreateArticle(0, mQO.HI3u(117220), mQO.HI3u(117236)));
                list.Add(CreateArticle(0, mQO.HI3u(117282), mQO.HI3u(117298)));
                list.Add(CreateArticle(0, mQO.HI3u(117362), mQO.HI3u(117378)));
                list.Add(CreateArticle(0, mQO.HI3u(117432), mQO.HI3u(117448)));
                list.Add(CreateArticle(0, mQO.HI3u(117480), mQO.HI3u(117496)));
                list.Add(CreateArticle(0, mQO.HI3u(117534), mQO.HI3u(117550)));
                list.Add(CreateArticle(0, mQO.HI3u(117592), mQO.HI3u(117608)));
                list.Add(CreateArticle(0, mQO.HI3u(117656), mQO.HI3u(117672)));
                list.Add(CreateArticle(0, mQO.HI3u(117722), mQO.HI3u(117738)));
                list.Add(CreateArticle(0, mQO.HI3u(117774), mQO.HI3u(117790)));
                // These two entries carry the articles that ir7 returns for its fifth branch, so
                // lookups on that result find them in group 0.
                list.Add(CreateArticle(0, mQO.HI3u(115616), mQO.HI3u(117846)));
                list.Add(CreateArticle(0, mQO.HI3u(115632), mQO.HI3u(117894)));
                list.Add(CreateArticle(0, mQO.HI3u(117942), mQO.HI3u(117958)));
                list.Add(CreateArticle(0, mQO.HI3u(118000), mQO.HI3u(118016)));
                list.Add(CreateArticle(0, mQO.HI3u(118058), mQO.HI3u(118074)));
                list.Add(CreateArticle(0, mQO.HI3u(118154), mQO.HI3u(118170)));
                list.Add(CreateArticle(0, mQO.HI3u(118214), mQO.HI3u(118230)));
                list.Add(CreateArticle(0, mQO.HI3u(118274), mQO.HI3u(118290)));
                // Its article key also appears as the last group-1 entry, under a different name
                // key. Prh and Xrr stop at this group-0 entry, while hru skips it and reaches the
                // later one.
                list.Add(CreateArticle(0, mQO.HI3u(118372), mQO.HI3u(118388)));
                list.Add(CreateArticle(0, mQO.HI3u(118438), mQO.HI3u(118454)));
                list.Add(CreateArticle(0, mQO.HI3u(118508), mQO.HI3u(118524)));
                list.Add(CreateArticle(0, mQO.HI3u(118562), mQO.HI3u(118578)));
                list.Add(CreateArticle(0, mQO.HI3u(118632), mQO.HI3u(118648)));
                list.Add(CreateArticle(0, mQO.HI3u(118682), mQO.HI3u(118698)));
                // The first group-1 entry carries the article that hrA passes to Ar5.
                list.Add(CreateArticle(1, mQO.HI3u(115380), mQO.HI3u(118752)));
                list.Add(CreateArticle(1, mQO.HI3u(118782), mQO.HI3u(118798)));
                list.Add(CreateArticle(1, mQO.HI3u(118868), mQO.HI3u(118884)));
                list.Add(CreateArticle(1, mQO.HI3u(118964), mQO.HI3u(118980)));
                list.Add(CreateArticle(1, mQO.HI3u(119100), mQO.HI3u(119116)));
                list.Add(CreateArticle(1, mQO.HI3u(119164), mQO.HI3u(119180)));
                list.Add(CreateArticle(1, mQO.HI3u(119224), mQO.HI3u(119240)));
                list.Add(CreateArticle(1, mQO.HI3u(119284), mQO.HI3u(119300)));
                list.Add(CreateArticle(1, mQO.HI3u(119358), mQO.HI3u(119374)));
                list.Add(CreateArticle(1, mQO.HI3u(119432), mQO.HI3u(119448)));
                list.Add(CreateArticle(1, mQO.HI3u(119522), mQO.HI3u(119538)));
                list.Add(CreateArticle(1, mQO.HI3u(119612), mQO.HI3u(119628)));
                list.Add(CreateArticle(1, mQO.HI3u(119682), mQO.HI3u(119698)));
                list.Add(CreateArticle(1, mQO.HI3u(119768), mQO.HI3u(119784)));
                list.Add(CreateArticle(1, mQO.HI3u(119838), mQO.HI3u(119854)));
                list.Add(CreateArticle(1, mQO.HI3u(119924), mQO.HI3u(119940)));
                list.Add(CreateArticle(1, mQO.HI3u(119994), mQO.HI3u(120010)));
                list.Add(CreateArticle(1, mQO.HI3u(120084), mQO.HI3u(120100)));
                list.Add(CreateArticle(1, mQO.HI3u(120154), mQO.HI3u(120170)));
                list.Add(CreateArticle(1, mQO.HI3u(120244), mQO.HI3u(120260)));
                list.Add(CreateArticle(1, mQO.HI3u(120296), mQO.HI3u(120312)));
                list.Add(CreateArticle(1, mQO.HI3u(120348), mQO.HI3u(120364)));
                list.Add(CreateArticle(1, mQO.HI3u(120396), mQO.HI3u(120412)));
                list.Add(CreateArticle(1, mQO.HI3u(120444), mQO.HI3u(120460)));
                list.Add(CreateArticle(1, mQO.HI3u(120510), mQO.HI3u(120526)));
                list.Add(CreateArticle(1, mQO.HI3u(120576), mQO.HI3u(120592)));
                list.Add(CreateArticle(1, mQO.HI3u(120638), mQO.HI3u(120654)));
                list.Add(CreateArticle(1, mQO.HI3u(120700), mQO.HI3u(120716)));
                list.Add(CreateArticle(1, mQO.HI3u(120756), mQO.HI3u(120772)));
                list.Add(CreateArticle(1, mQO.HI3u(120812), mQO.HI3u(120828)));
                list.Add(CreateArticle(1, mQO.HI3u(120864), mQO.HI3u(120880)));
                list.Add(CreateArticle(1, mQO.HI3u(120916), mQO.HI3u(120932)));
                list.Add(CreateArticle(1, mQO.HI3u(120986), mQO.HI3u(121002)));
                list.Add(CreateArticle(1, mQO.HI3u(121056), mQO.HI3u(121072)));
                list.Add(CreateArticle(1, mQO.HI3u(121122), mQO.HI3u(121138)));
                list.Add(CreateArticle(1, mQO.HI3u(121188), mQO.HI3u(121204)));
                list.Add(CreateArticle(1, mQO.HI3u(121274), mQO.HI3u(121290)));
                list.Add(CreateArticle(1, mQO.HI3u(121360), mQO.HI3u(121376)));
                list.Add(CreateArticle(1, mQO.HI3u(121442), mQO.HI3u(121458)));
                list.Add(CreateArticle(1, mQO.HI3u(121524), mQO.HI3u(121540)));
                list.Add(CreateArticle(1, mQO.HI3u(121610), mQO.HI3u(121626)));
                list.Add(CreateArticle(1, mQO.HI3u(121696), mQO.HI3u(121712)));
                list.Add(CreateArticle(1, mQO.HI3u(121778), mQO.HI3u(121794)));
                list.Add(CreateArticle(1, mQO.HI3u(121860), mQO.HI3u(121876)));
                list.Add(CreateArticle(1, mQO.HI3u(121934), mQO.HI3u(121950)));
                list.Add(CreateArticle(1, mQO.HI3u(122008), mQO.HI3u(122024)));
                list.Add(CreateArticle(1, mQO.HI3u(122078), mQO.HI3u(122094)));
                list.Add(CreateArticle(1, mQO.HI3u(122148), mQO.HI3u(122164)));
                list.Add(CreateArticle(1, mQO.HI3u(122262), mQO.HI3u(122278)));
                list.Add(CreateArticle(1, mQO.HI3u(122318), mQO.HI3u(122334)));
                // This article is also in specialLicenseArticles, so Ar5 grants it without
                // consulting the account. ir7 maps it to one related article.
                list.Add(CreateArticle(1, mQO.HI3u(115456), mQO.HI3u(122372)));
                list.Add(CreateArticle(1, mQO.HI3u(122454), mQO.HI3u(122470)));
                list.Add(CreateArticle(1, mQO.HI3u(122536), mQO.HI3u(122552)));
                list.Add(CreateArticle(1, mQO.HI3u(122636), mQO.HI3u(122652)));
                list.Add(CreateArticle(1, mQO.HI3u(122736), mQO.HI3u(122752)));
                list.Add(CreateArticle(1, mQO.HI3u(122836), mQO.HI3u(122852)));
                list.Add(CreateArticle(1, mQO.HI3u(122936), mQO.HI3u(122952)));
                list.Add(CreateArticle(1, mQO.HI3u(123088), mQO.HI3u(123104)));
                list.Add(CreateArticle(1, mQO.HI3u(123136), mQO.HI3u(123152)));
                list.Add(CreateArticle(1, mQO.HI3u(123188), mQO.HI3u(123204)));
                list.Add(CreateArticle(1, mQO.HI3u(123340), mQO.HI3u(123356)));
                list.Add(CreateArticle(1, mQO.HI3u(123402), mQO.HI3u(123418)));
                list.Add(CreateArticle(1, mQO.HI3u(123494), mQO.HI3u(123510)));
                list.Add(CreateArticle(1, mQO.HI3u(123584), mQO.HI3u(123600)));
                list.Add(CreateArticle(1, mQO.HI3u(123696), mQO.HI3u(123712)));
                list.Add(CreateArticle(1, mQO.HI3u(123788), mQO.HI3u(123804)));
                list.Add(CreateArticle(1, mQO.HI3u(123904), mQO.HI3u(123920)));
                // ir7 maps this article to a single related article, which appears later in this
                // group.
                list.Add(CreateArticle(1, mQO.HI3u(115440), mQO.HI3u(124002)));
                list.Add(CreateArticle(1, mQO.HI3u(124076), mQO.HI3u(124092)));
                list.Add(CreateArticle(1, mQO.HI3u(124154), mQO.HI3u(124170)));
                list.Add(CreateArticle(1, mQO.HI3u(124230), mQO.HI3u(124246)));
                list.Add(CreateArticle(1, mQO.HI3u(124292), mQO.HI3u(124308)));
                list.Add(CreateArticle(1, mQO.HI3u(124388), mQO.HI3u(124404)));
                list.Add(CreateArticle(1, mQO.HI3u(124448), mQO.HI3u(124464)));
                list.Add(CreateArticle(1, mQO.HI3u(124570), mQO.HI3u(124586)));
                list.Add(CreateArticle(1, mQO.HI3u(124648), mQO.HI3u(124664)));
                list.Add(CreateArticle(1, mQO.HI3u(124734), mQO.HI3u(124750)));
                list.Add(CreateArticle(1, mQO.HI3u(124804), mQO.HI3u(124820)));
                list.Add(CreateArticle(1, mQO.HI3u(124868), mQO.HI3u(124884)));
                list.Add(CreateArticle(1, mQO.HI3u(124946), mQO.HI3u(124962)));
                list.Add(CreateArticle(1, mQO.HI3u(125016), mQO.HI3u(125032)));
                list.Add(CreateArticle(1, mQO.HI3u(125074), mQO.HI3u(125090)));
                list.Add(CreateArticle(1, mQO.HI3u(125166), mQO.HI3u(125182)));
                list.Add(CreateArticle(1, mQO.HI3u(125258), mQO.HI3u(125274)));
                list.Add(CreateArticle(1, mQO.HI3u(125348), mQO.HI3u(125364)));
                list.Add(CreateArticle(1, mQO.HI3u(125438), mQO.HI3u(125454)));
                list.Add(CreateArticle(1, mQO.HI3u(125524), mQO.HI3u(125540)));
                list.Add(CreateArticle(1, mQO.HI3u(125662), mQO.HI3u(125678)));
                list.Add(CreateArticle(1, mQO.HI3u(125744), mQO.HI3u(125760)));
                list.Add(CreateArticle(1, mQO.HI3u(125846), mQO.HI3u(125862)));
                list.Add(CreateArticle(1, mQO.HI3u(125950), mQO.HI3u(125966)));
                list.Add(CreateArticle(1, mQO.HI3u(126032), mQO.HI3u(126048)));
                list.Add(CreateArticle(1, mQO.HI3u(126114), mQO.HI3u(126130)));
                list.Add(CreateArticle(1, mQO.HI3u(126216), mQO.HI3u(126232)));
                list.Add(CreateArticle(1, mQO.HI3u(126318), mQO.HI3u(126334)));
                list.Add(CreateArticle(1, mQO.HI3u(126402), mQO.HI3u(126418)));
                list.Add(CreateArticle(1, mQO.HI3u(126494), mQO.HI3u(126510)));
                list.Add(CreateArticle(1, mQO.HI3u(126616), mQO.HI3u(126632)));
                list.Add(CreateArticle(1, mQO.HI3u(126738), mQO.HI3u(126754)));
                list.Add(CreateArticle(1, mQO.HI3u(126854), mQO.HI3u(126870)));
                list.Add(CreateArticle(1, mQO.HI3u(126940), mQO.HI3u(126956)));
                list.Add(CreateArticle(1, mQO.HI3u(127024), mQO.HI3u(127040)));
                list.Add(CreateArticle(1, mQO.HI3u(127106), mQO.HI3u(127122)));
                list.Add(CreateArticle(1, mQO.HI3u(127198), mQO.HI3u(127214)));
                list.Add(CreateArticle(1, mQO.HI3u(127312), mQO.HI3u(127328)));
                list.Add(CreateArticle(1, mQO.HI3u(127404), mQO.HI3u(127420)));
                list.Add(CreateArticle(1, mQO.HI3u(127490), mQO.HI3u(127506)));
                list.Add(CreateArticle(1, mQO.HI3u(127574), mQO.HI3u(127590)));
                list.Add(CreateArticle(1, mQO.HI3u(127642), mQO.HI3u(127658)));
                list.Add(CreateArticle(1, mQO.HI3u(127714), mQO.HI3u(127730)));
                list.Add(CreateArticle(1, mQO.HI3u(127784), mQO.HI3u(127800)));
                list.Add(CreateArticle(1, mQO.HI3u(127848), mQO.HI3u(127864)));
                list.Add(CreateArticle(1, mQO.HI3u(127974), mQO.HI3u(127990)));
                list.Add(CreateArticle(1, mQO.HI3u(128082), mQO.HI3u(128098)));
                list.Add(CreateArticle(1, mQO.HI3u(128160), mQO.HI3u(128176)));
                // This entry and the next carry the two articles that ir7 lists for one pair of
                // inputs, while each of them has its own seven-item list in ir7.
                list.Add(CreateArticle(1, mQO.HI3u(115520), mQO.HI3u(128232)));
                list.Add(CreateArticle(1, mQO.HI3u(115488), mQO.HI3u(128302)));
                // The following entries, together with the four after the second pair entry
                // further down, hold the seven articles that ir7 returns for that pair.
                list.Add(CreateArticle(1, mQO.HI3u(115648), mQO.HI3u(128372)));
                list.Add(CreateArticle(1, mQO.HI3u(115664), mQO.HI3u(128450)));
                list.Add(CreateArticle(1, mQO.HI3u(115680), mQO.HI3u(128526)));
                list.Add(CreateArticle(1, mQO.HI3u(128610), mQO.HI3u(128626)));
                list.Add(CreateArticle(1, mQO.HI3u(128702), mQO.HI3u(128718)));
                list.Add(CreateArticle(1, mQO.HI3u(128796), mQO.HI3u(128812)));
                list.Add(CreateArticle(1, mQO.HI3u(128870), mQO.HI3u(128886)));
                list.Add(CreateArticle(1, mQO.HI3u(128942), mQO.HI3u(128958)));
                list.Add(CreateArticle(1, mQO.HI3u(129034), mQO.HI3u(129050)));
                list.Add(CreateArticle(1, mQO.HI3u(129088), mQO.HI3u(129104)));
                list.Add(CreateArticle(1, mQO.HI3u(129162), mQO.HI3u(129178)));
                list.Add(CreateArticle(1, mQO.HI3u(129216), mQO.HI3u(129232)));
                list.Add(CreateArticle(1, mQO.HI3u(129290), mQO.HI3u(129306)));
                list.Add(CreateArticle(1, mQO.HI3u(129346), mQO.HI3u(129362)));
                list.Add(CreateArticle(1, mQO.HI3u(129422), mQO.HI3u(129438)));
                list.Add(CreateArticle(1, mQO.HI3u(129468), mQO.HI3u(129484)));
                list.Add(CreateArticle(1, mQO.HI3u(115696), mQO.HI3u(129532)));
                list.Add(CreateArticle(1, mQO.HI3u(115504), mQO.HI3u(129586)));
                list.Add(CreateArticle(1, mQO.HI3u(115712), mQO.HI3u(129624)));
                list.Add(CreateArticle(1, mQO.HI3u(115728), mQO.HI3u(129670)));
                list.Add(CreateArticle(1, mQO.HI3u(115744), mQO.HI3u(129714)));
                list.Add(CreateArticle(1, mQO.HI3u(129766), mQO.HI3u(129782)));
                list.Add(CreateArticle(1, mQO.HI3u(129830), mQO.HI3u(129846)));
                list.Add(CreateArticle(1, mQO.HI3u(129894), mQO.HI3u(129910)));
                list.Add(CreateArticle(1, mQO.HI3u(129946), mQO.HI3u(129962)));
                list.Add(CreateArticle(1, mQO.HI3u(129994), mQO.HI3u(130010)));
                list.Add(CreateArticle(1, mQO.HI3u(130066), mQO.HI3u(130082)));
                list.Add(CreateArticle(1, mQO.HI3u(130118), mQO.HI3u(130134)));
                list.Add(CreateArticle(1, mQO.HI3u(130182), mQO.HI3u(130198)));
                list.Add(CreateArticle(1, mQO.HI3u(130292), mQO.HI3u(130308)));
                list.Add(CreateArticle(1, mQO.HI3u(130344), mQO.HI3u(130360)));
                list.Add(CreateArticle(1, mQO.HI3u(130422), mQO.HI3u(130438)));
                list.Add(CreateArticle(1, mQO.HI3u(130514), mQO.HI3u(130530)));
                list.Add(CreateArticle(1, mQO.HI3u(130634), mQO.HI3u(130650)));
                list.Add(CreateArticle(1, mQO.HI3u(130724), mQO.HI3u(130740)));
                list.Add(CreateArticle(1, mQO.HI3u(130816), mQO.HI3u(130832)));
                list.Add(CreateArticle(1, mQO.HI3u(130906), mQO.HI3u(130922)));
                list.Add(CreateArticle(1, mQO.HI3u(130972), mQO.HI3u(130988)));
                list.Add(CreateArticle(1, mQO.HI3u(131104), mQO.HI3u(131120)));
                list.Add(CreateArticle(1, mQO.HI3u(131216), mQO.HI3u(131232)));
                list.Add(CreateArticle(1, mQO.HI3u(131278), mQO.HI3u(131294)));
                list.Add(CreateArticle(1, mQO.HI3u(131408), mQO.HI3u(131424)));
                list.Add(CreateArticle(1, mQO.HI3u(131514), mQO.HI3u(131530)));
                list.Add(CreateArticle(1, mQO.HI3u(131590), mQO.HI3u(131606)));
                list.Add(CreateArticle(1, mQO.HI3u(131660), mQO.HI3u(131676)));
                list.Add(CreateArticle(1, mQO.HI3u(131732), mQO.HI3u(131748)));
                list.Add(CreateArticle(1, mQO.HI3u(131822), mQO.HI3u(131838)));
                list.Add(CreateArticle(1, mQO.HI3u(131904), mQO.HI3u(131920)));
                list.Add(CreateArticle(1, mQO.HI3u(131972), mQO.HI3u(131988)));
                list.Add(CreateArticle(1, mQO.HI3u(132112), mQO.HI3u(132128)));
                list.Add(CreateArticle(1, mQO.HI3u(132180), mQO.HI3u(132196)));
                list.Add(CreateArticle(1, mQO.HI3u(132270), mQO.HI3u(132286)));
                list.Add(CreateArticle(1, mQO.HI3u(132338), mQO.HI3u(132354)));
                list.Add(CreateArticle(1, mQO.HI3u(132380), mQO.HI3u(132396)));
                list.Add(CreateArticle(1, mQO.HI3u(132480), mQO.HI3u(132496)));
                list.Add(CreateArticle(1, mQO.HI3u(132556), mQO.HI3u(132572)));
                list.Add(CreateArticle(1, mQO.HI3u(132664), mQO.HI3u(132680)));
                list.Add(CreateArticle(1, mQO.HI3u(132782), mQO.HI3u(132798)));
                list.Add(CreateArticle(1, mQO.HI3u(132868), mQO.HI3u(132884)));
                // Second of the two articles whose ir7 result is the pair of entries above.
                list.Add(CreateArticle(1, mQO.HI3u(115536), mQO.HI3u(132938)));
                list.Add(CreateArticle(1, mQO.HI3u(132998), mQO.HI3u(133014)));
                list.Add(CreateArticle(1, mQO.HI3u(133122), mQO.HI3u(133138)));
                list.Add(CreateArticle(1, mQO.HI3u(133224), mQO.HI3u(133240)));
                list.Add(CreateArticle(1, mQO.HI3u(133294), mQO.HI3u(133310)));
                list.Add(CreateArticle(1, mQO.HI3u(133392), mQO.HI3u(133408)));
                list.Add(CreateArticle(1, mQO.HI3u(133486), mQO.HI3u(133502)));
                list.Add(CreateArticle(1, mQO.HI3u(133556), mQO.HI3u(133572)));
                list.Add(CreateArticle(1, mQO.HI3u(133628), mQO.HI3u(133644)));
                list.Add(CreateArticle(1, mQO.HI3u(133726), mQO.HI3u(133742)));
                list.Add(CreateArticle(1, mQO.HI3u(133798), mQO.HI3u(133814)));
                list.Add(CreateArticle(1, mQO.HI3u(133874), mQO.HI3u(133890)));
                list.Add(CreateArticle(1, mQO.HI3u(133974), mQO.HI3u(133990)));
                list.Add(CreateArticle(1, mQO.HI3u(134082), mQO.HI3u(134098)));
                list.Add(CreateArticle(1, mQO.HI3u(134144), mQO.HI3u(134160)));
                list.Add(CreateArticle(1, mQO.HI3u(134234), mQO.HI3u(134250)));
                list.Add(CreateArticle(1, mQO.HI3u(134298), mQO.HI3u(134314)));
                list.Add(CreateArticle(1, mQO.HI3u(134380), mQO.HI3u(134396)));
                list.Add(CreateArticle(1, mQO.HI3u(134460), mQO.HI3u(134476)));
                list.Add(CreateArticle(1, mQO.HI3u(134562), mQO.HI3u(134578)));
                list.Add(CreateArticle(1, mQO.HI3u(134658), mQO.HI3u(134674)));
                list.Add(CreateArticle(1, mQO.HI3u(134736), mQO.HI3u(134752)));
                list.Add(CreateArticle(1, mQO.HI3u(134796), mQO.HI3u(134812)));
                list.Add(CreateArticle(1, mQO.HI3u(134864), mQO.HI3u(134880)));
                list.Add(CreateArticle(1, mQO.HI3u(134926), mQO.HI3u(134942)));
                list.Add(CreateArticle(1, mQO.HI3u(135030), mQO.HI3u(135046)));
                list.Add(CreateArticle(1, mQO.HI3u(135100), mQO.HI3u(135116)));
                list.Add(CreateArticle(1, mQO.HI3u(135170), mQO.HI3u(135186)));
                list.Add(CreateArticle(1, mQO.HI3u(135248), mQO.HI3u(135264)));
                list.Add(CreateArticle(1, mQO.HI3u(135330), mQO.HI3u(135346)));
                list.Add(CreateArticle(1, mQO.HI3u(135432), mQO.HI3u(135448)));
                list.Add(CreateArticle(1, mQO.HI3u(135506), mQO.HI3u(135522)));
                list.Add(CreateArticle(1, mQO.HI3u(135588), mQO.HI3u(135604)));
                // The related article that ir7 returns for the entry whose key is 115440.
                list.Add(CreateArticle(1, mQO.HI3u(115584), mQO.HI3u(135666)));
                list.Add(CreateArticle(1, mQO.HI3u(135724), mQO.HI3u(135740)));
                list.Add(CreateArticle(1, mQO.HI3u(135784), mQO.HI3u(135800)));
                list.Add(CreateArticle(1, mQO.HI3u(135846), mQO.HI3u(135862)));
                list.Add(CreateArticle(1, mQO.HI3u(135922), mQO.HI3u(135938)));
                list.Add(CreateArticle(1, mQO.HI3u(136000), mQO.HI3u(136016)));
                list.Add(CreateArticle(1, mQO.HI3u(136088), mQO.HI3u(136104)));
                list.Add(CreateArticle(1, mQO.HI3u(136176), mQO.HI3u(136192)));
                list.Add(CreateArticle(1, mQO.HI3u(136256), mQO.HI3u(136272)));
                list.Add(CreateArticle(1, mQO.HI3u(136314), mQO.HI3u(136330)));
                list.Add(CreateArticle(1, mQO.HI3u(136414), mQO.HI3u(136430)));
                list.Add(CreateArticle(1, mQO.HI3u(136476), mQO.HI3u(136492)));
                list.Add(CreateArticle(1, mQO.HI3u(136540), mQO.HI3u(136556)));
                list.Add(CreateArticle(1, mQO.HI3u(136626), mQO.HI3u(136642)));
                list.Add(CreateArticle(1, mQO.HI3u(136708), mQO.HI3u(136724)));
                list.Add(CreateArticle(1, mQO.HI3u(136766), mQO.HI3u(136782)));
                list.Add(CreateArticle(1, mQO.HI3u(136820), mQO.HI3u(136836)));
                list.Add(CreateArticle(1, mQO.HI3u(136880), mQO.HI3u(136896)));
                list.Add(CreateArticle(1, mQO.HI3u(136936), mQO.HI3u(136952)));
                // The related article that ir7 returns for the entry that is also on the special
                // list.
                list.Add(CreateArticle(1, mQO.HI3u(115600), mQO.HI3u(136986)));
                list.Add(CreateArticle(1, mQO.HI3u(137028), mQO.HI3u(137044)));
                // This entry and the next form the pair that krF and ir7 link. ir7 also returns
                // both of them for the article in its last branch.
                list.Add(CreateArticle(1, mQO.HI3u(115424), mQO.HI3u(137084)));
                list.Add(CreateArticle(1, mQO.HI3u(115568), mQO.HI3u(137126)));
                // These four names append AppResources.TextSubscription. Because the list is
                // cached, that text is read only once, at the first build, and the stored names
                // keep that value.
                list.Add(CreateArticle(1, mQO.HI3u(115194), mQO.HI3u(137170) + AppResources.TextSubscription));
                list.Add(CreateArticle(1, mQO.HI3u(115210), mQO.HI3u(137214) + AppResources.TextSubscription));
                // The city and country articles used by irS and Xri, and the pair linked by ir7
                // and krF, are the third and fourth of these subscription entries.
                list.Add(CreateArticle(1, mQO.HI3u(115226), mQO.HI3u(137260) + AppResources.TextSubscription));
                list.Add(CreateArticle(1, mQO.HI3u(115242), mQO.HI3u(137298) + AppResources.TextSubscription));
                // Same article key as the group-0 entry near the end of group 0, but with its own
                // name and sort group 1. See Prh and hru for which of the two each lookup finds.
                list.Add(CreateArticle(1, mQO.HI3u(118372), mQO.HI3u(137338)));
                // Group 2 starts here. hru returns false for articles found only in this group,
                // and group-0 or group-1 entries that match under Vro are found before these ones.
                list.Add(CreateArticle(2, mQO.HI3u(137366), mQO.HI3u(137382)));
                list.Add(CreateArticle(2, mQO.HI3u(137440), mQO.HI3u(137456)));
                list.Add(CreateArticle(2, mQO.HI3u(137512), mQO.HI3u(137528)));
                list.Add(CreateArticle(2, mQO.HI3u(137584), mQO.HI3u(137600)));
                list.Add(CreateArticle(2, mQO.HI3u(137650), mQO.HI3u(137666)));
                list.Add(CreateArticle(2, mQO.HI3u(137738), mQO.HI3u(137754)));
                list.Add(CreateArticle(2, mQO.HI3u(137804), mQO.HI3u(137820)));
                list.Add(CreateArticle(2, mQO.HI3u(137866), mQO.HI3u(137882)));
                list.Add(CreateArticle(2, mQO.HI3u(137944), mQO.HI3u(137960)));
                list.Add(CreateArticle(2, mQO.HI3u(138020), mQO.HI3u(138036)));
                list.Add(CreateArticle(2, mQO.HI3u(138096), mQO.HI3u(138112)));
                list.Add(CreateArticle(2, mQO.HI3u(138166), mQO.HI3u(138182)));
                list.Add(CreateArticle(2, mQO.HI3u(138284), mQO.HI3u(138300)));
                list.Add(CreateArticle(2, mQO.HI3u(138354), mQO.HI3u(138370)));
                list.Add(CreateArticle(2, mQO.HI3u(138420), mQO.HI3u(138436)));
                list.Add(CreateArticle(2, mQO.HI3u(138544), mQO.HI3u(138560)));
                list.Add(CreateArticle(2, mQO.HI3u(138680), mQO.HI3u(138696)));
                list.Add(CreateArticle(2, mQO.HI3u(138754), mQO.HI3u(138770)));
                list.Add(CreateArticle(2, mQO.HI3u(138874), mQO.HI3u(138890)));
                list.Add(CreateArticle(2, mQO.HI3u(138938), mQO.HI3u(138954)));
                list.Add(CreateArticle(2, mQO.HI3u(139012), mQO.HI3u(139028)));
                // Assigned only after every Add has run, which is what keeps a failed build from
                // being cached.
                articleCatalog = list;
            }
            return articleCatalog;
        }

        /// <summary>
        /// Sets only the sort group, the article number and the name; every other HUC member keeps
        /// its default. The values 0, 1 and 2 are used in the catalog, and hru tests for 1.
        /// </summary>
        private static HUC CreateArticle(int sortGroup, string articleNo, string name)
        {
            return new HUC
            {
                SrI = sortGroup,
                QvArticleNo = articleNo,
                Name = name
            };
        }

        /// <summary>
        /// Runs once before the first use of any static member of the class, so irG and Ar5 never
        /// see an unset list. The catalog is not built here; that waits for the first lookup.
        /// </summary>
        static uh7()
        {
            // The first item is the article that also sits in group 1 of the catalog. Both items
            // are compared by exact equality in irG.
            specialLicenseArticles = new List<string>
            {
                mQO.HI3u(115456),
                mQO.HI3u(139104)
            };
        }
    }
}
