/*
 * GoodJob is the end-of-round Stage: Start looks up its labels by object name, and OnEnter fills
 * them from the HUD.I counters, then scores the round. When the left star sprite exists, it uses
 * the one-player path: it computes stars, updates star achievements and calls FinishGame.
 * Otherwise it uses the two-player path, which compares each player's finds to set the StarFace
 * expressions. Both paths then update the time records. Two coroutines pace the star sounds and
 * clear the cloud first-game flag after OnEnter has finished reading it.
 */
using UnityEngine;
using System.Collections;

public class GoodJob : Stage
{
    /// <summary>
    /// Assigned in the constructor, so it refers to the most recently constructed GoodJob.
    /// </summary>
    public static GoodJob I;
    private UILabel lbl_errors;
    private UILabel lbl_time_used;
    private UILabel lbl_total_errors;
    private UILabel lbl_time_left;
    private UILabel lbl_total_time;
    private UILabel lbl_total_errors_p1;
    private UILabel lbl_total_errors_p2;
    private UILabel lbl_total_found_p1;
    private UILabel lbl_total_found_p2;
    private UILabel lbl_total_found_players;
    private UILabel lbl_increment_money;

    public GoodJob()
    {
        I = this;
    }

    void Start()
    {
        // Any of these may be null when a layout lacks that object; OnEnter null-checks each label
        // before writing, so missing ones are just skipped.
        lbl_errors = SuckLess.Find<UILabel>(this, "LBL Errors");
        lbl_time_used = SuckLess.Find<UILabel>(this, "LBL Time Used");
        lbl_total_errors = SuckLess.Find<UILabel>(this, "LBL Total Errors");
        lbl_time_left = SuckLess.Find<UILabel>(this, "LBL Time Left");
        lbl_total_time = SuckLess.Find<UILabel>(this, "LBL Total Time");
        lbl_increment_money = SuckLess.Find<UILabel>(this, "lbl_increment_credit");
        lbl_total_errors_p1 = SuckLess.Find<UILabel>(this, "LBL Total Errors P1");
        lbl_total_errors_p2 = SuckLess.Find<UILabel>(this, "LBL Total Errors P2");
        lbl_total_found_p1 = SuckLess.Find<UILabel>(this, "lbl_count_p1");
        lbl_total_found_p2 = SuckLess.Find<UILabel>(this, "lbl_count_p2");
        lbl_total_found_players = SuckLess.Find<UILabel>(this, "lbl_total");
    }

