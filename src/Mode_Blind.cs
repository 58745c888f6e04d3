/// <summary>
/// No clock and no found marks (HUD flies them off in mode 2): the round never wins by itself, it
/// ends when the player presses Stop (InGame.TimeOver).
/// </summary>
public class Mode_Blind : Mode {
	public Mode_Blind() {
		stop = true;
		increment_money = 68;
	}

	// A good job when the player had found every spot, hints aside.
	public override void TimeOver() {
		if (HUD.I.nb_found - HUD.I.nb_cheated >= HUD.I.nb_targets)
			Automata.I.numberGoodJob.val++;
		base.TimeOver();
	}

	public override void FinishGame(int stars) {
		base.FinishGame(stars);
		if (stars == 3)
			Achievements.I.nb_3stars_blind.Value++;
	}
}
