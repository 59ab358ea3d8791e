/*
 * Quiz filters over inherited paging. ProductId is a plain int, so an unset product reads as 0,
 * not null.
 */
using System;

namespace PriraTia.LorriNix.Transfer.SearchParameter
{
    public class ProductQuizSearchParameter : BaseSearchParameter
    {
        public int ProductId { get; set; }

        public DateTime? DtBegin { get; set; }

        public DateTime? DtEnd { get; set; }
        
        public bool IsActive { get; set; }
    }
}
