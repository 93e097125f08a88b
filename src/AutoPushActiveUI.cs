using UnityEngine;

/// <summary>
/// The "autoPushActive" panel shown once auto push is switched on. isViewed is cleared at every
/// race start (DataClass.GameStart, GameChampStart), so the panel counts as not yet seen in the
/// new race.
/// </summary>
public class AutoPushActiveUI : MonoBehaviour
{
	public static bool isViewed;
}
