/*
 * Lists the icon choices for notifications, numbered from Bell (0) to Star (5).
 */
namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon
    {
        Bell,
        Clock,
        Event,
        Heart,
        Message,
        Star
    }
}
