/*
 * Shares a link through the Prime31 Facebook Android plugin and rewards coins when sharing
 * succeeds. The first instance persists across scenes and later copies destroy themselves.
 * OpenFacebook shows the share dialog when a session is valid and otherwise starts a login. The
 * session-opened handler then calls OpenFacebook again, so the share follows a successful login.
 * Success adds coinReward to the integer stored under the coinData key and raises PostSucceeded.
 */
using System.Collections.Generic;
using UnityEngine;
using Prime31;
using System;

public class FacebookIntegration : MonoBehaviour
{
    public static FacebookIntegration Instance = null;
    public string facebookTitle;
    public string description;
    public string iconURL;
    public string rateUsLink;
    public string coinData;
    public int coinReward;

    public event OnPostSucceededEventHandler PostSucceeded;
    protected virtual void OnPostSucceeded() { if (PostSucceeded != null) PostSucceeded(this, EventArgs.Empty); }

    void Awake()
    {
        if (Instance)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
    }

    void Start()
    {
        FacebookAndroid.init(true);
        FacebookManager.loginFailedEvent += FacebookManager_loginFailedEvent;
        FacebookManager.sessionOpenedEvent += FacebookManager_sessionOpenedEvent;
        FacebookManager.shareDialogSucceededEvent += FacebookManager_shareDialogSucceededEvent;
        FacebookManager.shareDialogFailedEvent += FacebookManager_shareDialogFailedEvent;
    }

    public void OpenFacebook()
    {
        if (FacebookAndroid.isSessionValid())
        {
            Dictionary<string, object> FB_SHARE_LINK_PARAMS = new Dictionary<string, object>()
            {
                { "contentURL",rateUsLink},

                { "title", facebookTitle },

                {"imageURL",iconURL },
                { "description", description}
             };
            FacebookAndroid.showFacebookShareDialog(FB_SHARE_LINK_PARAMS);
        }
        else
        {
            FacebookAndroid.loginWithReadPermissions(new[] { "email", "user_birthday", "user_friends" });
        }
    }

    void FacebookManager_loginFailedEvent(P31Error error)
    {
    }

    void FacebookManager_sessionOpenedEvent()
    {
        OpenFacebook();
    }

    void FacebookManager_shareDialogSucceededEvent(string error)
    {
        // Example: 100 stored coins with a coinReward of 50 become 150.
        PlayerPrefs.SetInt(coinData, PlayerPrefs.GetInt(coinData) + coinReward);
        OnPostSucceeded();
    }

    void FacebookManager_shareDialogFailedEvent(P31Error error)
    {
    }
}
