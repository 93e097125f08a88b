/*
 * Swaps a character's materials to one shade material and back. Awake backs up the materials of
 * the listed mesh and skinned renderers. HideObj records the helmet's shared materials, then gives
 * every renderer shadeMat. UnHideObj puts the helmet materials back in the same traversal order
 * and restores the body renderers from the backup.
 */
using UnityEngine;
using System.Collections.Generic;

public class HideMeshModel : MonoBehaviour {
	public Material shadeMat;
	/// <summary>
	/// Index-aligned with meshs and skinnedMeshs; BackupMat must run again if those arrays change.
	/// </summary>
	Material[] backMat;
	Material[] backSkinnedMat;

	public MeshRenderer[] meshs;
	public SkinnedMeshRenderer[] skinnedMeshs;

    /// <summary>
    /// Helmet materials in visiting order: the helmet's first child, then each child of that
    /// object.
    /// </summary>
    List<Material> helmetMatList;

    CharOutfit charOutfit;

	void Awake () {
        charOutfit = GetComponent<CharOutfit>();
        helmetMatList = new List<Material>();
        BackupMat();
	}

	public void BackupMat(){
		backMat = new Material[meshs.Length];

		for(int i = 0; i < meshs.Length; i++) {
			// Reading material gives this renderer its own material instance, which is what
			// UnHideObj puts back.
			backMat[i] = meshs[i].material;
		}

		if(skinnedMeshs != null) {
			backSkinnedMat = new Material[skinnedMeshs.Length];
	
			for(int i = 0; i < skinnedMeshs.Length; i++) {
				backSkinnedMat[i] = skinnedMeshs[i].material;
			}
		}
	}
	
	public void HideObj () {
        if (charOutfit != null) { 
            // The helmet comes from the head attach tab at the selected game mode plus one, so
            // mode 0 uses tab 1.
            GameObject tempHelmet = charOutfit.headAttachTab.GetTabObject((int)GameData.selectedGameMode + 1);
            if(tempHelmet != null) { 
                // Cleared only when a helmet is found, so an earlier record survives a call that
                // finds none.
                helmetMatList.Clear();
                if(tempHelmet.transform.childCount > 0) { 
                    Renderer helmet = tempHelmet.transform.GetChild(0).GetComponent<Renderer>();
                    helmetMatList.Add(helmet.sharedMaterial);
                    helmet.material = shadeMat;
                    for(int i = 0; i < tempHelmet.transform.GetChild(0).childCount; i++) {
                        Renderer helmetItemRenderer = tempHelmet.transform.GetChild(0).GetChild(i).GetComponent<Renderer>();
                        helmetMatList.Add(helmetItemRenderer.sharedMaterial);
                        helmetItemRenderer.material = shadeMat;
                    }
                }
            }
        }

		for(int i = 0; i < meshs.Length; i++) {
			meshs[i].material = shadeMat;
		}

		if(skinnedMeshs != null) {
			for(int i = 0; i < skinnedMeshs.Length; i++) {
				skinnedMeshs[i].material = shadeMat;
			}
		}
	}

	public void UnHideObj () {
        // Materials are taken back by running index, so the helmet and its child count must match
        // those seen at hide time.
        if (charOutfit != null && helmetMatList != null && helmetMatList.Count > 0) {
            int matIndex = 0;
            GameObject tempHelmet = charOutfit.headAttachTab.GetTabObject((int)GameData.selectedGameMode + 1);
            if(tempHelmet != null) { 
                if(tempHelmet.transform.childCount > 0) { 
                    Renderer helmet = tempHelmet.transform.GetChild(0).GetComponent<Renderer>();
                    // Assigns sharedMaterial, restoring the recorded material object itself.
                    helmet.sharedMaterial = helmetMatList[matIndex++];
                    for(int i = 0; i < tempHelmet.transform.GetChild(0).childCount; i++) {
                        Renderer helmetItemRenderer = tempHelmet.transform.GetChild(0).GetChild(i).GetComponent<Renderer>();
                        helmetItemRenderer.sharedMaterial = helmetMatList[matIndex++];
                    }
                }
            }
        }

		for(int i = 0; i < meshs.Length; i++) {
			meshs[i].material = backMat[i];
		}

		if(skinnedMeshs != null) {
			for(int i = 0; i < skinnedMeshs.Length; i++) {
				skinnedMeshs[i].material = backSkinnedMat[i];
			}
		}
	}
}
