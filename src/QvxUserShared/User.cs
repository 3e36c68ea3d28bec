namespace QvxUserShared
{
    /// <summary>
    /// The states a licence (HUC) and a licensed function can be in.
    /// </summary>
    public static partial class User
    {
        /// <summary>A licence's activation on this installation (HUC.UpdateActivationStatus, the licence service).</summary>
        public enum ModuleActivationStatus
        {
            NotActivated,
            Activated,
            Available,
            Useless,
            NotAvailable,
            Waiting,
            Error,
            ErrorOtherClient,
            ErrorUnknownSerialNo,
            ErrorArticleNoMismatch,
            ErrorDb,
        }

        /// <summary>Whether a function may be used (uh7.Ar5), or the first check it fails.</summary>
        public enum ModuleUsageAllowed
        {
            Yes,
            NoLicenseForModuleFound,
            ModuleNotActivated,
            ModuleNotReadyToUse,
            DeniedByActualVersion,
        }

        /// <summary>An order's state in the shop (uh7.qrq).</summary>
        public enum ShopStatus
        {
            unknown,
            Ordered,
            Payed,
            Storno,
            Imported,
            Locked,
        }
    }
}
