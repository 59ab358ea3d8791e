/*
 * Quiz category filters over inherited paging. The dates may be null; IsActive defaults to false.
 */
using System;

namespace PriraTia.LorriNix.Transfer.SearchParameter
{
    public class ProductQuizCategorySearchParameter : BaseSearchParameter
    {
        public string Name { get; set; }

        public DateTime? DtBegin { get; set; }

        public DateTime? DtEnd { get; set; }
        
        public bool IsActive { get; set; }
    }
}
