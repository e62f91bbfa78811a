/*
 * Draws three image buttons, two for social pages and one for a store rating page, sized and
 * placed by screen resolution. Each click plays the AudioSource on this object and opens a web
 * page. Layouts are tried largest first with else-if, so exactly one layout draws, or none on
 * small screens.
 */
using System;
using UnityEngine;

[Serializable]
public class asim7menubutt : MonoBehaviour
{
    public Texture2D facebook;
    public Texture2D twitter;
    public Texture2D rate;

    public virtual void OnGUI()
    {
        // Both dimensions must exceed the limits here and in the next tier. At 1920x1080 the
        // buttons are 120 pixels square at x = 1620, 1780 and 50, all at y = 930, near the bottom
        // edge.
        if ( Screen.width > 1910 && Screen.height > 1010 )
        {
            if(GUI.Button(new Rect(Screen.width-300,Screen.height-150,120,120),facebook,String.Empty))
            {
                // Requires an AudioSource on the same GameObject; the sound starts just before the
                // page opens.
                GetComponent<AudioSource>().Play();
                Application.OpenURL("http://www.facebook.com/pages/SampleStudio/100000000000000");
            }
            
            if(GUI.Button(new Rect(Screen.width-140,Screen.height-150,120,120),twitter,String.Empty))
            {
                GetComponent<AudioSource>().Play();
                Application.OpenURL("https://twitter.com/samplestudiogames");
            }
            
            if(GUI.Button(new Rect(50,Screen.height-150,120,120),rate,String.Empty))
            {
                GetComponent<AudioSource>().Play();
                Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID&hl=en");
            }
        }
        else if (Screen.width > 900 && Screen.height > 599)
        {
            if(GUI.Button(new Rect((Screen.width-220),Screen.height-120,90,90),facebook,String.Empty))
            {
                GetComponent<AudioSource>().Play();
                Application.OpenURL("http://www.facebook.com/pages/SampleStudio/100000000000000");
            }
            if(GUI.Button(new Rect(Screen.width-120,Screen.height-120,90,90),twitter,String.Empty))
            {
                GetComponent<AudioSource>().Play();
                Application.OpenURL("https://twitter.com/samplestudiogames");
            }
            if(GUI.Button(new Rect(40,Screen.height-120,90,90),rate,String.Empty))
            {
                GetComponent<AudioSource>().Play();
                Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID&hl=en");
            }
        }
        else if (Screen.width > 800 || Screen.height > 450)
        {
            if(GUI.Button(new Rect((Screen.width-220),Screen.height-100,70,70),facebook,String.Empty))
            {
                GetComponent<AudioSource>().Play();
                Application.OpenURL("http://www.facebook.com/pages/SampleStudio/100000000000000");
            }
            
            if(GUI.Button(new Rect(Screen.width-120,Screen.height-100,70,70),twitter,String.Empty))
            {
                GetComponent<AudioSource>().Play();
                Application.OpenURL("https://twitter.com/samplestudiogames");
            }
            
            if(GUI.Button(new Rect(40,Screen.height-100,70,70),rate,String.Empty))
            {
                GetComponent<AudioSource>().Play();
                Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID&hl=en");
            }
        }
    }

    public virtual void Main()
    {
    }
}
