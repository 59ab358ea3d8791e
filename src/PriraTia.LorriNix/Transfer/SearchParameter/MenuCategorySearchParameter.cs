/*
 * Menu category filters on top of inherited paging. The nullable dates and parent id can stay
 * unset, while IsActive defaults to false.
 */
using System;

namespace PriraTia.LorriNix.Transfer.SearchParameter
{
    public class MenuCategorySearchParameter : BaseSearchParameter
    {
        public string Name { get; set; }

        public DateTime? DtBegin { get; set; }

        public DateTime? DtEnd { get; set; }
        
        public bool IsActive { get; set; }

        public int? FatherMenuCategoryId { get; set; }
    }
}
