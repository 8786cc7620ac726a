/*
 * Keeps a game clock that ticks once per second and runs the daily reset. Awake seeds the clock
 * from Saver and reads the next reset time. The coroutine then advances the clock, and whenever it
 * reaches that time it clears the daily counters and saves the next reset time.
 */
using UnityEngine;
using System.Collections;

public class Timer : Singleton<Timer> {
    private long m_GameTime;
    public long GameTime {
        get {
            return m_GameTime;
        }
        set {
            m_GameTime = value;
        }
    }

    private long m_DoubleCoinsCountDown;

    public long DoubleCoinsCountDown {
        get {
            return m_DoubleCoinsCountDown;
        }
    }

    /// <summary>
    /// 特定的更新的时间点
    /// </summary>
    private long updateTime;

    private bool m_IsBackstage;
    public bool IsBackstage {
        get {
            // Counts as backgrounded when the gap between leaving and coming back is at least 6
            // clock units.
            if(enterAppTime - exitAppTime >= 6) {
                m_IsBackstage = true;
            } else {
                m_IsBackstage = false;
            }
            return m_IsBackstage;
        }
    }

    private long exitAppTime;
    private long enterAppTime;

    protected override void Awake() {
        base.Awake();
        if(Application.internetReachability == NetworkReachability.NotReachable) {
            //没有网络访问日期时间
            Debug.Log("没有网络  :");

            m_GameTime = Saver.GetNowTime();
        } else {
            //有网络访问世界网络时间
            Debug.Log("有网络  :");

            if(Application.platform == RuntimePlatform.IPhonePlayer) {
                // On iPhone with network access m_GameTime is not assigned here; only
                // Saver.GetTime is called.
                Saver.GetTime();
            } else {
                m_GameTime = Saver.GetNowTime();
            }
        }
        // long.Parse throws if the saved reset time is not a plain integer.
        updateTime = long.Parse(Saver.GetUpdateTime());
        StartCoroutine(RegisterTime());
    }

    IEnumerator RegisterTime() {
        while(true) {
            m_GameTime++;
            if(m_GameTime >= updateTime) {
                long overdue = m_GameTime - updateTime;
                // Counts whole days overdue. A clock 90000 past the reset gives overdueDays 1, so
                // the reset moves two days (172800) ahead and lands after the current time.
                long overdueDays = overdue / (3600 * 24);
                // A sign-in count of 7 or more starts over at 0, and a lower count carries into
                // the new day.
                if(Saver.GetSignIn() >= 7) {
                    Saver.SetSignIn(0);
                }
                Saver.SetSignIsTime(3);
                PlayerPrefs.SetInt("GetGiftNum", 0);
                PlayerPrefs.SetInt("GetVideoNum", 0);
                Saver.SetFirstShare(0);
                // The next gift comes 60 ticks from now, where UIGift reads its countdown.
                Saver.SetGiftCountDown((m_GameTime + 60).ToString());
                updateTime += 3600 * 24 * (overdueDays + 1);
                Saver.SetUpdateTime(updateTime.ToString());
            }
            // The clock ticks once per real second, so it and the 86400-per-day arithmetic are in
            // seconds.
            yield return new WaitForSeconds(1f);
        }
    }
}
