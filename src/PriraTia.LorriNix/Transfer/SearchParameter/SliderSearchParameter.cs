/*
 * Slider filters over inherited paging: an optional date range and an active flag that defaults to
 * false.
 */
using System;

namespace PriraTia.LorriNix.Transfer.SearchParameter
{
    public class SliderSearchParameter : BaseSearchParameter
    {
        public DateTime? DtBegin { get; set; }

        public DateTime? DtEnd { get; set; }
        
        public bool IsActive { get; set; }
    }
}
