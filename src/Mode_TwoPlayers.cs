/// <summary>
/// A race with no clock and no hints: left-panel finds score player 1, right-panel finds player 2.
/// The round ends when every spot is found, into the two-player results.
/// </summary>
public class Mode_TwoPlayers : Mode {
	public Mode_TwoPlayers() {
		two_players = true;
		help = false;
		increment_money = 34;
	}

	// GoodJob passes 1 for two players: no stars to keep.
	public override void FinishGame(int stars) {
		Achievements.I.nb_2players.Value++;
		Pay();
	}
}
