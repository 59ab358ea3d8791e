/*
 * Four push notification kinds, numbered 1 to 4, with no EnumDescription labels.
 */
namespace PriraTia.LorriNix.Enumerator
{
    public enum PushNotificationType
    {
        CUSTOM_PUSH = 1,
        GIFT_CARD = 2,
        SUBSCRIPTION = 3,
        REPORT_PLAYGROUND = 4
    }
}
