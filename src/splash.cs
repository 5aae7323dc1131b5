using UnityEngine;
using System.Collections;

/// <summary>
/// Draws the splash image and moves on to the menu scene.
/// </summary>
public class splash : MonoBehaviour
{

    public Texture splashTexture;
    public Texture loadingTexture;

    public GUISkin guiSkin;
    bool loadQueued;

    // Use this for initialization
    void Start()
    {

    }

    void OnGUI()
    {
        GUI.skin = guiSkin;


        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), splashTexture);
        // With zero delay, the scene change is queued once, on the first GUI pass.
        if (!loadQueued)
        {
            loadQueued = true;
            Invoke("LoadMenueScene", 0.0f);
        }



    }

    public void LoadMenueScene()
    {

        StartCoroutine(Load());
        // Scene index 1 is loaded straight away, without waiting for the indicator coroutine.
        Application.LoadLevel(1);

    }
    public IEnumerator Load()
    {



        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
        yield return new WaitForSeconds(0.0f);



    }





}
