/// <summary>
/// Ten seconds for each spot: every find starts the clock again (HUD's default maximum_time).
/// </summary>
public class Mode_Fast : Mode {
	public Mode_Fast() {
		maximum_time = 10;
		increment_money = 68;
	}

	public override void Found() {
		base.Found();
		RestartTimer();
	}

	/// <summary>
	/// Gives the clock its full time again. The time spent is made up as bonus rather than by a new
	/// timer, so the round's time used still counts all of it.
	/// </summary>
	public void RestartTimer() {
		HUD.I.bonus_time += HUD.I.maximum_time - HUD.I.RemainingTime();
	}
}
