/*
 * Exposes product listing, detail and featured endpoints to mobile clients, each wrapped in the
 * same SUCCESS or ERROR envelope after token validation. Listing resolves the category first and
 * filters its products by the caller's channel. Detail loads the product and attaches its videos,
 * marking each with the caller's viewing state and unviewed questions. It then adds the caller's
 * completion percentage for that product. Missing records are raised as exceptions so the shared
 * catch reports them.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Http;
using PriraTia.LorriNix.Business;
using PriraTia.LorriNix.Enumerator;
using PriraTia.LorriNix.Transfer;

namespace PriraTia.VelnoVo.ControllersApi
{
    [RoutePrefix("api/product")]
    public class ProductController : _BaseApiController
    {
        [HttpGet]
        [Route("list")]
        public ApiTransferData<ProductListModel> List(int menuCategoryId)
        {
            ApiTransferData<ProductListModel> apiData = new ApiTransferData<ProductListModel>();

            try
            {
                UserMobile user = this.TokenIsValid();

                // The category is fetched before the products so that an unknown id fails with
                // "Category not found" instead of returning an empty list.
                MenuCategory category = new MenuCategoryBO().GetById(menuCategoryId);

                if (category != null)
                {
                    IList<Product> productList = new ProductBO().GetByFatherMenuCategoryId(menuCategoryId, user.ChannelId);

                    apiData.ResultStatus = ResultStatus.SUCCESS.ToString();
                    apiData.ResultStatusMessage = "returned successfully";
                    apiData.ReturnData = new ProductListModel() { MenuCategory = category, ProductList = productList };
                }
                else
                {
                    throw new Exception("Category not found");
                }
            }
            catch (Exception ex)
            {
                apiData.ResultStatus = ResultStatus.ERROR.ToString();
                apiData.ResultStatusMessage = ex.Message;
                apiData.ReturnData = null;
            }

            return apiData;
        }

        [HttpGet]
        [Route("detail")]
        public ApiTransferData<ProductDetailModel> Detail(int productId)
        {
            ApiTransferData<ProductDetailModel> apiData = new ApiTransferData<ProductDetailModel>();

            try
            {
                UserMobile user = this.TokenIsValid();

                Product productDetail = new ProductBO().GetById(productId);

                if (productDetail != null)
                {
                    ProductVideoBO productVideoBo = new ProductVideoBO();
                    // The video list is loaded onto the product itself, so the returned Product
                    // carries its videos.
                    productDetail.ProductVideoList = productVideoBo.GetByProductId(productId);

                    ProductQuizUserMobilePrizeBO productQuizUserMobilePrizeBO = new ProductQuizUserMobilePrizeBO();
                    // Each video gets one prize lookup and one question load for this user.
                    foreach (ProductVideo productVideo in productDetail.ProductVideoList)
                    {
                        var productQuizUserMobilePrize = productQuizUserMobilePrizeBO.GetByUserMobileIdAndVideoId(user.Id, productVideo.Id);
                        productVideo.LoadProductVideoQuestionFullNotViewed(user.Id);
                        // With no prize record for this user and video, WasViewed is false;
                        // otherwise it copies the record's WasView value.
                        productVideo.WasViewed = productQuizUserMobilePrize != null ? productQuizUserMobilePrize.WasView : false;
                    }

                    apiData.ResultStatus = ResultStatus.SUCCESS.ToString();
                    apiData.ResultStatusMessage = "returned successfully";
                    // The int cast truncates the completion percentage from the business object,
                    // so 66.7 becomes 66.
                    apiData.ReturnData = new ProductDetailModel()
                    {
                        Product = productDetail,
                        LoggedUserCompletionPercentage = (int)productQuizUserMobilePrizeBO.GetModulePercentage(user.Id, productId)
                    };
                }
                else
                {
                    throw new Exception("Product not found");
                }
            }
            catch (Exception ex)
            {
                apiData.ResultStatus = ResultStatus.ERROR.ToString();
                apiData.ResultStatusMessage = ex.Message;
                apiData.ReturnData = null;
            }

            return apiData;
        }

        [HttpGet]
        [Route("featuredList")]
        public ApiTransferData<IList<Product>> FeaturedList()
        {
            ApiTransferData<IList<Product>> apiData = new ApiTransferData<IList<Product>>();

            try
            {
                UserMobile user = this.TokenIsValid();

                // The business object chooses featured products from this user's id, not from the
                // user's channel.
                IList<Product> productDestaqueList = new ProductBO().GetByFeaturedList(user.Id);

                apiData.ResultStatus = ResultStatus.SUCCESS.ToString();
                apiData.ResultStatusMessage = "returned successfully";
                apiData.ReturnData = productDestaqueList;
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

    /// <summary>
    /// Response for the list action: the resolved category with its channel-filtered products.
    /// </summary>
    public class ProductListModel
    {
        public MenuCategory MenuCategory { get; set; }
        public IList<Product> ProductList { get; set; }
    }

    /// <summary>
    /// Response for the detail action: the product with its videos and the caller's whole-number
    /// completion percentage for it.
    /// </summary>
    public class ProductDetailModel
    {
        public int LoggedUserCompletionPercentage { get; set; }
        public Product Product { get; set; }
    }
}
