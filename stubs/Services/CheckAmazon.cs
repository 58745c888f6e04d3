// Stand-in for the store-flavour check (not available here): this build is never the Amazon one.
public static class CheckAmazon {
	public static bool is_Amazon = false;
}
