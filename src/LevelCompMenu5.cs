/*
 * Runs the level-complete menu. On enable it updates mode progress in PlayerPrefs, unlocks the
 * next level or flags it as needing an ad, and awards one to three stars from the pause menu's
 * timer. Touches on the next, replay and home buttons go through LoadingNew, which plays the
 * button's animation and then loads a scene by build index.
 */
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

	public virtual void OnEnable()
	{
		this.CurrLevel = SceneManager.GetActiveScene().buildIndex;
		this.CurrLevName = SceneManager.GetActiveScene().name;
		// Build indices 13 to 24 count toward Mode2Prog and 25 to 29 toward Mode3Prog, but only
		// when the level's stored stars are 0 or absent; GivePerformanceStars then stores at least
		// 1, so replays of the level don't count again.
		if (this.CurrLevel > 12 && this.CurrLevel < 25)
		{
			int mode2Progress = PlayerPrefs.GetInt("Mode2Prog", 0);
			if (PlayerPrefs.GetInt(this.CurrLevName) == 0)
			{
				mode2Progress++;
			}
			PlayerPrefs.SetInt("Mode2Prog", mode2Progress);
		}
		else if (this.CurrLevel > 24 && this.CurrLevel < 30)
		{
			int mode3Progress = PlayerPrefs.GetInt("Mode3Prog", 0);
			if (PlayerPrefs.GetInt(this.CurrLevName) == 0)
			{
				mode3Progress++;
			}
			PlayerPrefs.SetInt("Mode3Prog", mode3Progress);
		}
		this.NextLevInt = this.CurrLevel + 1;
		// A PlayerPrefs key with the next level's name is what marks it unlocked; build index 5
		// gives "Level 6".
		this.NextLevName = "Level " + this.NextLevInt;
		// Next levels up to index 12 unlock for free with 0 stars; later ones with no key set
		// NeedToWatchAdd instead.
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
		this.GivePerformanceStars();
	}

	public virtual void Update()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			Ray ray = this.ControlsCam.ScreenPointToRay(touch.position);
			RaycastHit raycastHit = new RaycastHit();
			if (Physics.Raycast(ray, out raycastHit, 10f) && touch.phase == TouchPhase.Began)
			{
				if (raycastHit.collider == this.NextLevButtColl)
				{
					// On the last level the next button loads scene 0 rather than a further level.
					if (this.LastLevel)
					{
						this.StartCoroutine(this.LoadingNew(this.NextLevButtAnimation, 0));
					}
					else if (!this.NeedToWatchAdd)
					{
						this.StartCoroutine(this.LoadingNew(this.NextLevButtAnimation, this.NextLevInt));
					}
					else
					{
						this.ShowAdsMenu.SetActive(true);
					}
				}
				else if (raycastHit.collider == this.HomeButtColl)
				{
					this.StartCoroutine(this.LoadingNew(this.HomeButtAnimation, 0));
				}
				else if (raycastHit.collider == this.ReplayButtColl)
				{
					this.StartCoroutine(this.LoadingNew(this.ReplayButtAnimation, this.CurrLevel));
				}
			}
		}
	}

	private IEnumerator LoadingNew(Animation animation, int LevelToLoad)
	{
		PlayerPrefs.Save();
		this.ButtonSound.Play();
		animation.Play();
		yield return new WaitForSeconds(animation.clip.length);
		SceneManager.LoadScene(LevelToLoad);
	}

	private void GivePerformanceStars()
	{
		this.PauseMenuButtScript.OtherMenuActive = true;
		// Elapsed time in whole seconds: 1 minute and 15 seconds gives 75.
		int levelTime = (int)(this.PauseMenuButtScript.Minutes * 60 + this.PauseMenuButtScript.Seconds);
		int stars = 0;
		// Limits rise with the level group: up to 12, 30 and 50 seconds; 13 to 24, 40 and 60;
		// above 24, 120 and 180. Level 15 finished in 45 seconds gets 2 stars.
		if (this.CurrLevel <= 12)
		{
			if (levelTime <= 30)
			{
				stars = 3;
			}
			else if (levelTime <= 50)
			{
				stars = 2;
			}
			else
			{
				stars = 1;
			}
		}
		else if (this.CurrLevel > 12 && this.CurrLevel <= 24)
		{
			if (levelTime <= 40)
			{
				stars = 3;
			}
			else if (levelTime <= 60)
			{
				stars = 2;
			}
			else
			{
				stars = 1;
			}
		}
		else if (this.CurrLevel > 24)
		{
			if (levelTime <= 120)
			{
				stars = 3;
			}
			else if (levelTime <= 180)
			{
				stars = 2;
			}
			else
			{
				stars = 1;
			}
		}
		// The branches cover every level index, so stars is always 1 to 3 and AllStars needs at
		// least three entries.
		this.AllStars[stars - 1].SetActive(true);
		// A stored 3 is kept; any other stored value is replaced by this run's result, even a
		// lower one.
		if (PlayerPrefs.GetInt(this.CurrLevName, 0) != 3)
		{
			PlayerPrefs.SetInt(this.CurrLevName, stars);
		}
		PlayerPrefs.Save();
	}

	public virtual void ApplyAdsSettings()
	{
		// Unless this is the last level, the next level's key is created with 0 stars, which
		// unlocks it.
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
