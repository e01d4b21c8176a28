// Stand-in for Prime31's Windows Phone plug-ins (WinPhoneStore and WinPhoneEssentials), which no registry serves.
// The store takes no payment: it answers every purchase unpaid; only a test's own call sets paid.
using System;
using System.Collections.Generic;

namespace Prime31.WinPhoneStore {

	public static class Store {
		public static bool paid;
		public static string testingLicenseXml;
		public static readonly List<string> fulfilledProductIds = new List<string> ();

		public static void loadTestingLicenseXml (string xml) {
			testingLicenseXml = xml;
		}

		public static void requestProductPurchase (string productId, Action<string, string> completionHandler) {
			if (paid) {
				completionHandler ("receipt for " + productId, null);
			} else {
				completionHandler (null, productId + " was not paid for");
			}
		}

		public static void reportProductFulfillment (string productId) {
			fulfilledProductIds.Add (productId);
		}
	}
}

namespace Prime31.WinPhoneEssentials {

	// Prints what the phone would open.
	public static class Sharing {
		public static void showMarketplaceReviewPage () {
			Console.WriteLine ("review page opened");
		}

		public static void showEmailComposer (string subject, string body, string recipient) {
			Console.WriteLine ("e-mail to " + recipient + ", subject: " + subject + ", body: " + body);
		}
	}
}
