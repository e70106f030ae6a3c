/*
 * Counts elapsed time across sessions in PlayerPrefs so a rate-the-app panel can be offered after
 * a threshold. Start seeds three keys with 0, and while the rated flag is 0 a coroutine adds
 * timeBetweenChecks to the stored counter every timeBetweenChecks seconds. CheckTimer compares the
 * counter with firstPopupTimer, or with laterPopupTimer once Later has been chosen. Later resets
 * the counter. RateApp sets the rated flag, stops the coroutine, resets the counter and opens the
 * store link.
 */
using UnityEngine;
using System.Collections;

public class RateAppManager : Singleton<RateAppManager> {
    public string androidStoreLink;
    public string iOSStoreLink;

    public int firstPopupTimer;
    public float laterPopupTimer;

    public GameObject rateAppPanel;

    private Coroutine ratedAppTimer;

    private string ratedAppKey = "RatedAppKey";
    private string minuteCounterKey = "MinuteCounterKey";
    private string laterKey = "RateAppLaterKey";

    private int timeBetweenChecks = 1;

	void Start ()
    {
        if(!PlayerPrefs.HasKey(ratedAppKey))
        {
            PlayerPrefs.SetInt(ratedAppKey, 0);
        }
        if(!PlayerPrefs.HasKey(minuteCounterKey))
        {
            PlayerPrefs.SetInt(minuteCounterKey, 0);
        }
        if(!PlayerPrefs.HasKey(laterKey))
        {
            PlayerPrefs.SetInt(laterKey, 0);
        }

        
        if(PlayerPrefs.GetInt(ratedAppKey) == 0)
        {
            // With timeBetweenChecks = 1 the counter grows by 1 per scaled-time second, so
            // firstPopupTimer = 300 means five minutes.
            ratedAppTimer = StartCoroutine(CountDownTimer(timeBetweenChecks));
        }
        
	}

    IEnumerator CountDownTimer(int timeBetweenChecks)
    {
        // The flag is read again on each pass, so setting it ends the loop after the current wait.
        while(PlayerPrefs.GetInt(ratedAppKey) == 0)
        {
            yield return new WaitForSeconds(timeBetweenChecks);
            PlayerPrefs.SetInt(minuteCounterKey, (PlayerPrefs.GetInt(minuteCounterKey) + timeBetweenChecks));
        }
    }

    public void ShowPanel()
    {
        rateAppPanel.SetActive(true);
    }

    public void HidePanel()
    {
        rateAppPanel.SetActive(false);
    }

    public bool CheckTimer()
    {
        Debug.LogError(PlayerPrefs.GetInt(minuteCounterKey));
        if (PlayerPrefs.GetInt(laterKey) == 0)
        {
            return PlayerPrefs.GetInt(minuteCounterKey) >= firstPopupTimer;
        }
        else
        {
            return PlayerPrefs.GetInt(minuteCounterKey) >= laterPopupTimer;
        }
    }


    public void Later()
    {
        PlayerPrefs.SetInt(minuteCounterKey, 0); //Reset the timer
        PlayerPrefs.SetInt(laterKey, 1); //Change first time message to later message
        HidePanel();
    }

    public void RateApp()
    {
        PlayerPrefs.SetInt(ratedAppKey, 1); //He already rated the app
        if(ratedAppTimer != null)
        {
            StopCoroutine(ratedAppTimer);
        }
        PlayerPrefs.SetInt(minuteCounterKey, 0); //Reset the timer
        HidePanel();
        // IPhonePlayer gets the iOS link; every other platform, including the editor, gets the
        // Android link.
        Application.OpenURL(Application.platform == RuntimePlatform.IPhonePlayer ? iOSStoreLink : androidStoreLink);
    }


    [ContextMenu("DeletePrefs")]
    void DeleteAllPrefs()
    {
        PlayerPrefs.DeleteAll();
    }
}
