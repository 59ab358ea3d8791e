/*
 * Alert levels that controllers put in TempData RedirectReasonType for the view.
 */
namespace PriraTia.VelnoVo.Controllers
{
    public enum AlertMessageType
    {
        Success,
        Warning,
        Danger,
        Error,
        Failure
    }
}
