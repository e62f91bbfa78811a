/*
 * Scales and positions three on-screen pedal GUITextures by screen resolution. Start stores the
 * screen size in fields, then calls changeTextures and adjustTextures. changeTextures multiplies
 * each pedal's width and height through cumulative resolution tiers. adjustTextures places each
 * pedal at a fixed offset from the right screen edge. Scaling changes only width and height and
 * placement changes only x and y, so neither step overwrites the other's work.
 */
using System;
using UnityEngine;

[Serializable]
public class ChangeTexturesbuttons : MonoBehaviour
{
    /// <summary>
    /// Pedal elements whose pixelInset rectangles are resized and moved; every tier block in both
    /// methods dereferences all three, so each must be assigned before Start runs.
    /// </summary>
    public GUITexture gasPadal;
    public GUITexture reversePadal;
    public GUITexture brakePadal;
    public Texture gasPadalTexture;
    public Texture reversePadalTexture;
    public Texture brakePadalTexture;
    /// <summary>
    /// Screen size captured in Start; only changeTextures reads these, while adjustTextures queries
    /// Screen directly.
    /// </summary>
    public int screenWidth;
    public int screenHeight;
    public int control;

    public virtual void Start()
    {
        // The values stored here are the ones the scaling tiers compare against.
        screenWidth = Screen.width;
        screenHeight = Screen.height;
        changeTextures();
        adjustTextures();
    }

