/*
 * User filters over inherited paging. ProfileType is a nullable enum, so null leaves the profile
 * unset; IsActive defaults to false.
 */
using System;
using PriraTia.LorriNix.Enumerator;

namespace PriraTia.LorriNix.Transfer.SearchParameter
{
    public class UserSearchParameter : BaseSearchParameter
    {
        public string Name { get; set; }

        public DateTime? DtBegin { get; set; }

        public DateTime? DtEnd { get; set; }

        public bool IsActive { get; set; }

        public ProfileType? ProfileType { get; set; }
    }
}
