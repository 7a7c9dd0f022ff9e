/*
 * Holds the state of one run and of the saved progress: score, coins, owned roles and whether a
 * run is playing. Setters for score and coins send update events through SendEvent, so views
 * refresh whenever a value is assigned. Saver keeps the high score, the coin total and role
 * ownership between sessions. Init has to run first, because it loads the coins and counts the
 * owned roles that OwnRoleNum and NewRole build on. EndGame saves the coins, raises the high score
 * if needed, and sends one end event with the final numbers.
 */
using UnityEngine;
public class GameModel : Model
{
    public GameModel() { }
    public override string Name
    {
        get { return Consts.M_GameModel; }
    }

    private int m_score;
    /// <summary>
    /// 当前得分
    /// </summary>
    public int Score
    {
        get { return m_score; }
        // Every assignment sends EV_UpdateScore, even when the value is the same; only Score is
        // set in the args, so other fields keep their defaults.
        set
        {
            m_score = value;
            ScoreArgs args = new ScoreArgs()
            {
                Score = this.Score,
            };
            SendEvent(Consts.EV_UpdateScore,args);
        }
    }

    /// <summary>
    /// 历史最高分
    /// </summary>
    public int HiScore
    {
        get
        {
            return Saver.GetHiScore();
        }
        // Writes only a higher value: if 120 is stored, setting 90 leaves 120, while setting 150
        // saves 150.
        set
        {
            int score = Saver.GetHiScore();
            if(value>score)
            {
                score = value;
                Saver.SetHiScore(score);
            }
        }
    }

    private int m_coin;
    /// <summary>
    /// 当前金币总数.
    /// </summary>
    public int Coin
    {
        get { return m_coin; }
        // Does not save the coins: Saver.SetCoin is called separately in HaveEnoughCoin and
        // EndGame.
        set
        {
            m_coin = value;
            ScoreArgs args = new ScoreArgs()
            {
                TotalCoins = this.Coin,
            };
            SendEvent(Consts.EV_UpdateCoin, args);
        }
    }

    private int m_coinNeed = 10;
    /// <summary>
    /// 解锁角色需要金币
    /// </summary>
    public int CoinNeed { get { return m_coinNeed; } }

    private bool m_isPlaying;
    /// <summary>
    /// 是否正在游戏中
    /// </summary>
    public bool IsPlaying
    {
        get { return m_isPlaying; }
        set { m_isPlaying = value; }
    }

    private int m_ownRolesNum;
    /// <summary>
    /// 拥有角色数量
    /// </summary>
    public int OwnRoleNum
    {
        get { return m_ownRolesNum; }
        // Once the count reaches the number of PlayerInfo entries, Saver records that every role
        // is owned.
        set 
        { 
            m_ownRolesNum = value;
            if (OwnRoleNum >= Game.Instance.StaticData.PlayerInfo.Count)
            {
                Saver.SetOwnAllRole();
            }
        }
    }
    /// <summary>
    /// 拥有新角色
    /// </summary>
    public int NewRole
    {
        // Write-only; value is the key into PlayerInfo. The role is saved as owned and selected,
        // and the count goes up, which can set the all-owned flag, before EV_Unlock is sent.
        set
        {
            PlayerInfo info= Game.Instance.StaticData.PlayerInfo[value];
            int roleId = info.id;
            string roleName = info.name;

            Saver.SetRoleOwn(roleId, roleName);
            Saver.SetRole(roleId);
            OwnRoleNum++;

            UnlockArgs args = new UnlockArgs()
            {
                id = roleId,
            };
            SendEvent(Consts.EV_Unlock, args);
        }
    }

    /// <summary>
    /// 是否有足够金币
    /// </summary>
    public bool HaveEnoughCoin
    {
        // Reading this spends coins: with Coin 25 and CoinNeed 10, Coin becomes 15 (the setter
        // sends EV_UpdateCoin), EV_UpdataRole follows, and 15 is saved before it returns true.
        // With Coin 7 it sends EV_NoMoney and changes nothing. Every read spends again, so read it
        // once per unlock.
        get
        {
            if(Coin>=CoinNeed)
            {
                Coin -= CoinNeed;

                ScoreArgs args = new ScoreArgs()
                {
                    TotalCoins = this.Coin,
                    CoinChanged = this.CoinNeed,
                };
                SendEvent(Consts.EV_UpdataRole,args);

                Saver.SetCoin(Coin);
                return true;
            }
            SendEvent(Consts.EV_NoMoney, null);
            Debug.Log("没有足够钱解锁");
            return false;
        }
    }

    public void Init()
    {
        Score = 0;
        Coin = Saver.GetCoin();
        // Starts from the roles already owned, role 1 included, so OwnRoleNum can reach the total.
        m_ownRolesNum = 0;
        foreach (PlayerInfo info in Game.Instance.StaticData.PlayerInfo.Values)
        {
            if (Saver.GetRoleOwn(info.id, info.name)) m_ownRolesNum++;
        }
    }
    public void StartGame(int levelIndex)
    {
        m_isPlaying = true;
    }
    public void EndGame()
    {
        m_isPlaying = false;

        Saver.SetCoin(Coin);
        // The HiScore setter does the comparison, so args.HiScore, read back below, already
        // includes a new record.
        HiScore = Score;

        ScoreArgs args = new ScoreArgs();
        args.Score = this.Score;
        args.HiScore = this.HiScore;
        args.TotalCoins = this.Coin;
        SendEvent(Consts.E_End, args);
    }
    public void ClearProgress()
    {
        m_isPlaying = false;
    }
}
