// Stand-in for the native in-app store (not available here): nothing was ever bought, so a restore finds nothing.
using System.Collections.Generic;

namespace AndroidPlugin {
	public static class Inapp {
		public class ProductDetails { }
		public class PurchaseDetails { }

		public static void restorePurchases() {
			System.Console.WriteLine("[Inapp] restorePurchases: none");
			if (EventHandler.instance) EventHandler.instance.Inapp_onPurchaseDetails(new List<PurchaseDetails>());
		}
	}
}
