/*
 * Builds the MVC routing table that maps short Portuguese paths onto controller actions. Routes
 * are tried in the order they are added, and the first pattern that fits wins, so the specific
 * patterns come first and the catch-all Default route comes last. Every MapRoute call except the
 * robots.txt one passes the PriraTia.VelnoVo.Controllers namespace. Route values such as id,
 * productId or questionId reach action parameters of the same name through model binding.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace PriraTia.VelnoVo
{
    public class RouteConfig
    {
        /// <summary>
        /// A RouteCollection accepts each route name only once, so running this twice on the same
        /// collection throws at the first repeated name.
        /// </summary>
        public static void RegisterRoutes(RouteCollection routes)
        {
            // Requests for .axd handler resources skip MVC routing so their own HTTP handlers
            // serve them; {*pathInfo} absorbs any trailing path.
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            // Requests ending in the .axdx extension skip routing in the same way as .axd.
            routes.IgnoreRoute("{resource}.axdx/{*pathInfo}");
            // Favicon requests never reach a controller.
            routes.IgnoreRoute("favicon.ico");

            #region Account

            // URL helpers and RedirectToRoute look routes up by these names. The namespace array
            // stops a same-named controller in another namespace from being chosen. AuthFilter's
            // ~/entrar redirect lands here.
            routes.MapRoute("AccountLogin", "entrar/",
                            new { controller = "Account", action = "Login" }, 
                            new[] { "PriraTia.VelnoVo.Controllers" }
                            );

            routes.MapRoute("AccountPasswordRecovery", "esqueci/",
                            new { controller = "Account", action = "PasswordRecovery" },
                            new[] { "PriraTia.VelnoVo.Controllers" }
                            );

            routes.MapRoute("AccountLogout", "sair/",
                            new { controller = "Account", action = "Logout" },
                            new[] { "PriraTia.VelnoVo.Controllers" }
                            );

            routes.MapRoute("AccountUnauthorized", "sem-autorizacao/",
                            new { controller = "Account", action = "Unauthorized" },
                            new[] { "PriraTia.VelnoVo.Controllers" }
                            );

            #endregion

            #region User

            // Both admin/ and admin/{id} below reach User.Create; only the second supplies an id
            // route value.
            routes.MapRoute("UserCreate", "admin/",
                new { controller = "User", action = "Create" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            routes.MapRoute("UserList", "admins/",
                new { controller = "User", action = "List" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            // Exactly one segment after admin/ becomes id, so admin/12 gives id "12".
            // admin/remover/12 has two segments after admin/ and so falls through to UserDelete.
            routes.MapRoute("UserEdit", "admin/{id}",
                new { controller = "User", action = "Create" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            routes.MapRoute("UserDelete", "admin/remover/{id}",
                new { controller = "User", action = "Delete" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            routes.MapRoute("UserProfile", "perfil/",
                new { controller = "User", action = "Profile" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            // The action is matched by its name, underscore included, and the URL carries no id.
            routes.MapRoute("UserProfileEdit", "perfil/atualizar-senha",
                new { controller = "User", action = "_PasswordChange" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            #endregion

            #region UserMobile

            routes.MapRoute("UserMobileList", "usuarios/",
                new { controller = "UserMobile", action = "List" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            // The literal exportar segment separates this from usuarios/, so the two never
            // compete.
            routes.MapRoute("UserMobileExport", "usuarios/exportar",
                new { controller = "UserMobile", action = "Export" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            // id has no default, so usuario/ on its own does not match here.
            routes.MapRoute("UserMobileCreate", "usuario/{id}",
                new { controller = "UserMobile", action = "Create" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            // This pattern has three segments ending in the literal remover, so usuario/5/remover
            // cannot match the two-segment usuario/{id}.
            routes.MapRoute("UserMobileDelete", "usuario/{id}/remover",
                new { controller = "UserMobile", action = "Delete" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            // This shares the usuario/{id} prefix but goes to a different controller. The id sits
            // in the same position as in the routes above.
            routes.MapRoute("ProductQuizUserMobileAnswerList", "usuario/{id}/relatorio",
                new { controller = "ProductQuizUserMobileAnswer", action = "List" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            #endregion

            #region MenuCategory

            routes.MapRoute("MenuCategoryList", "categorias/",
                new { controller = "MenuCategory", action = "List" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            routes.MapRoute("MenuCategoryExport", "categorias/exportar",
                new { controller = "MenuCategory", action = "Export" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            // categoria/{id} and categoria both reach Create. Their segment counts differ, so
            // their order relative to each other does not matter.
            routes.MapRoute("MenuCategoryEdit", "categoria/{id}",
                new { controller = "MenuCategory", action = "Create" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            routes.MapRoute("MenuCategoryCreate", "categoria",
                new { controller = "MenuCategory", action = "Create" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            // With three segments, categoria/4/remover gives id 4 to Delete.
            routes.MapRoute("MenuCategoryDelete", "categoria/{id}/remover",
                new { controller = "MenuCategory", action = "Delete" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            #endregion

            #region Product

            routes.MapRoute("ProductList", "produtos/",
                new { controller = "Product", action = "List" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            routes.MapRoute("ProductExport", "produtos/exportar",
                new { controller = "Product", action = "Export" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            // produto/{id} has two segments, while the product-video routes below have three or
            // more, so produto/7 always lands here.
            routes.MapRoute("ProductEdit", "produto/{id}",
                new { controller = "Product", action = "Create" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            routes.MapRoute("ProductCreate", "produto",
                new { controller = "Product", action = "Create" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            routes.MapRoute("ProductDelete", "produto/{id}/remover",
                new { controller = "Product", action = "Delete" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            #endregion

            #region ProductVideo

            // Under a product, the key arrives as productId, not id, so the action parameter must
            // use that name to receive it.
            routes.MapRoute("ProductVideoList", "produto/{productId}/videos",
                new { controller = "ProductVideo", action = "List" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            // Four segments: produto/3/video/8 gives productId 3 and id 8.
            routes.MapRoute("ProductVideoEdit", "produto/{productId}/video/{id}",
                new { controller = "ProductVideo", action = "Create" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            routes.MapRoute("ProductVideoCreate", "produto/{productId}/video",
                new { controller = "ProductVideo", action = "Create" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            // Five segments, so this never collides with the four-segment edit route above.
            routes.MapRoute("ProductVideoDelete", "produto/{productId}/video/{id}/remover",
                new { controller = "ProductVideo", action = "Delete" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            #endregion

            #region ProductVideoQuestion

            // The parent video key arrives as productVideoId across this group.
            routes.MapRoute("ProductVideoQuestionList", "video/{productVideoId}/quizzes",
                new { controller = "ProductVideoQuestion", action = "List" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            routes.MapRoute("ProductVideoQuestionEdit", "video/{productVideoId}/quiz/{id}",
                new { controller = "ProductVideoQuestion", action = "Create" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            routes.MapRoute("ProductVideoQuestionCreate", "video/{productVideoId}/quiz",
                new { controller = "ProductVideoQuestion", action = "Create" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            routes.MapRoute("ProductVideoQuestionDelete", "video/{productVideoId}/quiz/{id}/remover",
                new { controller = "ProductVideoQuestion", action = "Delete" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            // Only questionId is supplied, and no video key comes with it.
            routes.MapRoute("ProductVideoQuestionReport", "questao/{questionId}/relatorio",
                new { controller = "ProductVideoQuestionReport", action = "List" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            #endregion

            #region ProductVideoAnswer

            // This shares the video/{productVideoId} prefix with the quiz routes but ends in the
            // literal relatorio, so it does not clash with quizzes.
            routes.MapRoute("ProductVideoReport", "video/{productVideoId}/relatorio",
               new { controller = "ProductVideoReport", action = "List" },
               new[] { "PriraTia.VelnoVo.Controllers" }
           );

            routes.MapRoute("ProductVideoAnswerReport", "respostas/relatorio",
               new { controller = "ProductVideoAnswerReport", action = "List" },
               new[] { "PriraTia.VelnoVo.Controllers" }
           );

            #endregion

            #region Slider

            routes.MapRoute("SliderList", "sliders/",
                new { controller = "Slider", action = "List" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            routes.MapRoute("SliderExport", "sliders/exportar",
                new { controller = "Slider", action = "Export" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            // slider/{id} edits and the bare slider path below creates; both reach Create.
            routes.MapRoute("SliderEdit", "slider/{id}",
                new { controller = "Slider", action = "Create" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            routes.MapRoute("SliderCreate", "slider",
                new { controller = "Slider", action = "Create" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            routes.MapRoute("SliderDelete", "slider/{id}/remover",
                new { controller = "Slider", action = "Delete" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            #endregion

            #region Permission

            routes.MapRoute("PermissionList", "permissoes/",
                new { controller = "Permission", action = "List" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            routes.MapRoute("PermissionExport", "permissoes/exportar",
                new { controller = "Permission", action = "Export" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            // The same list/export/edit/create/delete layout as the other resources, here for
            // permissions.
            routes.MapRoute("PermissionEdit", "permissao/{id}",
                new { controller = "Permission", action = "Create" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            routes.MapRoute("PermissionCreate", "permissao",
                new { controller = "Permission", action = "Create" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            routes.MapRoute("PermissionDelete", "permissao/{id}/remover",
                new { controller = "Permission", action = "Delete" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            #endregion

            #region Report

           // The action name equals the controller name here rather than List.
           routes.MapRoute("ReportListGoal", "relatorio",
                new { controller = "ReportListGoal", action = "ReportListGoal" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );    
            
            // Three segments, so relatorio/respostas does not fit here and goes to the next route
            // instead.
            routes.MapRoute("ReportListUserMobileGoal", "relatorio/{categoryId}/respostas",
                new { controller = "ReportListUserMobile", action = "ReportListUserMobile" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            // This reaches the same action as the route above, but categoryId is absent from the
            // route values.
            routes.MapRoute("ReportListUserMobileGoalNofilter", "relatorio/respostas",
                new { controller = "ReportListUserMobile", action = "ReportListUserMobile" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            // Four segments: relatorio/10/detalhe/3 gives userMobileId 10 and videoId 3.
            routes.MapRoute("ReportListUserMobileAnswer", "relatorio/{userMobileId}/detalhe/{videoId}",
                 new { controller = "ReportListUserMobileAnswer", action = "ReportListUserMobileAnswer" },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

            #endregion Report

            // No namespaces argument is passed, so controller lookup for this route is not limited
            // to one namespace.
            routes.MapRoute("Robots.txt", "robots.txt",
              new { controller = "Home", action = "Robots" }
            );

            // AuthFilter sends users whose profile type is not allowed to ~/401, which this route
            // serves.
            routes.MapRoute("NonAuthorized", "401/",
                new { controller = "Error", action = "Http401" },
            new[] { "PriraTia.VelnoVo.Controllers" }
            );

            // This catch-all fits any path of up to three segments, so routes added after it would
            // never see such paths. / gives Home.Index, and Product/List/4 gives controller
            // Product, action List and id 4.
            routes.MapRoute(
                "Default",
                "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional },
                new[] { "PriraTia.VelnoVo.Controllers" }
            );

        }
    }
}
