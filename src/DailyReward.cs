/*
 * On Awake, compares now with the stored start-of-day of the last play and extends, keeps or
 * shrinks a consecutive-play streak. One second after Start, it shows the reward popup at most
 * once per counted day, adds coins to Pref.I.Money and saves through CloudManager. The first show
 * (showCount 1) uses the welcome elements and a base gift. Later shows use the daily elements,
 * with masks and checks for days 2, 3 and 4. doDisable and DoCoinsLoop share sfx_coinsLoop to stop
 * or finish the coin sound.
 */
using System.Collections;
using UnityEngine;

public class DailyReward : MonoBehaviour
{
    /// <summary>
    /// Local midnight of the last counted play day.
    /// </summary>
    public PlayerPreferenceDateTime lastPlay;
    public PlayerPreference consecutivePlay;
    public PlayerPreferenceBool isFirstLaunch;
    /// <summary>
    /// Incremented on every Awake; 1 selects the welcome layout, above 1 the daily layout.
    /// </summary>
    public PlayerPreference showCount;
    /// <summary>
    /// Set once a reward is granted; cleared when a new day is counted or Reset runs.
    /// </summary>
    public PlayerPreferenceBool alreadyShowed;

    /// <summary>
    /// Whole days between now and lastPlay; TimeSpan.Days truncates.
    /// </summary>
    int ecartDays;

    public GameObject TwoDaysMask;
    public GameObject ThreeDaysMask;
    public GameObject FourDaysMask;

    public GameObject TwoDaysComplete;
    public GameObject ThreeDaysComplete;
    public GameObject FourDaysComplete;

    public GameObject TwoDaysChecked;
    public GameObject ThreeDaysChecked;
    public GameObject FourDaysChecked;

    public UILabel lbl_TwoDays;
    public UILabel lbl_ThreeDays;
    public UILabel lbl_FourDays;

    public Transform[] lbl_coins;
    public UILabel lbl_title;

    public UILabel lbl_welcomeBack;
    public UILabel lbl_titleWelcomeBack;

    public UILabel lbl_welcome;

    /// <summary>
    /// values[0] is the base gift; values[1], values[2] and values[3] are the bonuses for streaks
    /// of 2, 3 and 4. Static, so a write from elsewhere affects every instance.
    /// </summary>
    public static int[] values = new int[4] { 200, 80, 120, 200 };
	
    public bool firstDaily = false;

    IEnumerator sfx_coinsLoop;

    public GameObject[] welcomeElems;
    public GameObject[] dailyElems;
    
    private float minSize = 1f;
    private float maxSize = 2f;

    /// <summary>
    /// Streak lengths that earn values[1], values[2] and values[3].
    /// </summary>
    int firstStep = 2;
    int secondStep = 3;
    int thirdStep = 4;

    void Awake()
    {
        lbl_TwoDays.text = TextManager.translate["res_day"].Replace("%1s", firstStep.ToString());
        lbl_ThreeDays.text = TextManager.translate["res_day"].Replace("%1s", secondStep.ToString());
        lbl_FourDays.text = TextManager.translate["res_day"].Replace("%1s", thirdStep.ToString());

        // Reset zeroes the streak and sets lastPlay to today, so ecartDays below comes out 0 and
        // the streak is left alone.
        if (isFirstLaunch.val)
        {
            Reset();
            isFirstLaunch.val = false;
        }

        // Counts every Awake, not every day.
        showCount.val = showCount.val + 1;

        // The scene's scale of lbl_coins[0] is the normal coin label size, and 1.5 times it the
        // highlighted size.
        minSize = lbl_coins[0].localScale.x;
        maxSize = minSize * 1.5f;        
        // Example: lastPlay yesterday 00:00 and now 10:00 give 34 hours, so 1. The same day gives
        // 0 and nothing changes below.
        ecartDays = (System.DateTime.Now - lastPlay.val).Days;

        // Exactly one day later: extend the streak, move lastPlay to today and allow a new reward.
        if (ecartDays >= 1 && ecartDays < 2)
        {
            consecutivePlay.val = consecutivePlay.val + 1;
            PluginScript.Instance.track("Home/DailyReward/" + consecutivePlay.val + "daysInARow");
            // Subtracting now's hour, minute, second and millisecond yields today's local
            // midnight.
            lastPlay.val = System.DateTime.Now.AddHours(-System.DateTime.Now.Hour).AddMinutes(-System.DateTime.Now.Minute).AddSeconds(-System.DateTime.Now.Second).AddMilliseconds(-System.DateTime.Now.Millisecond);
            alreadyShowed.val = false;
        }
        else if (ecartDays >= 2)
        {
            Reset();
        }
        if (lbl_welcomeBack != null)
        {
            // delayShowDailyReward may later replace this text.
            lbl_welcomeBack.text = lbl_welcomeBack.text.Replace("%1s", consecutivePlay.val.ToString());
        }
        
    }

