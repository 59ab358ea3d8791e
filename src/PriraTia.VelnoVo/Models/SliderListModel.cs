/*
 * Carries the slider search filter and an empty list of SliderModel rows; Initialize sets both and
 * returns this for chaining.
 */
using System.Collections.Generic;
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;

namespace PriraTia.VelnoVo.Models
{
    public class SliderListModel
    {
        public SliderSearchParameter SearchParameter { get; set; }
        public IList<SliderModel> ModelList { get; set; }

        public SliderListModel Initialize(SliderSearchParameter searchParameter, User user)
        {
            // A null filter becomes one that selects only active sliders.
            this.SearchParameter = searchParameter ?? new SliderSearchParameter { IsActive = true };
            this.ModelList = new List<SliderModel>();
            return this;
        }
    }
}
