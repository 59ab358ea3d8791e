/*
 * Copies a Slider entity's id, image path, start and end dates and display order into a view
 * model. The dates are kept as unformatted DateTime values, unlike the string dates in the answer
 * models.
 */
using PriraTia.LorriNix.Business;
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;
using System;
using System.Web;

namespace PriraTia.VelnoVo.Models
{
    public class SliderModel : IModelConverter<Slider, SliderModel>
    {
        public int Id { get; set; }
        public string PhotoPath { get; set; }
        public DateTime DtBegin { get; set; }
        public DateTime DtEnd { get; set; }
        public int Order { get; set; }

        public SliderModel ConvertToModel(Slider entity)
        {
            this.Id = entity.Id;
            this.PhotoPath = entity.PhotoPath;
            this.DtBegin = entity.DtBegin;
            this.DtEnd = entity.DtEnd;
            this.Order = entity.Order;
            return this;
        }
    }
}