    /// <summary>
    /// After the first launch, the streak is capped at thirdStep-1 (3), then reduced by the missed
    /// days ecartDays-1 and floored at 0. Example: streak 5 and ecartDays 3 give 3 - 2 = 1. Both
    /// paths set lastPlay to today's midnight and clear alreadyShowed.
    /// </summary>
    void Reset()
    {
        if (isFirstLaunch.val)
        {
            consecutivePlay.val = 0;
        }
        else
        {
            int cp = consecutivePlay.val;
            if (cp > thirdStep - 1)
                cp = thirdStep - 1;
            consecutivePlay.val = cp - (ecartDays - 1);
            if (consecutivePlay.val < 0)
                consecutivePlay.val = 0;
        }
        lastPlay.val = System.DateTime.Now.AddHours(-System.DateTime.Now.Hour).AddMinutes(-System.DateTime.Now.Minute).AddSeconds(-System.DateTime.Now.Second).AddMilliseconds(-System.DateTime.Now.Millisecond);
        alreadyShowed.val = false;
    }

    void Start()
    {
        // Started by name with a one-second delay, after Awake has settled the streak.
        StartCoroutine("delayShowDailyReward", 1f);
    }

    IEnumerator delayShowDailyReward(float delay)
    {        
        yield return new WaitForSeconds(delay);
        var skipWelcomeGift = false;
        // Players who have finished the shop tutorial, or have already bought an image, skip the
        // welcome gift and are marked as having seen the intro.
        if (!Pref.I.TutoShop.Value || (Achievements.I.nb_images_bought.Value>0 && Pref.I.TutoShop.Value))
        {
            // tuto not show because he already bought an image other than first in the shop
            Pref.I.introPlayed.Value = true;
            skipWelcomeGift = true;
            // Only a player who bought an image while TutoShop was on gets here; the flag is
            // cleared, firstDaily reset and the data saved.
            if (Pref.I.TutoShop.Value)
            {
                firstDaily = false;
                Pref.I.TutoShop.Value = false;
                CloudManager.Instance.saveData();
            }

        }
        // Grants at most once per counted day; a player who skips the welcome gift gets nothing on
        // the first show (showCount 1).
        if (!alreadyShowed.val && !(skipWelcomeGift && showCount.val == 1))
        {
            // Coin labels show the day 2, 3 and 4 bonuses: +80, +120, +200.
            lbl_coins[0].GetComponent<UILabel>().text = "+" + values[1].ToString();
            lbl_coins[1].GetComponent<UILabel>().text = "+" + values[2].ToString();
            lbl_coins[2].GetComponent<UILabel>().text = "+" + values[3].ToString();


            if (showCount.val == 1)
            {

                foreach (GameObject elem in dailyElems)
                {
                    elem.SetActive(false);

                }

                foreach (GameObject elem in welcomeElems)
                {
                    elem.SetActive(true);
                }
                
                // With no separate welcome-back labels, lbl_title carries both texts; NGUI's
                // maxLineCount 0 allows any number of lines.
                if (lbl_titleWelcomeBack == null && lbl_welcomeBack == null)
                {
                    lbl_title.text = TextManager.translate["res_wb2"] + "\n\n" + TextManager.translate["res_thxCommingBack2"].Replace("%1s", values[0].ToString());
                    lbl_title.GetComponent<PSD_Layer>().w = 1000;
                    lbl_title.effectDistance = new Vector2(2, 2);
                    lbl_title.maxLineCount = 0;

                }
                if (lbl_titleWelcomeBack != null)
                {
                    lbl_titleWelcomeBack.text = TextManager.translate["res_wb2"];
                }
                if(lbl_welcomeBack != null)
                {
                    lbl_welcomeBack.text = TextManager.translate["res_thxCommingBack2"].Replace("%1s", values[0].ToString());
                }

                // Streak 0: the base gift of 200 only, with no label enlarged.
                if (consecutivePlay.val == 0)
                {
                    lbl_coins[0].localScale = new Vector3(minSize, minSize, minSize);
                    lbl_coins[1].localScale = new Vector3(minSize, minSize, minSize);
                    lbl_coins[2].localScale = new Vector3(minSize, minSize, minSize);

                    Automata.I.ShowPopup(Main.daily_reward);
                    Extend_Sound.P(MakeSound.I.j_daily);
                    Pref.I.Money.Value += values[0];
                    lbl_welcome.text = TextManager.translate["res_gift"].Replace("%1s", values[0].ToString());
                    StartCoroutine(sfx_coinsLoop = DoCoinsLoop(0, 2f));
                    alreadyShowed.val = true;
                    firstDaily = true;

                    CloudManager.Instance.saveData();
                }
                else
                {
                    // The base gift plus the bonus whose step matches, with that coin label
                    // enlarged. Example: streak 3 gives 200 + 120 = 320. A streak of 1 or above 4
                    // matches no step and gives 200.
                    var min = new Vector3(minSize, minSize, minSize);
                    var max = new Vector3(maxSize, maxSize, maxSize);
                    lbl_coins[0].localScale = (consecutivePlay.val == firstStep) ? max : min;
                    lbl_coins[1].localScale = (consecutivePlay.val == secondStep) ? max : min;
                    lbl_coins[2].localScale = (consecutivePlay.val == thirdStep) ? max : min;

                    Automata.I.ShowPopup(Main.daily_reward);
                    Extend_Sound.P(MakeSound.I.j_daily);


                    int addCoins = values[0] + ((consecutivePlay.val == firstStep) ? values[1] : ((consecutivePlay.val == secondStep) ? values[2] : ((consecutivePlay.val == thirdStep) ? values[3] : 0)));
                    Pref.I.Money.Value += addCoins;
                    lbl_welcome.text = TextManager.translate["res_gift"].Replace("%1s", addCoins.ToString());
                    StartCoroutine(sfx_coinsLoop = DoCoinsLoop(0, 2f));
                    alreadyShowed.val = true;
                    firstDaily = true;

                    CloudManager.Instance.saveData();
                }
            }
            else if (showCount.val > 1)
            {

                foreach (GameObject elem in dailyElems)
                {
                    elem.SetActive(true);
                }

                foreach (GameObject elem in welcomeElems)
                {
                    elem.SetActive(false);
                }

                // Streak 2: day 2 unmasked and complete, its coin label enlarged, and values[1]
                // (80) added with no base gift.
                if (consecutivePlay.val == firstStep)
                {
                    if (lbl_titleWelcomeBack != null)
                    {
                        lbl_titleWelcomeBack.text = TextManager.translate["res_wb1"];
                    }
                    if (lbl_welcomeBack != null)
                    {
                        lbl_welcomeBack.text = TextManager.translate["res_thxCommingBack1"].Replace("%1s", consecutivePlay.val.ToString());
                    }
                    TwoDaysMask.SetActive(false);
                    ThreeDaysMask.SetActive(true);
                    FourDaysMask.SetActive(true);

                    TwoDaysComplete.SetActive(true);
                    ThreeDaysComplete.SetActive(false);
                    FourDaysComplete.SetActive(false);

                    lbl_coins[0].localScale = new Vector3(maxSize, maxSize, maxSize);

                    lbl_coins[1].localScale = new Vector3(minSize, minSize, minSize);
                    lbl_coins[2].localScale = new Vector3(minSize, minSize, minSize);
                    if (TwoDaysChecked != null)
                    {
                        TwoDaysChecked.SetActive(false);
                    }
                    if (ThreeDaysChecked != null)
                    {
                        ThreeDaysChecked.SetActive(false);
                    }
                    if (FourDaysChecked != null)
                    {
                        FourDaysChecked.SetActive(false);
                    }
                    Automata.I.ShowPopup(Main.daily_reward);
                    Extend_Sound.P(MakeSound.I.j_daily);

                    Pref.I.Money.Value += values[1];
                    StartCoroutine(sfx_coinsLoop = DoCoinsLoop(0, 2f));
                    alreadyShowed.val = true;
                    CloudManager.Instance.saveData();

                }
                else if (consecutivePlay.val == secondStep)
                {
                    if (lbl_titleWelcomeBack != null)
                    {
                        lbl_titleWelcomeBack.text = TextManager.translate["res_wb1"];
                    }
                    if (lbl_welcomeBack != null)
                    {
                        lbl_welcomeBack.text = TextManager.translate["res_thxCommingBack1"].Replace("%1s", consecutivePlay.val.ToString());
                    }
                    TwoDaysMask.SetActive(true);
                    ThreeDaysMask.SetActive(false);
                    FourDaysMask.SetActive(true);

                    TwoDaysComplete.SetActive(false);
                    ThreeDaysComplete.SetActive(true);
                    FourDaysComplete.SetActive(false);

                    lbl_coins[0].localScale = new Vector3(minSize, minSize, minSize);
                    lbl_coins[1].localScale = new Vector3(maxSize, maxSize, maxSize);
                    lbl_coins[2].localScale = new Vector3(minSize, minSize, minSize);
                    if (TwoDaysChecked != null)
                    {
                        TwoDaysChecked.SetActive(true);
                    }
                    if (ThreeDaysChecked != null)
                    {
                        ThreeDaysChecked.SetActive(false);
                    }
                    if (FourDaysChecked != null)
                    {
                        FourDaysChecked.SetActive(false);
                    }
                    Automata.I.ShowPopup(Main.daily_reward);
                    Extend_Sound.P(MakeSound.I.j_daily);

                    Pref.I.Money.Value += values[2];
                    StartCoroutine(sfx_coinsLoop = DoCoinsLoop(0, 2f));
                    alreadyShowed.val = true;
                    CloudManager.Instance.saveData();
                }

                else if (consecutivePlay.val >= thirdStep)
                {
                    if (lbl_titleWelcomeBack != null)
                    {
                        lbl_titleWelcomeBack.text = TextManager.translate["res_wb1"];
                    }
                    if (lbl_welcomeBack != null)
                    {
                        lbl_welcomeBack.text = TextManager.translate["res_thxCommingBack1"].Replace("%1s", consecutivePlay.val.ToString());
                    }
                    TwoDaysMask.SetActive(true);
                    ThreeDaysMask.SetActive(true);
                    FourDaysMask.SetActive(false);

                    TwoDaysComplete.SetActive(false);
                    ThreeDaysComplete.SetActive(false);
                    FourDaysComplete.SetActive(true);

                    lbl_coins[0].localScale = new Vector3(minSize, minSize, minSize);
                    lbl_coins[1].localScale = new Vector3(minSize, minSize, minSize);
                    lbl_coins[2].localScale = new Vector3(maxSize, maxSize, maxSize);
                    if (TwoDaysChecked != null)
                    {
                        TwoDaysChecked.SetActive(true);
                    }
                    if (ThreeDaysChecked != null)
                    {
                        ThreeDaysChecked.SetActive(true);
                    }
                    if (FourDaysChecked != null)
                    {
                        FourDaysChecked.SetActive(false);
                    }
                    Automata.I.ShowPopup(Main.daily_reward);
                    Extend_Sound.P(MakeSound.I.j_daily);

                    Pref.I.Money.Value += values[3];
                    StartCoroutine(sfx_coinsLoop = DoCoinsLoop(0, 2f));
                    alreadyShowed.val = true;
                    CloudManager.Instance.saveData();
                }
            }

            // Appends " !" to the enlarged label, found by comparing with maxSize as assigned
            // above.
            foreach (Transform t in lbl_coins)
            {
                if (t.localScale.x == maxSize)
                {
                    t.GetComponent<UILabel>().text += " !";
                }
            }
        }

        // Gray out done days day challenges
        Color activeColor = new Color(lbl_TwoDays.color.r, lbl_TwoDays.color.g, lbl_TwoDays.color.b, 1f);
        // Runs whether or not a reward was given: days whose mask is active get half alpha, and
        // all three labels take lbl_TwoDays's RGB.
        Color disableColor = new Color(lbl_TwoDays.color.r, lbl_TwoDays.color.g, lbl_TwoDays.color.b, 0.5f);
        lbl_TwoDays.color = (TwoDaysMask.activeSelf) ? disableColor : activeColor;
        lbl_ThreeDays.color = (ThreeDaysMask.activeSelf) ? disableColor : activeColor;
        lbl_FourDays.color = (FourDaysMask.activeSelf) ? disableColor : activeColor;
    }

