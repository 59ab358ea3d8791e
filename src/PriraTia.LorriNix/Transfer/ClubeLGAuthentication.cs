/*
 * Participant data that ClubeLGManager.Authenticate deserializes from the session JSON. Its fields
 * match UserMobile's same-named ones, and fields absent from the JSON stay at their defaults.
 */
namespace PriraTia.LorriNix.Transfer
{
    public class ClubeLGAuthentication
    {
        public string Email { get; set; }

        public string Name { get; set; }

        public string NetworkId { get; set; }

        public string NetworkName { get; set; }

        public string ChannelId { get; set; }

        public decimal TotalPrize { get; set; }

        public string PhotoUrl { get; set; }

        public string ParticipantId { get; set; }
    }
}
