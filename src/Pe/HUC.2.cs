using System.Linq;

namespace Pe
{
    public partial class HUC
    {
        /// <summary>Sort group of a catalogue entry (uh7.GetArticleCatalog): 0, 1 or 2.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int SrI { get; set; }

        /// <summary>
        /// Recomputes the activation status of the account's licences for this installation: its own activations
        /// carry the account's fingerprint (LicGuid), activations on another device (ActGuid) are another client's.
        /// </summary>
        internal static void vsa(chd account)
        {
            UpdateActivationStatusForProducts(new PemH { Products = account.rr6, ActivationGuid = account.wrM, ActGuid = account.OuH });
        }

        /// <summary>
        /// True for the device trial (DhG): its activation dates from the device's registration, not from today,
        /// so the trial's days run from the first start on the device.
        /// </summary>
        internal bool xhv()
        {
            return uh7.Vro(QvArticleNo, new DhG().QvArticleNo);
        }

        /// <summary>The newest activation entry (the one Add or RegisterCancel made last), to be sent to the service.</summary>
        internal C4s ls6()
        {
            return Activations.LastOrDefault();
        }
    }
}
