using System.Collections.Generic;

namespace Pe
{
    /// <summary>
    /// The licences of one installation with the guids that tell its own activations from those of other
    /// installations (HUC.UpdateActivationStatusForProducts).
    /// </summary>
    public class PemH
    {
        public List<HUC> Products { get; set; }

        /// <summary>The installation's own guid: an activation with this LicGuid is its own.</summary>
        public string ActivationGuid { get; set; }

        /// <summary>The installation's device: an activation on another device (ActGuid) is another client's.</summary>
        public int ActGuid { get; set; }
    }
}
