/*
 * Activates this menu and, unless set_popped_by_manager was called first, records it as the
 * manager's current menu. The flag is cleared on each popUp, and the advert is shown or hidden by
 * hasAdvert.
 */
using UnityEngine;

public class MooMenu : MonoBehaviour {
	public bool hasAdvert;

	bool popped_by_manager;

	public void set_popped_by_manager() {
		popped_by_manager = true;
	}

	public void popUp() {
		gameObject.SetActive(true);
		if(!popped_by_manager) {
			MooManager.self.currentMenu = this;
		}
		popped_by_manager = false;
		updateAdMob();
	}

	public void updateAdMob() {
		if(hasAdvert) {
			AdHandler.showAdvert();
		}
		else {
			AdHandler.hideAdvert();
		}
	}
}
