/*
 * Runs a touch menu that offers a rewarded video. A tap on the watch button checks connectivity,
 * initializes the ad service if needed, waits up to ten seconds for an ad and shows it. When the
 * ad finishes, the reward goes to the main-menu or level-complete script. ThisMenuIsActive decides
 * which buttons answer taps: it is cleared when a check starts and set again by closing the error
 * box or by re-enabling the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

[System.Serializable]
public class ShowAdsMenu5 : MonoBehaviour
{
    public GameObject ThisMenu;
    bool ThisMenuIsActive = true;
    public Collider ThisMenuCloseButtColl;
    public Collider WatchAdsButtColl;
    public Camera ControlsCam;
    public GameObject LoadingSign;
    public GameObject ErrorMsgSign;
    public Collider ErrorMsgSignCloseButtColl;
    
    string AndroidGameID = "YOUR_ANDROID_GAME_ID";
    string IOSGameID = "YOUR_IOS_GAME_ID";
    
    /// <summary>
    /// Chooses whose ApplyAdsSettings is called after a finished ad.
    /// </summary>
    public bool InsideMainMenu;//this mean the scripts is in main menu or level complete menu
    public MainMenu5 MainMenuScript;
    public LevelCompMenu5 LevCompMenuScript;
    
    public virtual void OnEnable()
    {
        // Re-enabling the object restores handling of the menu buttons.
        ThisMenuIsActive = true;
    }
    public virtual void Update()
    {
        for (int i=0; i<Input.touchCount; i++)
        {
            Touch screentouch = Input.GetTouch(i);
            Ray raydir = ControlsCam.ScreenPointToRay(screentouch.position);
            RaycastHit hitobj = new RaycastHit();
            if (Physics.Raycast (raydir, out hitobj, 10f))
            {
                if (screentouch.phase == TouchPhase.Began)
                {
                    // While this is false, only the error box's close button responds, so repeated
                    // taps on watch cannot start checks in parallel.
                    if (ThisMenuIsActive)
                    {
                        if (hitobj.collider == ThisMenuCloseButtColl)
                        {
                            ThisMenu.SetActive(false);
                        }
                        else if (hitobj.collider == WatchAdsButtColl)
                        {
                            StartCoroutine(CheckConnectivity());
                        }
                    }
                    else if (!ThisMenuIsActive)
                    {
                        if(hitobj.collider == ErrorMsgSignCloseButtColl)
                        {
                            ErrorMsgSign.SetActive(false);
                            ThisMenuIsActive = true;
                        }
                    }
                }   
            }
        }
    }
    IEnumerator CheckConnectivity()
    {
        ThisMenuIsActive = false;
        LoadingSign.SetActive(true);
        // Any non-empty error from this request counts as no connection.
        WWW ChkConnection = new WWW("https://google.com");
        yield return ChkConnection;
        if (ChkConnection.error == null || ChkConnection.error == "")
        {
            // When the service is not yet initialized, InitializeTheAds starts the same waiting
            // coroutine after initializing it.
            if (Advertisement.isInitialized) StartCoroutine(SetupToShowAds());
            else if (!Advertisement.isInitialized) InitializeTheAds();
        }
        else if (ChkConnection.error != null || ChkConnection.error != "")
        {
            ErrorMsgSign.SetActive(true);
            LoadingSign.SetActive(false);
            yield break;
        }
    }
    IEnumerator SetupToShowAds ()
    {
        // Checks every frame; with no ad ready after 10 seconds it shows the error box.
        float waited = 0;
        while (!Advertisement.isInitialized || !Advertisement.IsReady() )
        {
            // The limit counts frame times, so it is measured in game time.
            waited += Time.deltaTime;
            if (waited >= 10)
            {
                ErrorMsgSign.SetActive(true);
                LoadingSign.SetActive(false);
                yield break;
            }
            yield return null;
        }
        ShowAds();
    }
    void ShowAds()
    {
        ErrorMsgSign.SetActive(false);
        LoadingSign.SetActive(false);
        // The outcome arrives later through AdsResult.
        var options = new ShowOptions {resultCallback = AdsResult};
        Advertisement.Show("rewardedVideo", options);
    }
    public virtual void AdsResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
            {
                // Only a finished ad gives the reward and closes the menu. ThisMenuIsActive stays
                // false until the object is enabled again.
                if (InsideMainMenu) MainMenuScript.ApplyAdsSettings();
                else if (!InsideMainMenu) LevCompMenuScript.ApplyAdsSettings();
                
                ThisMenu.SetActive(false);
                break;
            }
            case ShowResult.Skipped:
            {
                // Skipped and failed ads both show the error box; closing it brings the menu
                // buttons back.
                ErrorMsgSign.SetActive(true);
                break;
            }
            case ShowResult.Failed:
            {
                ErrorMsgSign.SetActive(true);
                break;
            }
        }
    }
    public virtual void ApplyAdsSettings()
    {
    }
    void InitializeTheAds()
    {
        // The game ID of the platform it runs on; test ads only in development builds.
        Advertisement.Initialize (Application.platform == RuntimePlatform.IPhonePlayer ? IOSGameID : AndroidGameID, Debug.isDebugBuild);
        StartCoroutine(SetupToShowAds());
    }
    public virtual void Main() {}
}