    /// <summary>
    /// Multiplies each pedal's current inset size, and the tiers are independent ifs rather than
    /// else-if, so they compound. An 800x480 screen matches only the first tier (1.5x); 1280x720
    /// matches the first two (1.5 x 1.2 = 1.8x); 1920x1080 matches all three (1.5 x 1.2 x 2 =
    /// 3.6x). Because it scales whatever size is current, calling it a second time enlarges the
    /// pedals again.
    /// </summary>
    public virtual void changeTextures()
    {
        // Either dimension above its threshold is enough, so a wide but short screen still
        // qualifies.
        if (screenWidth > 480 || screenHeight > 320) {
            // pixelInset is a Rect struct returned by value, so each edit copies it, changes one
            // field and assigns it back; changing only the copy would leave the pedal as it was.
            float tempWidth = gasPadal.pixelInset.width * 1.5f;
            Rect temp = gasPadal.pixelInset;
            temp.width = tempWidth;
            gasPadal.pixelInset = temp;
            // The height step reads the inset again after the width write, so the new width is
            // kept.
            float tempHeight = gasPadal.pixelInset.height * 1.5f;
            Rect temp2 = gasPadal.pixelInset;
            temp2.height = tempHeight;
            gasPadal.pixelInset = temp2;
            float reversetempWidth = reversePadal.pixelInset.width * 1.5f;
            Rect reversetemp = reversePadal.pixelInset;
            reversetemp.width = reversetempWidth;
            reversePadal.pixelInset = reversetemp;
            float reversetempHeight = reversePadal.pixelInset.height * 1.5f;
            Rect reversetemp2 = reversePadal.pixelInset;
            reversetemp2.height = reversetempHeight;
            reversePadal.pixelInset = reversetemp2;
            float braketempWidth = brakePadal.pixelInset.width * 1.5f;
            Rect braketemp = brakePadal.pixelInset;
            braketemp.width = braketempWidth;
            brakePadal.pixelInset = braketemp;
            float braketempHeight = brakePadal.pixelInset.height * 1.5f;
            Rect braketemp2 = brakePadal.pixelInset;
            braketemp2.height = braketempHeight;
            brakePadal.pixelInset = braketemp2;
        }
        if (screenWidth > 1000 || screenHeight > 500) {
            float tempWidth = gasPadal.pixelInset.width * 1.2f;
            Rect temp = gasPadal.pixelInset;
            temp.width = tempWidth;
            gasPadal.pixelInset = temp;
            float tempHeight = gasPadal.pixelInset.height * 1.2f;
            Rect temp2 = gasPadal.pixelInset;
            temp2.height = tempHeight;
            gasPadal.pixelInset = temp2;
            float reversetempWidth = reversePadal.pixelInset.width * 1.2f;
            Rect reversetemp = reversePadal.pixelInset;
            reversetemp.width = reversetempWidth;
            reversePadal.pixelInset = reversetemp;
            float reversetempHeight = reversePadal.pixelInset.height * 1.2f;
            Rect reversetemp2 = reversePadal.pixelInset;
            reversetemp2.height = reversetempHeight;
            reversePadal.pixelInset = reversetemp2;
            float braketempWidth = brakePadal.pixelInset.width * 1.2f;
            Rect braketemp = brakePadal.pixelInset;
            braketemp.width = braketempWidth;
            brakePadal.pixelInset = braketemp;
            float braketempHeight = brakePadal.pixelInset.height * 1.2f;
            Rect braketemp2 = brakePadal.pixelInset;
            braketemp2.height = braketempHeight;
            brakePadal.pixelInset = braketemp2;
        }
        // Largest scaling tier; its thresholds exceed both earlier ones, so any screen reaching it
        // has already been scaled by 1.5 and 1.2.
        if (screenWidth > 1900 || screenHeight > 1000) {
            float tempWidth = gasPadal.pixelInset.width * 2f;
            Rect temp = gasPadal.pixelInset;
            temp.width = tempWidth;
            gasPadal.pixelInset = temp;
            float tempHeight = gasPadal.pixelInset.height * 2f;
            Rect temp2 = gasPadal.pixelInset;
            temp2.height = tempHeight;
            gasPadal.pixelInset = temp2;
            float reversetempWidth = reversePadal.pixelInset.width * 2f;
            Rect reversetemp = reversePadal.pixelInset;
            reversetemp.width = reversetempWidth;
            reversePadal.pixelInset = reversetemp;
            float reversetempHeight = reversePadal.pixelInset.height * 2f;
            Rect reversetemp2 = reversePadal.pixelInset;
            reversetemp2.height = reversetempHeight;
            reversePadal.pixelInset = reversetemp2;
            float braketempWidth = brakePadal.pixelInset.width * 2f;
            Rect braketemp = brakePadal.pixelInset;
            braketemp.width = braketempWidth;
            brakePadal.pixelInset = braketemp;
            float braketempHeight = brakePadal.pixelInset.height * 2f;
            Rect braketemp2 = brakePadal.pixelInset;
            braketemp2.height = braketempHeight;
            brakePadal.pixelInset = braketemp2;
        }
    }

