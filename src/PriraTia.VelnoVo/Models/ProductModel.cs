/*
 * Flattens a Product entity into display fields, resolving the parent menu category's name through
 * MenuCategoryBO and turning the boolean flags into Portuguese yes/no text.
 */
using PriraTia.LorriNix.Business;
using PriraTia.LorriNix.Transfer;
using System;
using System.Web;

namespace PriraTia.VelnoVo.Models
{
    public class ProductModel : IModelConverter<Product, ProductModel>
    {
        public int Id { get; set; }
        public int FatherMenuCategoryId { get; set; }
        public String FatherMenuName { get; set; }
        public String Name { get; set; }
        public String Description { get; set; }
        public String PhotoPath { get; set; }
        public String IsLaunch { get; set; }
        public String IsFeatured { get; set; }

        public ProductModel ConvertToModel(Product entity)
        {
            var menuCategoryBO = new MenuCategoryBO();

            // Only a positive id triggers a lookup, and the name is read straight off GetById's
            // result; an id of zero or below yields an empty name without calling the business
            // layer.
            this.FatherMenuName = (entity.FatherMenuCategoryId > 0) ? menuCategoryBO.GetById(entity.FatherMenuCategoryId).Name : "";
            this.Id = entity.Id;
            this.FatherMenuCategoryId = entity.FatherMenuCategoryId;
            this.Name = entity.Name;
            this.Description = entity.Description;
            this.PhotoPath = entity.PhotoPath;
            // true becomes "Sim" and false "Não"; the same mapping is used for IsLaunch below.
            this.IsFeatured = entity.IsFeatured ? "Sim" : "Não";
            this.IsLaunch = entity.IsLaunch ? "Sim" : "Não";
            return this;
        }
    }
}