    /// <summary>
    /// Stops the coin loop coroutine and its sound, and the daily jingle; does nothing when neither
    /// is running.
    /// </summary>
    public void doDisable()
    {
        if (sfx_coinsLoop != null)
        {
            StopCoroutine(sfx_coinsLoop);
            MakeSound.I.sfx_ingame_coins_loop.Stop();
            sfx_coinsLoop = null;
        }

        if (MakeSound.I.j_daily.isPlaying)
        {
            MakeSound.I.j_daily.Stop();
        }
    }

    /// <summary>
    /// Plays the coin loop at full volume for time_loop - 1 seconds, then fades it linearly to 0
    /// over one second and stops it. With time_loop 2 that is one second full and one second
    /// fading. Clearing sfx_coinsLoop at the end leaves doDisable nothing to stop.
    /// </summary>
    IEnumerator DoCoinsLoop(float delay, float time_loop)
    {
        yield return new WaitForSeconds(delay);
        MakeSound.I.sfx_ingame_coins_loop.volume = 1;
        Extend_Sound.P(MakeSound.I.sfx_ingame_coins_loop);
        yield return new WaitForSeconds(time_loop - 1);

        float start = Time.time;
        float dt = 0;
        while (dt < 1)
        {
            dt = (Time.time - start) / 1;
            MakeSound.I.sfx_ingame_coins_loop.volume = 1 - dt;
            yield return 0;
        }
        MakeSound.I.sfx_ingame_coins_loop.Stop();
        sfx_coinsLoop = null;
    }

}
