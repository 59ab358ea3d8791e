namespace PriraTia.LorriNix.Business {
    using System.Reflection;
    using log4net;
    using PriraTia.LorriNix.Transfer;

    /// <summary>
    /// BO class for ProductQuizUserMobileTracking
    /// </summary>
    public class ProductQuizUserMobileTrackingBO : BOManager<ProductQuizUserMobileTracking> {
        /// <summary>
        /// The logger
        /// </summary>
        private static readonly ILog _log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
