// Stand-in for Prime31's Facebook plug-in (Prime31): no network and no sign-in service. A login
// opens a session at once and raises sessionOpenedEvent; the share dialog raises
// shareDialogSucceededEvent. Each call prints what the plug-in would do.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public class P31Error
    {
        public string message;
    }

    public static class FacebookManager
    {
        public static event Action<P31Error> loginFailedEvent;
        public static event Action sessionOpenedEvent;
        public static event Action<string> shareDialogSucceededEvent;
        public static event Action<P31Error> shareDialogFailedEvent;

        internal static void RaiseSessionOpened()
        {
            if (sessionOpenedEvent != null)
            {
                sessionOpenedEvent();
            }
        }

        internal static void RaiseShareDialogSucceeded()
        {
            if (shareDialogSucceededEvent != null)
            {
                shareDialogSucceededEvent(string.Empty);
            }
        }
    }

    public static class FacebookAndroid
    {
        static bool isSessionOpen;

        public static void init(bool printDebugLogs)
        {
            Debug.Log("Facebook: init");
        }

        public static bool isSessionValid()
        {
            return isSessionOpen;
        }

        public static void loginWithReadPermissions(string[] permissions)
        {
            Debug.Log("Facebook: login with " + string.Join(", ", permissions));
            isSessionOpen = true;
            FacebookManager.RaiseSessionOpened();
        }

        public static void showFacebookShareDialog(Dictionary<string, object> parameters)
        {
            Debug.Log("Facebook: share dialog for " + parameters["contentURL"]);
            FacebookManager.RaiseShareDialogSucceeded();
        }
    }
}
