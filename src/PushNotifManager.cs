/*
 * Sets up OneSignal push notifications and reacts to the unlock_for_30days key in a notification's
 * additional data. Start configures logging, registers the received and opened handlers, and sets
 * in-focus display to notifications. It also subscribes the permission and subscription observers,
 * which OnDestroy removes again, and logs the current subscription state. A received notification
 * forwards the key's integer value to the static OnPushNotifReceivedData_Unlocked30Days callback.
 * An opened one stores that value in PlayerPrefs along with the current local time. Both handlers
 * also record a text in extraMessage.
 */
using UnityEngine;
using OneSignalPush.MiniJSON;
using System.Collections.Generic;
using UnityEngine.Events;
using System;

public class PushNotifManager : MonoBehaviour
{
    /// <summary>
    /// Static so the static handlers can raise it; listeners get the key name and its parsed
    /// integer, and nothing is raised while it is null.
    /// </summary>
    public static UnityAction<string, int> OnPushNotifReceivedData_Unlocked30Days;

    /// <summary>
    /// Holds the latest notification text or pressed button id; it is reset in Start and
    /// overwritten by each handler.
    /// </summary>
    private static string extraMessage = null;

    // Use this for initialization
    void Start()
    {
        extraMessage = null;

        // Set OneSignal to show logs on why a notification isn't being shown.
        OneSignal.SetLogLevel(OneSignal.LOG_LEVEL.VERBOSE, OneSignal.LOG_LEVEL.NONE);

        // Replace 'YOUR_ONESIGNAL_APP_ID' with your OneSignal App ID.
        OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID")
          .HandleNotificationReceived(HandleNotificationReceived)
          .HandleNotificationOpened(HandleNotificationOpened)
          .EndInit();

        // OSInFocusDisplayOption.None -  No action in-focus.
        // OSInFocusDisplayOption.Notification - Notification will ALWAYS show with a local notification. (recommended setting)
        OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;

        OneSignal.permissionObserver += OneSignal_permissionObserver;
        OneSignal.subscriptionObserver += OneSignal_subscriptionObserver;

        var pushState = OneSignal.GetPermissionSubscriptionState();

        UnityEngine.Debug.Log("pushState.subscriptionStatus.subscribed : " + pushState.subscriptionStatus.subscribed);
        UnityEngine.Debug.Log("pushState.subscriptionStatus.userId : " + pushState.subscriptionStatus.userId);
    }

    void OnDestroy()
    {
        OneSignal.permissionObserver -= OneSignal_permissionObserver;
        OneSignal.subscriptionObserver -= OneSignal_subscriptionObserver;
    }

    void OneSignal_subscriptionObserver(OSSubscriptionStateChanges stateChanges)
    {
        Debug.Log("stateChanges: " + stateChanges);
        Debug.Log("stateChanges.to.userId: " + stateChanges.to.userId);
        Debug.Log("stateChanges.to.subscribed: " + stateChanges.to.subscribed);
    }

    void OneSignal_permissionObserver(OSPermissionStateChanges stateChanges)
    {
        Debug.Log("stateChanges.to.status: " + stateChanges.to.status);
    }

    // Gets called when a notification is received.
    private static void HandleNotificationReceived(OSNotification notification)
    {
        OSNotificationPayload payload = notification.payload;
        string message = payload.body;
        print("GameControllerExample:HandleNotificationReceived: " + message);
        print("displayType: " + notification.displayType);

        extraMessage = "Notification received with text: " + message;

        Dictionary<string, object> additionalData = payload.additionalData;
        // Without additional data there is nothing to unlock, so the handler stops after recording
        // the message.
        if (additionalData == null)
        {
            Debug.Log("[HandleNotificationReceived] Additional Data == null");
            return;
        }

        if (additionalData.ContainsKey("unlock_for_30days"))
        {
            if (OnPushNotifReceivedData_Unlocked30Days != null)
            {
                // int.Parse throws if the value's text is not an integer: "30" passes as 30, but
                // "30 days" throws before the log below runs.
                OnPushNotifReceivedData_Unlocked30Days.Invoke("unlock_for_30days", int.Parse(additionalData["unlock_for_30days"].ToString()));
            }
        }

        Debug.Log("[HandleNotificationReceived] message " + message + ", additionalData: " + Json.Serialize(additionalData));
    }

    // Gets called when the player opens the notification.
    public static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
        OSNotificationPayload payload = result.notification.payload;
        string message = payload.body;
        string actionId = result.action.actionID;

        print("GameControllerExample:HandleNotificationOpened: " + message);

        extraMessage = "Notification opened with text: " + message;
        Dictionary<string, object> additionalData = result.notification.payload.additionalData;
        if (additionalData == null)
        {
            Debug.Log("[HandleNotificationOpened] Additional Data == null");
        }
        else
        {
            if (additionalData.ContainsKey("unlock_for_30days"))
            {
                // Unlike the received path, this persists the value instead of raising the
                // callback: the count goes under unlock_for_30days, and the current local time
                // goes as text under a second key.
                PlayerPrefs.SetInt("unlock_for_30days", int.Parse(additionalData["unlock_for_30days"].ToString()));
                PlayerPrefs.SetString("unlock_for_30days_datetime", DateTime.Now.ToString());
            }

            Debug.Log("[HandleNotificationOpened] message " + message + ", additionalData: " + Json.Serialize(additionalData));
        }

        // Runs even when there is no additional data; a non-null action id replaces the
        // opened-text message set above.
        if (actionId != null)
        {
            // actionSelected equals the id on the button the user pressed.
            // actionSelected will equal "__DEFAULT__" when the notification itself was tapped when buttons were present.
            extraMessage = "Pressed ButtonId: " + actionId;
        }
    }
}
