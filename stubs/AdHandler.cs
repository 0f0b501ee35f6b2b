// Stand-in for the ad banner service: it shows no adverts, it only records whether the banner would show.
public class AdHandler {
	public static bool showing;

	public static void init(bool inShow) {
		showing = inShow;
	}

	public static void showAdvert() {
		showing = true;
	}

	public static void hideAdvert() {
		showing = false;
	}
}
