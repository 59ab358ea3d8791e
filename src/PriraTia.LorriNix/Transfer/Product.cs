/*
 * Product entity that ProductBO lists by FatherMenuCategoryId. It has featured and launch flags,
 * plus list properties for channel permissions and videos.
 */
using System.Collections.Generic;

namespace PriraTia.LorriNix.Transfer
{
    public class Product : BaseEntity
    {
        public int FatherMenuCategoryId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string PhotoPath { get; set; }

        public string PDFPath { get; set; }

        public bool IsFeatured { get; set; }

        public bool IsLaunch { get; set; }

        public IList<ProductPermission> ProductPermissionList { get; set; }

        public IList<ProductVideo> ProductVideoList { get; set; }
    }
}