    /// <summary>
    /// Sets absolute x and y for each pedal, with x counted back from Screen.width. The tiers are
    /// independent ifs, so every matching block runs and the last one wins: at 1280x720 the second
    /// and third blocks both match, and the gas pedal ends at x = 1280 - 130 = 1150, y = 170.
    /// </summary>
    public virtual void adjustTextures()
    {
        // The < 481 and < 321 tests make 480x320 itself land here and skip the next block; a
        // screen like 800x300 matches both this block and the next, and the next block's values
        // replace these.
        if (Screen.width < 481 || Screen.height < 321) {
            int tempX = Screen.width - 70;
            Rect temp = gasPadal.pixelInset;
            temp.x = tempX;
            gasPadal.pixelInset = temp;
            int tempY = 100;
            Rect temp2 = gasPadal.pixelInset;
            temp2.y = tempY;
            gasPadal.pixelInset = temp2;
            // Reverse sits further left than gas and brake, which share an x and differ only in y.
            int reversetempX = Screen.width - 150;
            Rect reversetemp = reversePadal.pixelInset;
            reversetemp.x = reversetempX;
            reversePadal.pixelInset = reversetemp;
            int reversetempY = 20;
            Rect reversetemp2 = reversePadal.pixelInset;
            reversetemp2.y = reversetempY;
            reversePadal.pixelInset = reversetemp2;
            int braketempX = Screen.width - 70;
            Rect braketemp = brakePadal.pixelInset;
            braketemp.x = braketempX;
            brakePadal.pixelInset = braketemp;
            int braketempY = 20;
            Rect braketemp2 = brakePadal.pixelInset;
            braketemp2.y = braketempY;
            brakePadal.pixelInset = braketemp2;
        }
        if (Screen.width > 480 || Screen.height > 320) {
            int tempX = Screen.width - 120;
            Rect temp = gasPadal.pixelInset;
            temp.x = tempX;
            gasPadal.pixelInset = temp;
            int tempY = 145;
            Rect temp2 = gasPadal.pixelInset;
            temp2.y = tempY;
            gasPadal.pixelInset = temp2;
            int reversetempX = Screen.width - 235;
            Rect reversetemp = reversePadal.pixelInset;
            reversetemp.x = reversetempX;
            reversePadal.pixelInset = reversetemp;
            int reversetempY = 30;
            Rect reversetemp2 = reversePadal.pixelInset;
            reversetemp2.y = reversetempY;
            reversePadal.pixelInset = reversetemp2;
            int braketempX = Screen.width - 120;
            Rect braketemp = brakePadal.pixelInset;
            braketemp.x = braketempX;
            brakePadal.pixelInset = braketemp;
            int braketempY = 30;
            Rect braketemp2 = brakePadal.pixelInset;
            braketemp2.y = braketempY;
            brakePadal.pixelInset = braketemp2;
        }
        if (Screen.width > 1000 || Screen.height > 500) {
            int tempX = Screen.width - 130;
            Rect temp = gasPadal.pixelInset;
            temp.x = tempX;
            gasPadal.pixelInset = temp;
            int tempY = 170;
            Rect temp2 = gasPadal.pixelInset;
            temp2.y = tempY;
            gasPadal.pixelInset = temp2;
            int reversetempX = Screen.width - 260;
            Rect reversetemp = reversePadal.pixelInset;
            reversetemp.x = reversetempX;
            reversePadal.pixelInset = reversetemp;
            int reversetempY = 40;
            Rect reversetemp2 = reversePadal.pixelInset;
            reversetemp2.y = reversetempY;
            reversePadal.pixelInset = reversetemp2;
            int braketempX = Screen.width - 130;
            Rect braketemp = brakePadal.pixelInset;
            braketemp.x = braketempX;
            brakePadal.pixelInset = braketemp;
            int braketempY = 40;
            Rect braketemp2 = brakePadal.pixelInset;
            braketemp2.y = braketempY;
            brakePadal.pixelInset = braketemp2;
        }
        // Largest placement tier; the reverse offset grows to 500, with gas at y = 300 and reverse
        // and brake at y = 40.
        if (Screen.width > 1900 || Screen.height > 1000) {
            int tempX = Screen.width - 250;
            Rect temp = gasPadal.pixelInset;
            temp.x = tempX;
            gasPadal.pixelInset = temp;
            int tempY = 300;
            Rect temp2 = gasPadal.pixelInset;
            temp2.y = tempY;
            gasPadal.pixelInset = temp2;
            int reversetempX = Screen.width - 500;
            Rect reversetemp = reversePadal.pixelInset;
            reversetemp.x = reversetempX;
            reversePadal.pixelInset = reversetemp;
            int reversetempY = 40;
            Rect reversetemp2 = reversePadal.pixelInset;
            reversetemp2.y = reversetempY;
            reversePadal.pixelInset = reversetemp2;
            int braketempX = Screen.width - 250;
            Rect braketemp = brakePadal.pixelInset;
            braketemp.x = braketempX;
            brakePadal.pixelInset = braketemp;
            int braketempY = 40;
            Rect braketemp2 = brakePadal.pixelInset;
            braketemp2.y = braketempY;
            brakePadal.pixelInset = braketemp2;
        }
    }

    public virtual void Main()
    {
    }
}
