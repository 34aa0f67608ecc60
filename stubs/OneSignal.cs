// Stand-in for the OneSignal push plug-in: there is no device, so nothing is subscribed; the host
// delivers a notification with Deliver, as the service would, to the handlers kept by EndInit.
using System;
using System.Collections.Generic;
using System.Text.Json;

public class OneSignal
{
    public enum LOG_LEVEL { NONE, VERBOSE }
    public enum OSInFocusDisplayOption { None, Notification }

    public static OSInFocusDisplayOption inFocusDisplayType;
    /// <summary>
    /// Neither observer event is ever raised in this stub; the OneSignal plug-in raises them when
    /// permission or subscription changes.
    /// </summary>
    public static event Action<OSPermissionStateChanges> permissionObserver;
    public static event Action<OSSubscriptionStateChanges> subscriptionObserver;

    static Action<OSNotification> received;
    static Action<OSNotificationOpenedResult> opened;

    public static void SetLogLevel(LOG_LEVEL logLevel, LOG_LEVEL visualLevel)
    {
    }

    public static UnityBuilder StartInit(string appId)
    {
        return new UnityBuilder();
    }

    /// <summary>
    /// This stub always returns a new state with subscribed false and a null userId, where the
    /// plug-in reports the device's real subscription.
    /// </summary>
    public static OSPermissionSubscriptionState GetPermissionSubscriptionState()
    {
        return new OSPermissionSubscriptionState();
    }

    /// <summary>
    /// The host's part: calls the received handler, then the opened one when opened.
    /// </summary>
    public static void Deliver(string body, Dictionary<string, object> additionalData, bool opened)
    {
        var notification = new OSNotification
        {
            displayType = inFocusDisplayType,
            payload = new OSNotificationPayload { body = body, additionalData = additionalData }
        };
        received?.Invoke(notification);
        if (opened)
            OneSignal.opened?.Invoke(new OSNotificationOpenedResult { notification = notification });
    }

    public class UnityBuilder
    {
        Action<OSNotification> onReceived;
        Action<OSNotificationOpenedResult> onOpened;

        public UnityBuilder HandleNotificationReceived(Action<OSNotification> handler)
        {
            onReceived = handler;
            return this;
        }

        public UnityBuilder HandleNotificationOpened(Action<OSNotificationOpenedResult> handler)
        {
            onOpened = handler;
            return this;
        }

        public void EndInit()
        {
            received = onReceived;
            opened = onOpened;
        }
    }
}

public class OSNotification
{
    public OneSignal.OSInFocusDisplayOption displayType;
    public OSNotificationPayload payload;
}

public class OSNotificationPayload
{
    public string body;
    public Dictionary<string, object> additionalData;
}

public class OSNotificationAction
{
    public string actionID;
}

public class OSNotificationOpenedResult
{
    public OSNotification notification;
    public OSNotificationAction action = new OSNotificationAction();
}

public class OSPermissionState
{
    public bool status;
}

public class OSSubscriptionState
{
    public bool subscribed;
    public string userId;
}

public class OSPermissionStateChanges
{
    public OSPermissionState to;
}

public class OSSubscriptionStateChanges
{
    public OSSubscriptionState to;
}

public class OSPermissionSubscriptionState
{
    public OSSubscriptionState subscriptionStatus = new OSSubscriptionState();
}

namespace OneSignalPush.MiniJSON
{
    public static class Json
    {
        public static string Serialize(object obj)
        {
            return JsonSerializer.Serialize(obj);
        }
    }
}
