/*
 * Fixed integer notification ids. The three values, 25, 5 and 30, are distinct.
 */
namespace DorveRio.Common
{
    public sealed class Notifications
    {
        public const int TimeRecorderPageNotification = 25;
        public const int SettingsPageNotification = 5;
        public const int NewConversationMessageNotification = 30;
    }
}