    public override void OnEnter()
    {
        base.OnEnter();

        // Records whether this is the first game before the flag is cleared, since the money
        // credit further down still needs it.
        bool first = false;
        if(MagmaMenu.I.first_game.Value)
        {
            first = true;
            MagmaMenu.I.first_game.Value = false;
            Main.mode.Get<ModeScreen>().mode.selection = MagmaMenu.MODE_CLASSIC;
        }
        if(lbl_errors != null)
        {
            lbl_errors.text = HUD.I.nb_errors + " errors";
        }
        if(lbl_time_used != null)
        {
            lbl_time_used.text = "- " + Mathf.Round(HUD.I.TimeUsed());
        }
        if(lbl_total_errors != null)
        {
            lbl_total_errors.text = "42";
        }
        if(lbl_time_left != null)
        {
            lbl_time_left.text = Extend_float.ShowTime(HUD.I.RemainingTime());
        }
        if(lbl_total_errors != null)
        {
            lbl_total_errors.text = "" + HUD.I.nb_total_errors;
        }
        if(lbl_total_time != null)
        {
            lbl_total_time.text = Extend_float.ShowTime(HUD.I.TotalTime());
        }
        if(lbl_total_errors_p1 != null)
        {
            lbl_total_errors_p1.text = "Errors: " + HUD.I.nb_total_errors_p1;
        }
        if(lbl_total_errors_p2 != null)
        {
            lbl_total_errors_p2.text = "Errors: " + HUD.I.nb_total_errors_p2;
        }
        if(lbl_total_found_p1 != null)
        {
            lbl_total_found_p1.text = "P1";
        }
        if(lbl_total_found_p2 != null)
        {
            lbl_total_found_p2.text = "P2";
        }
        if(lbl_total_found_players != null)
        {
            lbl_total_found_players.text = HUD.I.nb_total_found_p1 + " / " + HUD.I.nb_total_found_p2;
        }
        if(lbl_increment_money != null)
        {
            // The shown increment doubles when ads are enabled, e.g. a base of 10 displays "+ 20".
            int increment = InGame.I.mode.increment_money;
            if(DDOL_Mode.Instance.useUnityAds)
            {
                increment = InGame.I.mode.increment_money * 2;
            }
            // Only the first game credits money here, and it adds the base increment rather than
            // the doubled value shown.
            if(first)
            {
                Pref.I.Money.Value += InGame.I.mode.increment_money;
            }
            string txt = string.Empty;
            // A zero or negative increment leaves the label empty instead of showing "+ 0".
            if(increment > 0)
            {
                txt = "+ " + increment;
            }
            lbl_increment_money.text = txt;
        }

        int nb = 0;
        UISprite[] star = new UISprite[]
        {
            SuckLess.Find<UISprite>(gameObject, "goodjob_star_left_on"),
            SuckLess.Find<UISprite>(gameObject, "goodjob_star_center_on"),
            SuckLess.Find<UISprite>(gameObject, "goodjob_star_right_on"),
        };
        // The left star sprite's presence selects the one-player path; without it the two-player
        // faces are used.
        if(star[0])
        {
            // Each cheated target counts as unfound. With 7 targets, 6 found and 1 cheated,
            // remaining is 2, so nb is 1 and one star shows.
            int remaining = (HUD.I.nb_targets - HUD.I.nb_found + HUD.I.nb_cheated);
            nb = nb = 3 - remaining;
            int stars = nb;
            // Clamping applies only to stars; nb keeps the raw value (possibly negative) for the
            // best-time check at the end.
            if(stars < 0)
            {
                stars = 0;
            }
            for(int i = 0; i < star.Length; i++)
            {
                var shown = (i < stars);
                var s = star[i];
                s.alpha = (shown ? 1 : 0);
                // A star without PSD_Layer keeps the alpha just set but gets no visibility flag or
                // appear animation.
                var layer = s.GetComponent<PSD_Layer>();
                if(layer == null)
                {
                    continue;
                }
                layer.is_visible = shown;
                // Staggers the stars by index (0, 1, 2), in step with the one-second spacing in
                // StarAppearSound.
                s.gameObject.Get<AnimLive>().Appear(i * 1f);
            }
            StartCoroutine(StarAppearSound(stars));
            // After a tutorial round, restores the mode and difficulty saved before it began, then
            // lets the menu re-validate them.
            if(Pref.I.Tuto.Value)
            {
                Pref.I.Tuto.Value = false;
                Main.mode.Get<ModeScreen>().mode.selection = DDOL_Mode.Instance.lastModeBeforeTuto;
                Main.mode.Get<ModeScreen>().diff.selection = DDOL_Mode.Instance.lastDiffBeforeTuto;
                MagmaMenu.I.CheckModeDiff();
            }

            //Cloud
            if(!CloudManager.Instance.firstGame.val)
            {
                // Skipped during the cloud first game, which also skips FinishGame. A star count
                // above 3, e.g. from more finds than targets, falls to the error log.
                switch(stars)
                {
                    case 0:
                        Achievements.I.nb_full_lost.Value += 1;
                        break;
                    case 1:
                        Achievements.I.nb_images_1_stars.Value += 1;
                        break;
                    case 2:
                        Achievements.I.nb_images_2_stars.Value += 1;
                        break;
                    case 3:
                        Achievements.I.nb_images_3_stars.Value += 1;
                        break;
                    default:
                        Debug.LogError("Unknown number of stars: " + stars);
                        break;
                }
                if(stars == 3
                   && HUD.I.nb_errors == 0)
                {
                    Achievements.I.nb_images_3_stars_no_errors.Value += 1;
                }

                InGame.I.mode.FinishGame(stars);
            }
            // Stops music channels 1 to 6 before starting track 8.
            Automata.I.StopMusic(1, false);
            Automata.I.StopMusic(2, false);
            Automata.I.StopMusic(3, false);
            Automata.I.StopMusic(4, false);
            Automata.I.StopMusic(5, false);
            Automata.I.StopMusic(6, false);
            Automata.I.PlayMusic(8);
            // The delay means the later firstGame checks in this OnEnter still see the flag as
            // set.
            StartCoroutine(delayEndFirstGame(0.5f));
        }
        else
        {
            var star_right = SuckLess.Find<StarFace>(this, "Star Right");
            var star_left = SuckLess.Find<StarFace>(this, "Star Left");
            //2P
            var equality = (HUD.I.nb_found_p1 == HUD.I.nb_found_p2);
            var p1_victory = (HUD.I.nb_found_p1 > HUD.I.nb_found_p2);

            if(equality)
            {
                Achievements.I.nb_2players_equality.Value += 1;
                star_right.star = star_left.star = StarFace.OK;
            }
            else
            {
                if(p1_victory)
                {
                    // The winner's face is WINNER when the lead is more than one find, or GOOD for a
                    // lead of exactly one; the loser gets LOOSER or NOTBAD to match.
                    star_right.star = (HUD.I.nb_found_p1 - HUD.I.nb_found_p2 > 1) ? StarFace.WINNER : StarFace.GOOD;
                    star_left.star = (HUD.I.nb_found_p1 - HUD.I.nb_found_p2 > 1) ? StarFace.LOOSER : StarFace.NOTBAD;
                }
                else
                {
                    // Mirror of the branch above: the right face always reflects P1's result and
                    // the left face P2's.
                    star_right.star = (HUD.I.nb_found_p2 - HUD.I.nb_found_p1 > 1) ? StarFace.LOOSER : StarFace.NOTBAD;
                    star_left.star = (HUD.I.nb_found_p2 - HUD.I.nb_found_p1 > 1) ? StarFace.WINNER : StarFace.GOOD;
                }
            }

            if(!equality)
            {
                // Counts a decided match in which either player found nothing.
                if(HUD.I.nb_found_p1 == 0 || HUD.I.nb_found_p2 == 0)
                {
                    Achievements.I.nb_2players_full_lost.Value += 1;
                }
            }

            // The two-player path always reports 1 to FinishGame, whatever the outcome.
            InGame.I.mode.FinishGame(1);
        }

        var remaining_time = HUD.I.RemainingTime();
        var worst_time = Achievements.I.worst_time_at_the_end_of_image.Value;
        // Applies to both paths; the cast truncates, so 12.8 seconds left is stored as 12.
        if(remaining_time < worst_time)
        {
            Achievements.I.worst_time_at_the_end_of_image.Value = (int)remaining_time;
        }

        var time_userd = HUD.I.TimeUsed();
        var best_time = Achievements.I.best_time_image.Value;
        // Only a three-star one-player round outside the cloud first game can set a new best time,
        // because the two-player path leaves nb at 0.
        if(!CloudManager.Instance.firstGame.val && time_userd < best_time && nb == 3 && !CloudManager.Instance.firstGame.val)
            Achievements.I.best_time_image.Value = (int)time_userd;
    }

    private IEnumerator delayEndFirstGame(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Runs after the delay, once OnEnter has already read the flag for achievements and
        // records.
        if(CloudManager.Instance.firstGame.val)
        {
            CloudManager.Instance.firstGame.val = false;
        }
    }


    private IEnumerator StarAppearSound(int nb)
    {
        // Always takes three one-second steps but plays a sound only for the first nb; with nb of
        // 2, sounds play at 0 s and 1 s, then silence.
        for(int i = 0; i < 3; i++)
        {
            if(i < nb)
            {
                switch(i)
                {
                    case 0:
                        MakeSound.I.sfx_ingame_star1.P();
                        break;
                    case 1:
                        MakeSound.I.sfx_ingame_star2.P();
                        break;
                    case 2:
                        MakeSound.I.sfx_ingame_star3.P();
                        break;
                }
            }
            yield return new WaitForSeconds(1);
        }
    }
}
