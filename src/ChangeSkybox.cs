/*
 * Sets the scene's fog colour when any collider enters this object's trigger, and picks the colour
 * from this object's own name.
 */
using UnityEngine;
using System.Collections;

public class ChangeSkybox : MonoBehaviour {
	
	string EntranceName;

    public Color DesertFogColor;
    public Color GreenFogColor;
    public Color SnowFogColor;

	void Start () 
	{
		EntranceName = transform.name;
	}



	public void  OnTriggerEnter (Collider other) 
	{	StartCoroutine("SetSkyboxAndFog");
	  
	}



    public IEnumerator SetSkyboxAndFog()
	{
			// The first match wins, and a name that contains none of the three words leaves the
			// fog unchanged.
			if (EntranceName.Contains("Desert"))
				RenderSettings.fogColor = DesertFogColor;
			else if (EntranceName.Contains("Green"))
				RenderSettings.fogColor = GreenFogColor;
			else if (EntranceName.Contains("Snow"))
				RenderSettings.fogColor = SnowFogColor;
			yield return null;
	}
}
