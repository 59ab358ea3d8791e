/*
 * Builds the view model for a menu category, adding the parent category's name for display.
 * ConvertToModel fills and returns this same instance rather than a new one. Each entity with a
 * parent costs one extra lookup through the business object.
 */
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Business;

namespace PriraTia.VelnoVo.Models
{
	public class MenuCategoryModel : IModelConverter<MenuCategory, MenuCategoryModel>
	{
		public int Id { get; set; }
		public int FatherMenuCategoryId { get; set; }
		public string FatherMenuName { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public string PhotoPath { get; set; }


		public MenuCategoryModel ConvertToModel(MenuCategory entity)
		{
			// A parent id of zero or less means no parent, and the name becomes an empty string
			// rather than null.
			if (entity.FatherMenuCategoryId > 0)
			{
				MenuCategoryBO bo = new MenuCategoryBO();
				MenuCategory FatherMenuCategory = bo.GetById(entity.FatherMenuCategoryId);
				this.FatherMenuName = FatherMenuCategory.Name;
			}
			else
			{
				this.FatherMenuName = "";
			}

			this.Id = entity.Id;
			this.FatherMenuCategoryId = entity.FatherMenuCategoryId;
			this.Name = entity.Name;
			this.Description = entity.Description;
			this.PhotoPath = entity.PhotoPath;

			return this;
		}
	}
}
