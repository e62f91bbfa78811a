using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class LevelCompMenu5 : MonoBehaviour
{
	public GameObject[] AllStars;

	public Camera ControlsCam;

	public bool LastLevel;

	public AudioSource ButtonSound;

	public Collider NextLevButtColl;

	public Animation NextLevButtAnimation;

	public Collider ReplayButtColl;

	public Animation ReplayButtAnimation;

	public Collider HomeButtColl;

	public Animation HomeButtAnimation;

	public PauseMenuButton5 PauseMenuButtScript;

	private bool NeedToWatchAdd;

	public GameObject ShowAdsMenu;

	private int CurrLevel;

	private string CurrLevName;

	private int NextLevInt;

	private string NextLevName;

	public LevelCompMenu5()
	{
	}

	public virtual void OnEnable()
	{
		LevelCompMenu5 levelCompMenu5 = this;
		this.CurrLevel = SceneManager.GetActiveScene().buildIndex;
		this.CurrLevName = SceneManager.GetActiveScene().name;
		// Build indices 13–24 feed Mode2Prog, 25–29 Mode3Prog. A key of 0 or absent means first
		// completion, so this must run before GivePerformanceStars stores 1–3.
		if (this.CurrLevel > 12 && this.CurrLevel < 25)
		{
			int num = PlayerPrefs.GetInt("Mode2Prog", 0);
			if (PlayerPrefs.GetInt(this.CurrLevName) == 0)
			{
				num++;
			}
			PlayerPrefs.SetInt("Mode2Prog", num);
		}
		else if (this.CurrLevel > 24 && this.CurrLevel < 30)
		{
			int num1 = PlayerPrefs.GetInt("Mode3Prog", 0);
			if (PlayerPrefs.GetInt(this.CurrLevName) == 0)
			{
				num1++;
			}
			PlayerPrefs.SetInt("Mode3Prog", num1);
		}
		this.NextLevInt = this.CurrLevel + 1;
		this.NextLevName = String.Concat("Level ", this.NextLevInt);
		// Levels up to 12 unlock freely; later ones not yet unlocked need an ad first.
		if (this.NextLevInt <= 12)
		{
			if (!PlayerPrefs.HasKey(this.NextLevName))
			{
				PlayerPrefs.SetInt(this.NextLevName, 0);
			}
		}
		else if (!PlayerPrefs.HasKey(this.NextLevName))
		{
			this.NeedToWatchAdd = true;
		}
		levelCompMenu5.GivePerformanceStars();
	}

	public virtual void Update()
	{
		LevelCompMenu5 levelCompMenu5 = this;
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			Ray ray = this.ControlsCam.ScreenPointToRay(touch.position);
			RaycastHit raycastHit = new RaycastHit();
			if (Physics.Raycast(ray, out raycastHit, 10f) && touch.phase == TouchPhase.Began)
			{
				if (raycastHit.collider == this.NextLevButtColl)
				{
					if (this.LastLevel)
					{
						this.StartCoroutine(levelCompMenu5.LoadingNew(this.NextLevButtAnimation, 0));
					}
					else if (!this.NeedToWatchAdd)
					{
						this.StartCoroutine(levelCompMenu5.LoadingNew(this.NextLevButtAnimation, this.NextLevInt));
					}
					else
					{
						this.ShowAdsMenu.SetActive(true);
					}
				}
				else if (raycastHit.collider == this.HomeButtColl)
				{
					this.StartCoroutine(levelCompMenu5.LoadingNew(this.HomeButtAnimation, 0));
				}
				else if (raycastHit.collider == this.ReplayButtColl)
				{
					this.StartCoroutine(levelCompMenu5.LoadingNew(this.ReplayButtAnimation, this.CurrLevel));
				}
			}
		}
	}

	private IEnumerator LoadingNew(Animation animation, int LevelToLoad)
	{
		// Progress is flushed before the scene changes; the load waits for the button animation to
		// finish.
		PlayerPrefs.Save();
		this.ButtonSound.Play();
		animation.Play();
		yield return new WaitForSeconds(animation.clip.length);
		SceneManager.LoadScene(LevelToLoad);
	}

	private void GivePerformanceStars()
	{
		this.PauseMenuButtScript.OtherMenuActive = true;
		int num = (int)(this.PauseMenuButtScript.Minutes * 60 + this.PauseMenuButtScript.Seconds);
		int num1 = 0;
		// Time is Minutes*60+Seconds. Up to 12: 3 stars at ≤30 s, 2 at 31–50, 1 above; to 24:
		// 40/60; later: 120/180. 45 s at build index 5 gives 2.
		if (this.CurrLevel <= 12)
		{
			if (num <= 30)
			{
				num1 = 3;
			}
			else if (num <= 30 || num > 50)
			{
				if (num > 50)
				{
					num1 = 1;
				}
			}
			else
			{
				num1 = 2;
			}
		}
		else if (this.CurrLevel > 12 && this.CurrLevel <= 24)
		{
			if (num <= 40)
			{
				num1 = 3;
			}
			else if (num <= 40 || num > 60)
			{
				if (num > 60)
				{
					num1 = 1;
				}
			}
			else
			{
				num1 = 2;
			}
		}
		else if (this.CurrLevel > 24)
		{
			if (num <= 120)
			{
				num1 = 3;
			}
			else if (num <= 120 || num > 180)
			{
				if (num > 180)
				{
					num1 = 1;
				}
			}
			else
			{
				num1 = 2;
			}
		}
		// Every branch sets 1–3, so the index is always 0–2.
		this.AllStars[num1 - 1].SetActive(true);
		// A stored 3 is kept; otherwise the new score replaces the old, even if lower.
		if (PlayerPrefs.GetInt(this.CurrLevName, 0) != 3)
		{
			PlayerPrefs.SetInt(this.CurrLevName, num1);
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Creates the next level key unless this is the last level, then lifts the ad requirement.
	/// </summary>
	public virtual void ApplyAdsSettings()
	{
		if (!this.LastLevel)
		{
			if (!PlayerPrefs.HasKey(this.NextLevName))
			{
				PlayerPrefs.SetInt(this.NextLevName, 0);
			}
			PlayerPrefs.Save();
		}
		this.NeedToWatchAdd = false;
	}

	public virtual void Main()
	{
	}
}
