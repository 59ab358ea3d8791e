/*
 * Menu category entity carrying a FatherMenuCategoryId, the same field that Product holds and
 * ProductBO filters on.
 */
namespace PriraTia.LorriNix.Transfer
{
    public class MenuCategory : BaseEntity
    {
        public int FatherMenuCategoryId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string PhotoPath { get; set; }
    }
}
