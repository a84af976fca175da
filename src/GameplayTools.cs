using UnityEngine;

public static class GameplayTools {

	// The nearest ancestor carrying the tag, or null when none does.
	public static Transform findParentWithTag (string tag, Transform child) {
		Transform parent = child.parent;
		while (parent != null && parent.tag != tag) {
			parent = parent.parent;
		}
		return parent;
	}

	// The descendant of that name at any depth, or null when there is none.
	public static Transform FindChildByName (Transform parent, string name) {
		for (int i = 0; i < parent.childCount; ++i) {
			Transform child = parent.GetChild (i);
			if (child.name == name) {
				return child;
			}
			Transform found = FindChildByName (child, name);
			if (found != null) {
				return found;
			}
		}
		return null;
	}

}
