using Newtonsoft.Json;

namespace Pe
{
    /// <summary>
    /// One activation of a licence (HUC.Activations): the licence service's License record (module, client,
    /// device, status) with the installation's guids it was made on. Status 6 is a cancellation.
    /// </summary>
    public class C4s : MacApi.License
    {
        /// <summary>The installation the activation was made on (PemH.ActivationGuid).</summary>
        [JsonProperty("LicGuid")]
        public string LicGuid { get; set; }

        /// <summary>The device the activation was made on (PemH.ActGuid); 0 for none.</summary>
        [JsonProperty("ActGuid")]
        public int ActGuid { get; set; }

        public C4s CopyDeep()
        {
            return (C4s)Clone();
        }
    }
}
