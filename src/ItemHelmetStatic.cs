/*
 * Describes a helmet item that keeps separate playable and showcase prefabs per sled type and
 * returns the playable prefab for the selected game mode.
 */
using UnityEngine;

public class ItemHelmetStatic : ItemStatic
{
	public GameObject playableLugePrefab;
	public GameObject playableSkeletonPrefab;

    public GameObject showcasePrefabToAttach;

    public GameObject showcaseLugePrefab;
    public GameObject showcaseSkeletonPrefab;

	public GameObject GetPlayablePrefab()
	{
        // Bobsleigh and any unlisted mode use the inherited playablePrefab.
        switch (GameData.selectedGameMode)
        {
            case DCGameMode.Bobsleigh:
                return playablePrefab;

            case DCGameMode.Luge:
                return playableLugePrefab;


            case DCGameMode.Skeleton:
                return playableSkeletonPrefab;


            default:
                return playablePrefab;

        }
	}
}
