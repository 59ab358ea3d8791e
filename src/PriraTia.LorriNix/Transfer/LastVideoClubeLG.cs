/*
 * A user's last video row for a channel. It is not a BaseEntity, so it has no Id or timestamps of
 * its own, and its view date may be null.
 */
using System;

namespace PriraTia.LorriNix.Transfer
{
    public class LastVideoClubeLG
    {
        public int ProductId { get; set; }

        public int VideoId { get; set; }

        public string UserMobileSessionId { get; set; }

        public DateTime? UserMobileDtVideoView { get; set; }

        public string VideoUrlFormatted { get; set; }
    }
}
