/// <summary>
/// One minute to find every spot (Timer.ExtraContinue's example: 60 s, a third more on extra time).
/// </summary>
public class Mode_Classic : Mode {
	public Mode_Classic() {
		maximum_time = 60;
		increment_money = 34;
	}
}
