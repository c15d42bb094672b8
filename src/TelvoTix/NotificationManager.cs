/*
 * Lists the kinds of user notice and forwards exception notices to IDE.NotifyUser, where the
 * REQUEST_, WARNING_ and INFO_ name prefixes pick the dialog's buttons and icon.
 */
using System;
using System.Windows.Forms;

namespace TelvoTix
{
    public enum NotifyType
    {
        ERROR_FILE_OPEN,
        ERROR_PROJECT_SAVE,
        ERROR_MISC,
        ERROR_CONNECTION_REQUIRED,
        ERROR_LADDER_RUN,
        ERROR_LADDER_STOP,
        ERROR_LADDER_LOAD,
        ERROR_EXCEPTION,
        REQUEST_MISC,
        REQUEST_FILE_OVERWRITE,
        REQUEST_DOWNLOAD_PROJECT,
        INFO_MISC,
        WARNING_MISC
    }

    static class NotificationManager
    {
        public static DialogResult NotifyUser(NotifyType type, Exception exception)
        {
            return IDE.NotifyUser(type, exception);
        }
    }
}
