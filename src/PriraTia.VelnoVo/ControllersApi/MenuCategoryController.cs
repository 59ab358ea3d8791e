/*
 * Serves menu category data to authenticated mobile clients as result envelopes. Each action first
 * validates the request token through the base controller, then queries the business objects. It
 * reports SUCCESS with data, or ERROR with the exception message and null data. The featured list
 * pairs every active category with the number of products found for it in the calling user's
 * channel.
 */
using PriraTia.LorriNix.Business;
using PriraTia.LorriNix.Enumerator;
using PriraTia.LorriNix.Transfer;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Http;

namespace PriraTia.VelnoVo.ControllersApi
{
    [RoutePrefix("api/menucategory")]
    public class MenuCategoryController : _BaseApiController
    {
        [HttpGet]
        [Route("getMenuTree")]
        public ApiTransferData<IList<MenuCategory>> GetMenuTree()
        {
            ApiTransferData<IList<MenuCategory>> apiData = new ApiTransferData<IList<MenuCategory>>();

            try
            {
                // Throws when the token header is missing, unknown or expired, so the catch below
                // returns that message as an ERROR result.
                UserMobile user = this.TokenIsValid();

                IList<MenuCategory> categoryList = new MenuCategoryBO().GetMenuTree(user.Id);

                apiData.ResultStatus = ResultStatus.SUCCESS.ToString();
                apiData.ResultStatusMessage = "returned successfully";
                apiData.ReturnData = categoryList;
            }
            catch (Exception ex)
            {
                apiData.ResultStatus = ResultStatus.ERROR.ToString();
                apiData.ResultStatusMessage = ex.Message;
                apiData.ReturnData = null;
            }

            return apiData;
        }

        /// <summary>
        /// Response item pairing a category with its product count for the caller's channel.
        /// </summary>
        public class FeaturedListMenuCategory
        {
            public MenuCategory MenuCategory { get; set; }
            public int ProductCount { get; set; }
        }

        [HttpGet]
        [Route("featuredList")]
        public ApiTransferData<IList<FeaturedListMenuCategory>> FeaturedList()
        {
            ApiTransferData<IList<FeaturedListMenuCategory>> apiData = new ApiTransferData<IList<FeaturedListMenuCategory>>();
            IList<FeaturedListMenuCategory> list = new List<FeaturedListMenuCategory>();

            try
            {
                UserMobile user = this.TokenIsValid();

                var allList = new MenuCategoryBO().GetAllActive();

                // A null category list yields an empty, successful list rather than an error.
                if (allList != null)
                {
                    foreach (var item in allList)
                    {
                        // One product query runs per category, and a null result counts as zero; a
                        // category with three products in the user's channel gets ProductCount 3.
                        IList<Product> productList = new ProductBO().GetByFatherMenuCategoryId(item.Id, user.ChannelId);
                        list.Add(new FeaturedListMenuCategory() { MenuCategory = item, ProductCount = productList != null ? productList.Count : 0 });
                    }
                }

                apiData.ResultStatus = ResultStatus.SUCCESS.ToString();
                apiData.ResultStatusMessage = "returned successfully";
                apiData.ReturnData = list;
            }
            catch (Exception ex)
            {
                apiData.ResultStatus = ResultStatus.ERROR.ToString();
                apiData.ResultStatusMessage = ex.Message;
                apiData.ReturnData = null;
            }

            return apiData;
        }
    }
}
