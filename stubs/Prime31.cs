// Stand-in for the Prime31 in-app purchase plug-in (the app store's billing), not rebuilt: every
// purchase answers unpaid with an error text. Only a test's own call may set it to pay.
namespace Prime31
{
    public static class Billing
    {
        /// <summary>Set by tests only; no start, setting or command of the program sets it.</summary>
        public static bool paysForTest;

        public static void purchaseProduct(string productId, System.Action<bool, string> completion)
        {
            if (paysForTest)
                completion(true, null);
            else
                completion(false, "Purchase of " + productId + " failed: the store is not available");
        }
    }
}
