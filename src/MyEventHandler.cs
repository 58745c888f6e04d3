/*
 * Receives the native plugin's callbacks for ads, sign-in, cloud state, achievements and in-app
 * purchases, and passes them on to game singletons or to static events. Each static event starts
 * as a no-op delegate, so the handlers can raise it without a null check. A video's result reaches
 * onvideoend once, and the event is then reset. After a successful sign-in, the handler requests
 * app state slot 0 and the achievements list. Those results come back through
 * GameServices_onStateLoaded and GameServices_onAchievementsLoaded, which write them into local
 * progress.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using AndroidPlugin;
using System.Collections.Generic;

public class MyEventHandler : EventHandler
{
    /// <summary>
    /// Callers subscribe here before showing a video. The close and reward handlers replace the
    /// delegate after raising it, so every subscriber must subscribe again for the next video.
    /// </summary>
    public static event System.Action<ShowResult> onvideoend = (ShowResult r) => { return; };
    /// <summary>
    /// These three events are raised only by the matching GameServices sign-in callbacks below.
    /// Their no-op start lets them fire when nobody has subscribed.
    /// </summary>
    public static event System.Action eventGameServices_onSignInFailed = () => { return; };
    public static event System.Action eventGameServices_onSignInSucceeded = () => { return; };
    public static event System.Action eventGameServices_onSignInCanceled = () => { return; };

    /// <summary>
    /// The interstitial index is ignored, and only the load and close notifications reach
    /// PluginScript.
    /// </summary>
    public override void Adskit_onInterstitialAdLoaded(int index)
    {
        PluginScript.Instance.NotifyInterstitielLoaded();
    }

    public override void Adskit_onInterstitialAdClosed(int index)
    {
        PluginScript.Instance.NotifyInterstitielClosed();
    }

    /// <summary>
    /// The index goes on to PluginScript so it can track which video slot is ready.
    /// </summary>
    public override void Adskit_onVideoLoaded(int index)
    {
        PluginScript.Instance.Adskit_onVideoLoaded(index);
        Debug.Log("Adskit_onVideoLoaded (" + index + ")");
    }

    /// <summary>
    /// A close that reaches the subscribers reports Skipped. If the reward callback already ran for
    /// this video, onvideoend is the no-op by now, so the close reaches nobody.
    /// </summary>
    public override void Adskit_onVideoClosed(int index)
    {
        Debug.Log("Adskit_onVideoClosed (" + index + ")");
        onvideoend(ShowResult.Skipped);
        // Inside the declaring class, assigning to the event field drops all subscribers. This
        // keeps one result per subscription.
        onvideoend = (ShowResult r) => { return; };
        // The next video for this slot is requested at once, so a later show has one to use.
        PluginScript.Instance.Adskit_reload(index);
    }

    public override void Adskit_onVideoReward(int index)
    {
        Debug.Log("Adskit_onVideoReward (" + index + ")");
        // The reward callback reports Finished to the current subscribers before resetting and
        // reloading, just as the close handler does.
        onvideoend(ShowResult.Finished);
        onvideoend = (ShowResult r) => { return; };
        PluginScript.Instance.Adskit_reload(index);
    }

    /// <summary>
    /// The failure is only logged. onvideoend is not raised, so its subscribers stay attached until
    /// a later close or reward.
    /// </summary>
    public override void Adskit_onVideoAdFailedToLoad(int index)
    {
        Debug.Log("Adskit_onVideoAdFailedToLoad (" + index + ")");
    }

    public override void Adskit_onVideoAdLeftApplication(int index)
    {
        Debug.Log("Adskit_onVideoAdLeftApplication (" + index + ")");
    }

    public override void Adskit_onVideoAdOpened(int index)
    {
        Debug.Log("Adskit_onVideoAdOpened (" + index + ")");
    }

    /// <summary>
    /// Start events have no effect.
    /// </summary>
    public override void Adskit_onVideoStarted(int index)
    {
    }

    /// <summary>
    /// The key is forwarded only when an AppOfTheDayU5 instance exists. Otherwise it is dropped.
    /// </summary>
    public override void Mmusia_AppOfTheDayReady(string key)
    {
        if (AppOfTheDayU5.Instance)
        {
            AppOfTheDayU5.Instance.AppOfTheDayReady(key);
        }
    }

    public override void GameServices_onSignInFailed()
    {
        eventGameServices_onSignInFailed();
    }

    /// <summary>
    /// Subscribers hear of success first. Then app state key 0 and the achievements are requested,
    /// and their data arrives later through the two load callbacks.
    /// </summary>
    public override void GameServices_onSignInSucceeded()
    {
        eventGameServices_onSignInSucceeded();
        GameServices.AppState.load(0);
        GameServices.Achievements.load();
    }

    public override void GameServices_onSignInCanceled()
    {
        eventGameServices_onSignInCanceled();
    }

    /// <summary>
    /// Conflicts are always settled in favour of localData under the given resolvedVersion.
    /// serverData is discarded.
    /// </summary>
    public override void GameServices_onStateConflict(int stateKey, string resolvedVersion, byte[] localData, byte[] serverData)
    {
        GameServices.AppState.resolve(stateKey, resolvedVersion, localData);
    }

    /// <summary>
    /// The statusCode and stateKey are not checked. When CheckAmazon.is_Amazon is set, the data is
    /// dropped, and otherwise the raw bytes go to CloudManager.
    /// </summary>
    public override void GameServices_onStateLoaded(int statusCode, int stateKey, byte[] data)
    {
        if (CheckAmazon.is_Amazon)
        {
            return;
        }

        CloudManager.Instance.dataReceived(data);
    }

    /// <summary>
    /// Each unlocked achievement raises the local counter behind it to that achievement's
    /// threshold. A counter already past the threshold stays as it is. For example, with
    /// nb_2players at 3, "Competitive Friends" sets it to 10, while at 25 it is left alone.
    /// </summary>
    public override void GameServices_onAchievementsLoaded(int statusCode, List<GameServices.Achievements.Achievement> data)
    {
        foreach (GameServices.Achievements.Achievement a in data)
        {
            if (a.state == GameServices.Achievements.Achievement.State.UNLOCKED)
            {
                // This return ends the whole loop, not just the current entry. So if
                // Achievements.I is missing or Pictures.Items is empty, no later achievement is
                // applied.
                if (Achievements.I == null || Pictures.Items.Length == 0) { return; }
                switch (a.name)
                {
                    case "Fan":
                        if (Achievements.I.nb_facebook.Value < 1) { Achievements.I.nb_facebook.Value = 1; }
                        break;
                    case "Share Your Joy":
                        if (Achievements.I.nb_share.Value < 1) { Achievements.I.nb_share.Value = 1; }
                        break;
                    case "One Star":
                        if (Achievements.I.nb_images_1_stars.Value < 1) { Achievements.I.nb_images_1_stars.Value = 1; }
                        break;
                    case "Two Stars":
                        if (Achievements.I.nb_images_2_stars.Value < 1) { Achievements.I.nb_images_2_stars.Value = 1; }
                        break;
                    case "Three Stars":
                        if (Achievements.I.nb_images_3_stars.Value < 1) { Achievements.I.nb_images_3_stars.Value = 1; }
                        break;
                    case "The Ultimate Discovery":
                        // These two time values move the other way: any positive value is lowered
                        // to 0.
                        if (Achievements.I.worst_diff_time_found.Value > 0) { Achievements.I.worst_diff_time_found.Value = 0; }
                        break;
                    case "Sprint to the Finish Line":
                        if (Achievements.I.best_time_image.Value > 0) { Achievements.I.best_time_image.Value = 0; }
                        break;
                    case "A Friendly Game":
                        if (Achievements.I.nb_2players.Value < 1) { Achievements.I.nb_2players.Value = 1; }
                        break;
                    case "Competitive Friends":
                        if (Achievements.I.nb_2players.Value < 10) { Achievements.I.nb_2players.Value = 10; }
                        break;
                    case "Who is the best Spotter?":
                        if (Achievements.I.nb_2players.Value < 50) { Achievements.I.nb_2players.Value = 50; }
                        break;
                    case "Star Collector":
                        if (Achievements.I.nb_images_with_3stars.Value < 10) { Achievements.I.nb_images_with_3stars.Value = 10; }
                        break;
                    case "Starting my collection":
                        // The counter is rebuilt from pictures with index above 0 that are
                        // available, and 1 is the fallback. For example, three such pictures give
                        // 3, and none give 1.
                        if (Achievements.I.nb_images_bought.Value < 1)
                        {
                            int c = 0;
                            if (Pictures.Count > 0 && Pictures.Items != null && Pictures.Items.Length > 0)
                            {
                                // The loop runs to Pictures.Count but indexes Pictures.Items, so
                                // it relies on Count not exceeding Items.Length.
                                for (int i = 0; i < Pictures.Count; i++)
                                {
                                    if (Pictures.Items[i].index > 0 && Pictures.Items[i].available.Value) { c++; }
                                }
                            }
                            Achievements.I.nb_images_bought.Value = c > 0 ? c : 1;
                        }
                        break;
                    case "I want'em All!":
                        if (Achievements.I.nb_images_bought.Value < 9) { Achievements.I.nb_images_bought.Value = 9; }
                        break;
                    case "Let's call it Training":
                        if (Achievements.I.nb_full_lost.Value < 1) { Achievements.I.nb_full_lost.Value = 1; }
                        break;
                    case "You are clearly the Best!":
                        if (Achievements.I.nb_2players_full_lost.Value < 1) { Achievements.I.nb_2players_full_lost.Value = 1; }
                        break;
                    case "Status Quo":
                        if (Achievements.I.nb_2players_equality.Value < 1) { Achievements.I.nb_2players_equality.Value = 1; }
                        break;
                    case "Blind Eye":
                        if (Achievements.I.nb_3stars_blind.Value < 1) { Achievements.I.nb_3stars_blind.Value = 1; }
                        break;
                    case "You are so Fast!":
                        if (Achievements.I.nb_3stars_hard.Value < 1) { Achievements.I.nb_3stars_hard.Value = 1; }
                        break;
                    case "Precision is your Last Name":
                        if (Achievements.I.nb_images_3_stars_no_errors.Value < 1) { Achievements.I.nb_images_3_stars_no_errors.Value = 1; }
                        break;
                    // These ten cases index Pictures.Items[0] through [9] directly, and the guard
                    // above only checks for a non-empty array. Each case needs Items to hold the
                    // index it uses.
                    case "#1 Oggy's Double":
                        if(Pictures.Items[0].special_spot.Value < 1) { Pictures.Items[0].special_spot.Value = 1; }
                        break;
                    case "#2 The Missing Rose":
                        if (Pictures.Items[1].special_spot.Value < 1) { Pictures.Items[1].special_spot.Value = 1; }
                        break;
                    case "#3 Kitchen Mess":
                        if (Pictures.Items[2].special_spot.Value < 1) { Pictures.Items[2].special_spot.Value = 1; }
                        break;
                    case "#4 Oggy in the arena":
                        if (Pictures.Items[3].special_spot.Value < 1) { Pictures.Items[3].special_spot.Value = 1; }
                        break;
                    case "#5 Garden Party":
                        if (Pictures.Items[4].special_spot.Value < 1) { Pictures.Items[4].special_spot.Value = 1; }
                        break;
                    case "#6 The Great Pyramid Mystery":
                        if (Pictures.Items[5].special_spot.Value < 1) { Pictures.Items[5].special_spot.Value = 1; }
                        break;
                    case "#7 Indoor Chase":
                        if (Pictures.Items[6].special_spot.Value < 1) { Pictures.Items[6].special_spot.Value = 1; }
                        break;
                    case "#8 Gladiator Oggy":
                        if (Pictures.Items[7].special_spot.Value < 1) { Pictures.Items[7].special_spot.Value = 1; }
                        break;
                    case "#9 A Truce for Christmas":
                        if (Pictures.Items[8].special_spot.Value < 1) { Pictures.Items[8].special_spot.Value = 1; }
                        break;
                    case "#10 Through the Ages":
                        if (Pictures.Items[9].special_spot.Value < 1) { Pictures.Items[9].special_spot.Value = 1; }
                        break;

                }
            }
        }
    }

    /// <summary>
    /// Product and purchase callbacks are received but ignored, so no purchase state changes here.
    /// </summary>
    public override void Inapp_onProductDetails(List<Inapp.ProductDetails> data)
    {
    }

    public override void Inapp_onPurchaseDetails(List<Inapp.PurchaseDetails> data)
    {
    }

    public override void Inapp_onPurchase(Inapp.PurchaseDetails data)
    {
    }
}
