/*
 * Runs the main menu. AllMenuObjects is indexed by role: 0 to 7 move the camera to another screen
 * through ChangeScreen, 8 quits, 9 to 11 open web pages, and 12 onward are level buttons. OnEnable
 * reads PlayerPrefs to tag each level button as unlocked or ad-gated and to show its stars, while
 * Update raycasts touches to those buttons and to the settings colliders. Ads are initialized only
 * after a connectivity check.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

[Serializable]
public class MainMenu5 : MonoBehaviour
{
	public Collider[] AllMenuObjects;

	public Transform[] AllObjPosRef;

	public AudioSource ButtonSound;

	public GameObject LoadLevelSign;

	public float MovingSpeed = 10f;

	public Camera MainCam;

	public Transform MainCamT;

	public GameObject FadeInObject;

	private bool TouchEnabled = true;

	public Collider[] SettingMenuColliders;

	public GameObject[] SettingMenuTickMarks;

	private int ActiveSteer;

	private string AndroidGameID = "YOUR_ANDROID_GAME_ID";

	private string IOSGameID = "YOUR_IOS_GAME_ID";

	public GameObject ShowAdsMenu;

	public GameObject[] AdsLogos;

	public ShowAdsMenu5 ShowAdsMenuScript;

	public MainMenu5 ThisMenuScript;

	private int Mode2NextLevel;

	private int Mode3NextLevel;

	private int LevelToUnlockInt;

	private string LevelToUnlockName;

	public virtual void Start()
	{
		this.StartCoroutine(this.CheckConnectivity());
	}

	public virtual void OnEnable()
	{
		if (!PlayerPrefs.HasKey("Mode2Prog"))
		{
			PlayerPrefs.SetInt("Mode2Prog", 0);
		}
		// The next ad-unlockable level of each mode sits at menu index progress plus 24 or plus
		// 36; with Mode2Prog at 2 that is index 26.
		this.Mode2NextLevel = PlayerPrefs.GetInt("Mode2Prog", 0) + 24;
		if (!PlayerPrefs.HasKey("Mode3Prog"))
		{
			PlayerPrefs.SetInt("Mode3Prog", 0);
		}
		this.Mode3NextLevel = PlayerPrefs.GetInt("Mode3Prog", 0) + 36;
		// The buttons at indices 12, 24 and 36 get a 0-star key when missing, so they are always
		// unlocked; AllMenuObjects needs at least 37 entries.
		if (!PlayerPrefs.HasKey(this.AllMenuObjects[12].gameObject.name))
		{
			PlayerPrefs.SetInt(this.AllMenuObjects[12].gameObject.name, 0);
		}
		if (!PlayerPrefs.HasKey(this.AllMenuObjects[24].gameObject.name))
		{
			PlayerPrefs.SetInt(this.AllMenuObjects[24].gameObject.name, 0);
		}
		if (!PlayerPrefs.HasKey(this.AllMenuObjects[36].gameObject.name))
		{
			PlayerPrefs.SetInt(this.AllMenuObjects[36].gameObject.name, 0);
		}
		this.ActiveSteer = PlayerPrefs.GetInt("SteerID", 0);
		// SteerID values come from DoWork as 0 to 3 and select which tick mark is shown.
		this.SettingMenuTickMarks[this.ActiveSteer].SetActive(true);
		// A level button counts as unlocked when a key named like its GameObject exists. Then its
		// child 4 is hidden and the child at the stored star count is shown, so 2 stars shows
		// child 2.
		for (int i = 12; i < this.AllMenuObjects.Length; i++)
		{
			GameObject gameObject = this.AllMenuObjects[i].gameObject;
			if (PlayerPrefs.HasKey(gameObject.name))
			{
				gameObject.tag = "unlocked";
				gameObject.transform.GetChild(4).gameObject.SetActive(false);
				gameObject.transform.GetChild(PlayerPrefs.GetInt(gameObject.name, 0)).gameObject.SetActive(true);
			}
			else if (!PlayerPrefs.HasKey(gameObject.name) && (i == this.Mode2NextLevel || i == this.Mode3NextLevel))
			{
				gameObject.tag = "watchads";
				gameObject.transform.GetChild(4).gameObject.SetActive(false);
				this.AdsLogos[i].SetActive(true);
			}
		}
	}

	public virtual void Update()
	{
		if (!this.TouchEnabled)
		{
			return;
		}
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			Ray ray = this.MainCam.ScreenPointToRay(touch.position);
			RaycastHit raycastHit = new RaycastHit();
			if (Physics.Raycast(ray, out raycastHit, 10f) && touch.phase == TouchPhase.Began)
			{
				for (int menuIndex = 0; menuIndex < this.AllMenuObjects.Length; menuIndex++)
				{
					// Indices 0 to 4 are first matched against SettingMenuColliders, so five
					// settings colliders are needed.
					if (menuIndex <= 4 && raycastHit.collider == this.SettingMenuColliders[menuIndex])
					{
						this.DoWork(menuIndex);
						break;
					}
					if (raycastHit.collider == this.AllMenuObjects[menuIndex])
					{
						if (menuIndex <= 3)
						{
							this.StartCoroutine(this.ChangeScreen(raycastHit.collider.gameObject.GetComponent<Animation>(), this.AllObjPosRef[menuIndex].position));
						}
						else if (menuIndex <= 7)
						{
							this.StartCoroutine(this.ChangeScreen(raycastHit.collider.gameObject.GetComponent<Animation>(), this.AllObjPosRef[4].position));
						}
						else if (menuIndex == 8)
						{
							this.ExitGame();
						}
						else if (menuIndex == 9)
						{
							Application.OpenURL("https://play.google.com/store/apps/details?id=com.parkingchallenge.ralvotro");
						}
						else if (menuIndex == 10)
						{
							Application.OpenURL("https://www.facebook.com/pages/Ralvotro/284062168333841");
						}
						else if (menuIndex == 11)
						{
							Application.OpenURL("https://twitter.com/ralvotrogames");
						}
						else
						{
							string tag = raycastHit.collider.gameObject.tag;
							if (tag == "unlocked")
							{
								this.StartCoroutine(this.LoadingNew(raycastHit.collider.gameObject.GetComponent<Animation>(), raycastHit.collider.gameObject.name));
							}
							else if (tag == "watchads")
							{
								this.ShowAdsMenu.SetActive(true);
								// Menu index minus 11 is the level number, so index 26 names
								// "Level 15"; ApplyAdsSettings adds 11 back.
								this.LevelToUnlockInt = menuIndex - 11;
								this.LevelToUnlockName = "Level " + this.LevelToUnlockInt;
							}
						}
						break;
					}
				}
			}
		}
	}

	public virtual IEnumerator ChangeScreen(Animation animation, Vector3 NextPosition)
	{
		// Touch stays off until the camera arrives, so taps during the move are ignored.
		this.TouchEnabled = false;
		this.ButtonSound.Play();
		animation.Play();
		yield return new WaitForSeconds(animation.clip.length);
		this.FadeInObject.SetActive(true);
		// MoveTowards lands exactly on NextPosition, so the loop ends; 20 units at MovingSpeed 10
		// takes 2 seconds.
		while (this.MainCamT.position != NextPosition)
		{
			this.MainCamT.position = Vector3.MoveTowards(this.MainCamT.position, NextPosition, Time.deltaTime * this.MovingSpeed);
			yield return null;
		}
		this.TouchEnabled = true;
	}

	public virtual IEnumerator LoadingNew(Animation animation, string LevelToLoad)
	{
		this.LoadLevelSign.SetActive(true);
		this.ButtonSound.Play();
		animation.Play();
		yield return new WaitForSeconds(animation.clip.length);
		SceneManager.LoadScene(LevelToLoad);
	}

	public virtual void DoWork(int steerno)
	{
		// Choices 0 to 3 pick the steering: the old tick mark is hidden, the new one is shown, and
		// its index is saved as SteerID.
		if (steerno <= 3)
		{
			this.SettingMenuTickMarks[this.ActiveSteer].SetActive(false);
			PlayerPrefs.SetInt("SteerID", steerno);
			this.SettingMenuTickMarks[steerno].SetActive(true);
			this.ActiveSteer = steerno;
		}
		else if (steerno == 4)
		{
			// Sound toggles only between exactly 1 and 0; its tick mark shows while muted, and the
			// volume itself is not put in PlayerPrefs.
			if (AudioListener.volume == 1f)
			{
				AudioListener.volume = 0f;
				this.SettingMenuTickMarks[steerno].SetActive(true);
			}
			else if (AudioListener.volume == 0f)
			{
				AudioListener.volume = 1f;
				this.SettingMenuTickMarks[steerno].SetActive(false);
			}
		}
		PlayerPrefs.Save();
	}

	public virtual void ExitGame()
	{
		PlayerPrefs.Save();
		Application.Quit();
	}

	public virtual void ApplyAdsSettings()
	{
		// LevelToUnlockName and LevelToUnlockInt come from the last ad-gated tap in Update;
		// creating the key unlocks the level, and the retag makes the next tap load it.
		if (!PlayerPrefs.HasKey(this.LevelToUnlockName))
		{
			PlayerPrefs.SetInt(this.LevelToUnlockName, 0);
		}
		PlayerPrefs.Save();
		this.AdsLogos[this.LevelToUnlockInt + 11].SetActive(false);
		this.AllMenuObjects[this.LevelToUnlockInt + 11].tag = "unlocked";
	}

	private IEnumerator CheckConnectivity()
	{
		WWW ChkConnection = new WWW("https://google.com");
		yield return ChkConnection;
		// Ads are initialized only when the request returns with no error and they are not yet
		// initialized; offline, nothing happens.
		if (String.IsNullOrEmpty(ChkConnection.error) && !Advertisement.isInitialized)
		{
			this.InitializeTheAds();
		}
	}

	private void InitializeTheAds()
	{
		// The game ID of the platform it runs on; the second argument enables Unity Ads test mode
		// in development builds.
		Advertisement.Initialize(Application.platform == RuntimePlatform.IPhonePlayer ? this.IOSGameID : this.AndroidGameID, Debug.isDebugBuild);
	}

	public virtual void Main()
	{
	}
}
