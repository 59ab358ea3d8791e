/*
 * App user record. It mirrors ClubeLGAuthentication's participant fields and adds the SessionId
 * set by UserMobileBO.Authenticate, a token with its expiry, last access time, and a watched
 * count. ClubeLGManager.EarnPoint increases TotalPrize by the video prize.
 */
using System;

namespace PriraTia.LorriNix.Transfer
{
    public class UserMobile : BaseEntity
    {
        public string Name { get; set; }

        public string Email { get; set; }

        public string SessionId { get; set; }

        public string Token { get; set; }

        public DateTime DtTokenExpiration { get; set; }

        public DateTime DtLastAccess { get; set; }

        public string NetworkId { get; set; }

        public string NetworkName { get; set; }

        public string ChannelId { get; set; }

        public decimal TotalPrize { get; set; }

        public string PhotoUrl { get; set; }

        public string ParticipantId { get; set; }

        public int WatchedCount { get; set; }
    }
}
