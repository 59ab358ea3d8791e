/*
 * Copies a Permission entity's identifier, channel and description into a view model;
 * ConvertToModel fills this instance and returns it, so it can be used inline right after
 * construction.
 */
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;
using System.Web;

namespace PriraTia.VelnoVo.Models
{
    public class PermissionModel : IModelConverter<Permission, PermissionModel>
    {
        public int Id { get; set; }
        public string ChannelId { get; set; }
        public string Description { get; set; }

        public PermissionModel ConvertToModel(Permission entity)
        {
            this.Id = entity.Id;
            this.ChannelId = entity.ChannelId;
            this.Description = entity.Description;
            return this;
        }
    }
}
