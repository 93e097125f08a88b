using UnityEngine;

/// <summary>
/// A set of tab objects of which at most one is shown. TabSelect(-1), or any index outside the
/// tabs, hides them all. TabSelect plays the shown tab's Animation (when it has one) as it
/// appears; TabSelectImmediatly only switches.
/// </summary>
public class DCTab : MonoBehaviour {

	public GameObject[] tabs;

	private int selected = -1;

	public int tabLength {
		get { return tabs == null ? 0 : tabs.Length; }
	}

	public GameObject GetTabObject(int num) {
		if (tabs == null || num < 0 || num >= tabs.Length)
			return null;

		return tabs[num];
	}

	public void TabSelect(int num) {
		bool changed = (num != selected);

		Select(num);

		GameObject tab = GetTabObject(num);
		if (changed && tab != null) {
			Animation anim = tab.GetComponent<Animation>();
			if (anim != null)
				anim.Play();
		}
	}

	public void TabSelectImmediatly(int num) {
		Select(num);
	}

	void Select(int num) {
		selected = num;

		if (tabs == null)
			return;

		for (int i = 0; i < tabs.Length; i++) {
			if (tabs[i] != null)
				tabs[i].SetActive(i == num);
		}
	}
}
