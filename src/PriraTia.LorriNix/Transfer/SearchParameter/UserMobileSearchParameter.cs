/*
 * Mobile user filters over inherited paging. The network and channel ids are nullable ints here,
 * while the DAOs pass channelId as a string. IsActive defaults to false.
 */
using System;

namespace PriraTia.LorriNix.Transfer.SearchParameter
{
    public class UserMobileSearchParameter : BaseSearchParameter
    {
        public string Name { get; set; }

        public string Email { get; set; }

        public int? NetworkId { get; set; }

        public string NetworkName { get; set; }

        public int? ChannelId { get; set; }

        public DateTime? DtBegin { get; set; }

        public DateTime? DtEnd { get; set; }

        public bool IsActive { get; set; }
    }
}
