/*
 * Records a TrackingEventType for a user against a quiz and one of its items.
 */
using PriraTia.LorriNix.Enumerator;

namespace PriraTia.LorriNix.Transfer
{
    public class ProductQuizUserMobileTracking : BaseEntity
    {
        public int UserMobileId { get; set; }

        public int ProductQuizId { get; set; }

        public int ProductQuizItemId { get; set; }

        public TrackingEventType TrackingEventType { get; set; }
    }
}
