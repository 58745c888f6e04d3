/*
 * On entering the stage, fills the total time and error count labels from HUD.I, then calls
 * InGame.I.NewGame one second later to start again.
 */
using System.Collections;
using UnityEngine;

public class EndGame : Stage
{
    public static EndGame I;
    public EndGame()
    { I = this; }

    public override void OnEnter()
    {
        SuckLess.Find<UILabel>(this, "LBL Total Time").text = HUD.I.TotalTime().ShowTime();
        SuckLess.Find<UILabel>(this, "LBL Total Errors").text = "" + HUD.I.nb_total_errors + " errors";
        StartCoroutine(ExitSoon());
    }

    public IEnumerator ExitSoon()
    {
        yield return new WaitForSeconds(1);
        InGame.I.NewGame();
    }
}
