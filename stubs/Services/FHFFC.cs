// Stand-in for the publisher's cross-promotion overlay (not available here): never open.
public class FHFFC {
	public static readonly FHFFC Instance = new FHFFC();

	public bool mmusiaIsOpen = false;
}
