/*
 * A product license entry read from JSON holds its activation records and works out a single
 * ActivationStatus from them. UpdateActivationStatusForProducts runs the per-product update over a
 * PemH's product list. Each update first removes cancel records paired with their originals, then
 * picks a status through a fixed order of checks. The Is*, CanBeActivated, IsUsable and ExpiryText
 * helpers then read that status together with the order state, the lock flag and Expires.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pe
{
    public partial class HUC : IEquatable<HUC>
    {
        /// <summary>
        /// Status given to the copies RegisterCancel makes, and the value RemoveAllCancellings
        /// searches for.
        /// </summary>
        const int StatusCanceled = 6;

        public HUC()
        {
            Activations = new List<C4s>();
        }

        [Newtonsoft.Json.JsonProperty("Id")]
        public Int32 Id { get; set; }
        [Newtonsoft.Json.JsonProperty("Updated")]
        public DateTime Updated { get; set; }
        [Newtonsoft.Json.JsonProperty("Created")]
        public DateTime Created { get; set; }
        [Newtonsoft.Json.JsonProperty("ClientId")]
        public Int32 ClientId { get; set; }
        [Newtonsoft.Json.JsonProperty("Serial")]
        public String Serial { get; set; }
        [Newtonsoft.Json.JsonProperty("QvArticleNo")]
        public String QvArticleNo { get; set; }
        [Newtonsoft.Json.JsonProperty("MaxUsage")]
        public Int32 MaxUsage { get; set; }
        [Newtonsoft.Json.JsonProperty("Locked")]
        public Int16 Locked { get; set; }
        [Newtonsoft.Json.JsonProperty("UsageDays")]
        public Int32 UsageDays { get; set; }
        [Newtonsoft.Json.JsonProperty("DownloadLink")]
        public String DownloadLink { get; set; }
        [Newtonsoft.Json.JsonProperty("DownloadInfo")]
        public String DownloadInfo { get; set; }
        /// <summary>
        /// Caches the name. When it is null or empty, the getter looks it up from QvArticleNo; an
        /// empty lookup result is looked up again on the next read.
        /// </summary>
        private string mName;
        [Newtonsoft.Json.JsonProperty("Name")]
        public String Name {
            get {
                if (string.IsNullOrEmpty(mName))
                    mName = HexagonProductFactory.QueryHexagonProductByArticleNo(QvArticleNo);
                return mName;
            }
            set { mName = value; }
        }
        [Newtonsoft.Json.JsonProperty("OrderStatus")]
        public String OrderStatus { get; set; }
        [Newtonsoft.Json.JsonProperty("ActivationStatus")]
        public QvxUserShared.User.ModuleActivationStatus ActivationStatus { get; set; }
        [Newtonsoft.Json.JsonProperty("Activations")]
        public List<C4s> Activations  { get; set; }
        [Newtonsoft.Json.JsonProperty("Activation")]
        public C4s Activation { get; set; }
        
        /// <summary>
        /// Map articles get a default of 365 days only while UsageDays is 0, so that Expires yields
        /// a real date. Nonzero values and every other article are left unchanged.
        /// </summary>
        internal void AdjustMapApiUsageDays()
        {
            switch (QvArticleNo)
            {
                case QA.map:
                case QA.mapBundle:
                case QA.mapUpdateQ1:
                case QA.mapUpdateQ2:
                    if (UsageDays == 0)
                        UsageDays = 365;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Set by Add and AddRange and cleared at the start of UpdateActivationStatus.
        /// </summary>
        bool mChanged;
        public void Add(C4s activation)
        {
            Activations.Add(activation);
            mChanged = true;
        }
        public void AddRange(List<C4s> activations)
        {
            // Replaces the list rather than appending to it. The caller's list object becomes
            // Activations, so later removals change that same list.
            Activations = activations;
            mChanged = true;
        }
        /// <summary>
        /// Needs Activation to be non-null, which only happens after an update found this client's
        /// LicGuid. The deep copy keeps the LicGuid, so the next update removes both the copy and
        /// the original it cancels.
        /// </summary>
        public C4s RegisterCancel()
        {
            var cancel = Activation.CopyDeep();
            cancel.Status = StatusCanceled;
            cancel.Created = DateTime.Now;
            Add(cancel);
            return cancel;
        }

        /// <summary>
        /// Equals Activation.Created plus UsageDays, so a record created at T with 365 days expires
        /// at T+365 days. Without an activation or with 0 days it returns default(DateTime), year
        /// 1, which the year-2000 checks treat as no expiry.
        /// </summary>
        public DateTime Expires
        {
            get
            {
                if (Activation != null && UsageDays != 0)
                    return Activation.Created + TimeSpan.FromDays(UsageDays);
                return new DateTime();
            }
        }
        /// <summary>
        /// Counts every record, including cancel records that RemoveAllCancellings has not yet
        /// removed.
        /// </summary>
        public Int32 ActUsage
        {
            get
            {
                return Activations.Count;
            }
        }

        /// <summary>
        /// Products that have activations are updated first. Their status is already set when the
        /// products without activations check siblings for an Activated entry with the same article
        /// number.
        /// </summary>
        public static void UpdateActivationStatusForProducts(PemH pemH)
        {
            if (pemH.Products == null)
                return;
            var activeProducts = pemH.Products.Where(m => m.ActUsage > 0);
            foreach (var product in activeProducts)
            {
                // Siblings exclude the product itself by reference, so its own status never counts
                // as another license.
                var siblings = pemH.Products.Where(a=>a!=product).ToList();
                product.UpdateActivationStatus(pemH, siblings);
            }
            var inactiveProducts = pemH.Products.Where(m => m.ActUsage==0);
            foreach (var product in inactiveProducts)
            {
                var siblings = pemH.Products.Where(a => a != product).ToList();
                product.UpdateActivationStatus(pemH, siblings);
            }
        }

        /// <summary>
        /// Each pass removes one cancel record plus one non-cancel record with the same LicGuid, if
        /// one exists. Two cancels for one LicGuid remove the original once and then only the
        /// second cancel. The cap is Count*25, e.g. 4 records allow 100 passes.
        /// </summary>
        void RemoveAllCancellings()
        {
            var toDel = Activations.Count * 25;
            var cnt = 0;
            while (true)
            {
                var canc = Activations.Find(a => a.Status == StatusCanceled);
                if (canc == null)
                    break;
                Activations.Remove(canc);
                var act = Activations.Find(a => a.Status != canc.Status && a.LicGuid == canc.LicGuid);
                if (act != null)
                    Activations.Remove(act);
                cnt++;
                if (cnt > toDel)
                    break;
            }
        }
        /// <summary>
        /// Activation is reset so that it is set only when this client's LicGuid matches. The
        /// checks run in a fixed order: unknown article, lock, no activations, own activation,
        /// other client, seats used, sibling activated.
        /// </summary>
        void UpdateActivationStatus(PemH pemH, List<HUC> mProductsWithAvailability)
        {
            Activation = null;
            mChanged = false;
            if (Serial.Contains("DEMO"))
            {
            }

            RemoveAllCancellings();

            // mcARB skips both the known-module check and the seat bump. Raising MaxUsage from 1
            // to 2 means one existing activation (1 >= 2 is false) still leaves this product
            // activatable.
            if (!Is9_mcARB())
            {
                if (!HexagonProductFactory.IsHexagonModuleProductNo(QvArticleNo))
                {
                    // fallback für unbekannte Produktnummern
                    ActivationStatus = QvxUserShared.User.ModuleActivationStatus.Useless;
                    return;
                }

                if (MaxUsage == 1)
                {
                    MaxUsage = 2;
                }
            }

            if (Is4_Locked())
            {
                ActivationStatus = QvxUserShared.User.ModuleActivationStatus.NotAvailable;
                return;
            }
            // With no activations, an activated sibling with the same article makes this
            // Available. Otherwise the order state decides, and an unrecognised OrderStatus gives
            // Error.
            if (ActUsage == 0)
            {
                if (mProductsWithAvailability.Any(a => HexagonProductFactory.IsSameArticleNo(a.QvArticleNo, QvArticleNo) && a.IsActivated()))
                {
                    ActivationStatus = QvxUserShared.User.ModuleActivationStatus.Available; // available with other license
                    return;
                }
                else if (IsOrderFinished())
                {
                    ActivationStatus = QvxUserShared.User.ModuleActivationStatus.NotActivated;
                    return;
                }
                else if (Is1_OrderStatus_Waiting())
                {
                    ActivationStatus = QvxUserShared.User.ModuleActivationStatus.Waiting;
                    return;
                }
                ActivationStatus = QvxUserShared.User.ModuleActivationStatus.Error;
                return;
            }
            if (Activations.Any(a => a.LicGuid == pemH.ActivationGuid)) // richtige Aktivierung
            {
                // First keeps the earliest matching record when several share the LicGuid.
                Activation = Activations.First(a => a.LicGuid == pemH.ActivationGuid);
                ActivationStatus = QvxUserShared.User.ModuleActivationStatus.Activated;
                return;
            }
            // aktiviert auf anderem client!
            if (Activations.Any(a => a.ActGuid != 0 && a.ActGuid != pemH.ActGuid))
            {
                // Reached when any record has a nonzero ActGuid different from the PemH's,
                // whatever the remaining seats.
                ActivationStatus = QvxUserShared.User.ModuleActivationStatus.ErrorOtherClient;
                return;
            }
            // All seats are taken, e.g. ActUsage 2 with MaxUsage 2.
            if (ActUsage >= MaxUsage)
            {
                ActivationStatus = QvxUserShared.User.ModuleActivationStatus.NotAvailable;
                return;
            }
            if (mProductsWithAvailability.Any(a => HexagonProductFactory.IsSameArticleNo(a.QvArticleNo, QvArticleNo) && a.IsActivated()))
            {
                ActivationStatus = QvxUserShared.User.ModuleActivationStatus.Available; // available with other license
                return;
            }
            ActivationStatus = QvxUserShared.User.ModuleActivationStatus.NotActivated;
            return;
        }
        /// <summary>
        /// Depends on ActivationStatus, so it is only meaningful after UpdateActivationStatus has
        /// run.
        /// </summary>
        public bool CanBeActivated() => IsOrderFinished()
            && !Is2_Expired()
            && !Is4_Locked()
            && Is5_NotActivated();

        public bool IsActivated()
        {
            return ActivationStatus == QvxUserShared.User.ModuleActivationStatus.Activated;
        }
        public bool Is5_NotActivated()
        {
            return ActivationStatus == QvxUserShared.User.ModuleActivationStatus.NotActivated ;
        }
        /// <summary>
        /// Only dates after the year 2000 count, so a product without Expires never expires.
        /// </summary>
        public bool Is2_Expired()
        {
            if (Expires.Year > 2000)
                return (Expires - DateTime.Now).TotalDays < 0;
            return false;
        }
        public bool Is9_mcARB()
        {
            return QvArticleNo == QA.mcARB;
        }
        public bool Is1_OrderStatus_Waiting()
        {
            return OrderStatus == "Waiting";
        }
        /// <summary>
        /// mcARB counts as finished whatever its OrderStatus.
        /// </summary>
        public bool IsOrderFinished()
        {
            return OrderStatus == "Finished"
                || OrderStatus == "OK"
                || Is9_mcARB();
        }
        public bool Is4_Locked()
        {
            return Locked != 0;
        }
        public bool IsUsable()
        {
            return IsOrderFinished()
                && !Is2_Expired()
                && !Is4_Locked()
                && IsActivated();
        }
        /// <summary>
        /// Days are rounded half-to-even: 0.4 gives 0 (today), 1.6 gives 2 (days left), and 29.6
        /// gives 30, which shows the date. Remaining -0.4 rounds to -0, which is not below 0, so it
        /// also shows today.
        /// </summary>
        public string ExpiryText()
        {
            if (Expires.Year < 2000)
                return string.Empty;
            var days = Math.Round((Expires - DateTime.Now).TotalDays);
            if (days < 0)
                return LanraVia.Localization.AppResources.ExpireExpired;
            if (days < 1)
                return LanraVia.Localization.AppResources.TextToday;
            if (days < 2)
                return LanraVia.Localization.AppResources.TextTomorrow;
            if (days < 30)
                return string.Format( LanraVia.Localization.AppResources.ExpireDaysLeft, (int)days);
            return string.Format( LanraVia.Localization.AppResources.ExpireValidUntil, Expires.ToString("d"));
        }
        public override string ToString()
        {
            return QvArticleNo + " " + Name;
        }
        public string LongName()
        {
            return QvArticleNo + " " + Serial + " " + Name;
        }

        [Newtonsoft.Json.JsonIgnore]
        public Int32 PricePerDay { get; set; }

        /// <summary>
        /// As an explicit interface member it is reached only through IEquatable&lt;HUC&gt;. Two
        /// entries count as equal when IsSameArticleNo says their article numbers match.
        /// </summary>
        bool IEquatable<HUC>.Equals(HUC other)
        {
            if (other == null)
                return false;
            if (this == other)
                return true;
            return HexagonProductFactory.IsSameArticleNo(QvArticleNo, other.QvArticleNo);
        }

        /// <summary>
        /// Hashes only the first six characters of the article number; a null article number gives
        /// 0.
        /// </summary>
        public override int GetHashCode()
        {
            if (QvArticleNo != null)
                return QvArticleNo.Substring(0, 6).GetHashCode();
            return 0;
        }
    }

}
