/*
 * Keeps the attached Cloth disabled while Time.timeScale is below 0.1 and enabled otherwise,
 * checking every frame.
 */
using UnityEngine;

public class ClothFix : MonoBehaviour {

	
	
	// Update is called once per frame
	void Update () {
	    
		if(Time.timeScale < 0.1f)
		{
			if(GetComponent<Cloth>().enabled)
				GetComponent<Cloth>().enabled = false;
		}
		else
		{
			if(!GetComponent<Cloth>().enabled)
				GetComponent<Cloth>().enabled = true;
		}
	}
}
