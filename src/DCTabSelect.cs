using UnityEngine;

/// <summary>
/// A tab set used for cycling views (camera views, play/pause buttons, sign-in state); it selects
/// like DCTab.
/// </summary>
public class DCTabSelect : DCTab {
}
