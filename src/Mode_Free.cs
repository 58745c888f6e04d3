/// <summary>
/// The tutorial's mode: no clock and no coins.
/// </summary>
public class Mode_Free : Mode {
}
