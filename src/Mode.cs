using UnityEngine;

/// <summary>
/// A game mode: InGame hands it each event of a round. Each mode sets its round's clock
/// (maximum_time seconds, negative for none), whether the help and stop buttons show, and the coins
/// a round earns (increment_money, paid by FinishGame). The static methods show and hide HUD buttons.
/// </summary>
public abstract class Mode {
	public bool two_players = false;
	public int increment_money = 0;

	protected float maximum_time = -1;
	protected bool help = true;
	protected bool stop = false;

	// Seconds a wrong tap takes from a clocked round (HUD's example: 10 + 5 - 12 - 2 = 1 s left).
	const float error_penalty = 2f;

	public virtual void NewGame() {
		StartRound();
	}

	public virtual void ContinueGame() {
		StartRound();
	}

	/// <summary>
	/// The tutorial has no clock, whatever the mode. The clock restarts at once, so the last round's
	/// spent clock cannot time out the new round while it is built; totals are kept.
	/// </summary>
	void StartRound() {
		HUD hud = HUD.I;
		hud.maximum_time = Pref.I.Tuto.Value ? -1 : maximum_time;
		hud.was_visible_help = help;
		hud.was_visible_stop = stop;
		hud.was_visible_pause = true;
		hud.UnsafeRestartTimer();
		hud.bonus_time = 0;
	}

	// InGame already plays the wrong sound; this is the time penalty and its own sound.
	public virtual void Error() {
		if (HUD.I.maximum_time < 0)
			return;
		HUD.I.error_time += error_penalty;
		MakeSound.I.sfx_ingame_loosetime.P();
	}

	/// <summary>
	/// Keeps the closest call: the least time left, in whole seconds, when a spot was found.
	/// </summary>
	public virtual void Found() {
		if (HUD.I.maximum_time < 0)
			return;
		int left = (int)HUD.I.RemainingTime();
		if (left < Achievements.I.worst_diff_time_found.Value)
			Achievements.I.worst_diff_time_found.Value = left;
	}

	// The clock stops, so it cannot run out under the results.
	public virtual void Won() {
		HUD.I.Pause();
		Automata.I.numberGoodJob.val++;
		ShowResult();
	}

	// A time out during the second before a win shows its results leaves them to Won.
	public virtual void TimeOver() {
		if (InGame.I.won)
			return;
		ShowResult();
	}

	protected void ShowResult() {
		Automata.I.ShowPopup(two_players ? Main.goodjob_twoplayers : Main.goodjob_classic);
	}

	/// <summary>
	/// GoodJob calls this with the round's stars once it counted them: the picture keeps its best,
	/// a picture's first 3 stars counts for nb_images_with_3stars, and the round's coins are paid.
	/// </summary>
	public virtual void FinishGame(int stars) {
		Picture p = InGame.I.current_level;
		if (stars > p.best_stars.Value) {
			if (stars == 3)
				Achievements.I.nb_images_with_3stars.Value++;
			p.best_stars.Value = stars;
		}
		if (stars == 3 && MagmaMenu.I.difficulty == MagmaMenu.DIFF_HARD)
			Achievements.I.nb_3stars_hard.Value++;
		Pay();
	}

	protected void Pay() {
		Pref.I.Money.Value += increment_money;
		CloudManager.Instance.saveData();
	}

	public static void Hide(GameObject g) {
		SetVisible(g, false);
	}

	public static void Show(GameObject g) {
		SetVisible(g, true);
	}

	/// <summary>
	/// A hidden button is inactive, so it takes neither taps nor its key, and so are its ButtonSprite
	/// widgets (they sit beside it). ButtonSprite.SetVisible is not used: showing would reset its state.
	/// </summary>
	public static void SetVisible(GameObject g, bool visible) {
		if (g == null)
			return;
		g.SetActive(visible);
		ButtonSprite b = g.GetComponent<ButtonSprite>();
		if (b != null)
			foreach (UIWidget w in b.ws)
				if (w != null)
					w.gameObject.SetActive(visible);
	}
}
