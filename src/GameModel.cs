/*
 * Holds the session's score, coins, owned-role count and playing flag, saving coins, best score
 * and role ownership through Saver and announcing changes with SendEvent. Most side effects live
 * in property setters: assigning Score or Coin raises an update event, and HiScore only ever
 * rises. Init zeroes the score and loads the saved coin total. EndGame folds the score into
 * HiScore before reporting it, and calls Saver.ShowInterstitial on every second call.
 */
using UnityEngine;
using qy;
using System;

public class GameModel : Model {

	private int m_score;
	private int m_coin;
	private int m_ownRolesNum;
	private int m_coinNeed = 500;

	private bool m_isPlaying = false;

    private int successNum;
    private int m_challengeNum;
    
    public override string Name
    {
        get { return "M_GameModel"; }
    }


    public int ChallengeNum
    {
        get
        {
            return m_challengeNum;
        }
    }

    public int Score {
		get {
			return m_score;
		}
		set {
			m_score = value;
			SendEvent ("EV_UpdateScore", Score);
		}
	}

	public int HiScore {
		get { return Saver.GetHiScore();}
		set {
			// Only a larger value is written. For example, with 120 stored and a score of 90, the
			// stored best stays 120.
			if (value > Saver.GetHiScore()) {
				Saver.SetHiScore (value);
			}
		}
	}

	public int Coin {
		get {
			return m_coin;
		}
		set {
			m_coin = value;
			Saver.SetCoin (Coin);

			SendEvent ("EV_UpdateCoin", Coin);
		}
	}

	public int CoinNeed {
		get { 
			return m_coinNeed;
		}
	}

	public bool IsPlaying {
		get { 
			return m_isPlaying;
		}
		set
		{
			m_isPlaying = value;
		}
	}

	public int OwnRoleNum{
		get { 
			return m_ownRolesNum;
		}
		set{
			m_ownRolesNum =value;

			// Reaching the PlayerInfo count marks every role as owned. NewRole reaches this check
			// through OwnRoleNum++.
			if (OwnRoleNum >= Singleton<Game>.Instance.StaticData.PlayerInfo.Count) {
				Saver.SetOwnAllRole ();
			}
		}
	}

	public int NewRole {
		set {
			// value is an index into PlayerInfo, not a role id. The event carries the id read from
			// that entry.
			var data = Singleton<Game> .Instance.StaticData.PlayerInfo [value];
			int roleId = data.id;
			string roleName = data.name;

			Saver.SetRoleOwn (roleId, roleName);
			Saver.SetRole (roleId);
			OwnRoleNum++;
			var sendData = new UnlockArgs () {
				id = roleId
			};
			SendEvent ("EV_Unlock", sendData);
		}
	}

	public bool HaveEnoughCoin {
		get {
            // Reading this property spends coins. With Coin 620 and CoinNeed 500 it leaves 120,
            // which the Coin setter saves and announces, and returns true. With 499 nothing
            // changes, and two failure events are sent instead.
            if(Coin >= CoinNeed)
            {
                Coin -= CoinNeed;
                return true;
            }

            SendEvent("EV_NoMoney", null);
            
            var data = new GetResAnimArgs();
            data.tipsInfo = "余额不足！";
            SendEvent("E_TipsAnim",data);

            return false;
		}
	}


	public void Init()
	{
        Score = 0;
        Coin = Saver.GetCoin();
    }

	public void StartGame(int levelIndex){
		m_isPlaying = true;
	}

	public void PauseGame(){
        GameObject.Find("Player").SendMessage("pause");
        GameObject.Find("Pursuit").SendMessage("pause");
    }
    
	public void ResumeGame(){
		GameObject.Find("Player").SendMessage("resume");
		GameObject.Find("Pursuit").SendMessage("resume");
    }

	public void EndGame(){
        m_isPlaying = false;

		// Assigned before endData is built, so the reported HiScore already includes this run's
		// score.
		HiScore = Score;
		m_challengeNum++;

		var endData = new ScoreArgs () {
			Score = Score,
			HiScore = HiScore,
			TotalCoins = Coin
        };

        SendEvent ("E_End", endData);

        successNum++;
        // successNum counts EndGame calls, so the interstitial call happens on every second one.
        if(successNum == 2)
        {
            successNum = 0;
            Debug.Log("game Lost 2");
            Saver.ShowInterstitial("end");
        }
    }

	public void ClearProgress()
	{
        m_isPlaying = false;
    }
}
