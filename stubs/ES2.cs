// Stand-in for Easy Save 2. The game only reads "RemoveAds", which a purchase would save; there is
// no store here and nothing saves, so nothing exists and ads stay on.
public static class ES2 {
	public static bool Exists (string identifier) { return false; }

	public static T Load<T> (string identifier) { return default (T); }
}
