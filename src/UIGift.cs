/*
 * Counts down to a timed coin gift. The wait is measured from the time saved by Saver.SetTimer,
 * and the gift opens once GiftNeedMin minutes have passed. InvokeRepeating lowers RemainSec once a
 * second, and each change rewrites the countdown text. On E_End, Reset shows either the gift
 * button or the countdown. On EB_Gift the player gets 100 to 149 coins, which are saved, and the
 * timer starts again.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using System;
public class UIGift : View
{
    public Text texGift;
    public Image imgBtnGift;

    private bool m_isGiftAvailable;

    private int m_remainSec;

    [Range(0,30)]
    public int m_giftNeedMin = 5;

    public override string Name
    {
        get { return Consts.V_UIGift; }
    }
    public int RemainSec
    {
        get { return m_remainSec; }
        set
        {
            // Formats the text: 125 gives "2min 5s" and 45 gives "45s". At zero or below it makes
            // the gift available, and that shows the button.
            m_remainSec = value;
            string showString=string.Empty;
            if (m_remainSec / 60 > 0)
            {
                showString = string.Format("{0}min {1}s", m_remainSec / 60, m_remainSec % 60);
            }
            else
            {
                showString = m_remainSec.ToString() + "s";
            }
            texGift.text = showString;
            if(m_remainSec<=0)
            {
                IsGiftAvailable = true;
            }
        }
    }
    public int GiftNeedMin
    {
        get { return m_giftNeedMin; }
        set { m_giftNeedMin = value; }
    }
    public bool IsGiftAvailable //是否可以领取礼物
    {
        get
        {
            // Once true the flag is kept, so the time is not read again until the setter clears
            // it.
            if(m_isGiftAvailable)
            {
                return true;
            }

            int pastDay = Saver.GetTimer("D");
            int pastHour = Saver.GetTimer("H");
            int pastMiniute = Saver.GetTimer("M");
            int pastSecond = Saver.GetTimer("S");

            DateTime dt=DateTime.Now;

            int nowDay = dt.Day;
            int nowHour = dt.Hour;
            int nowMinute = dt.Minute;
            int nowSecond = dt.Second;
            
            // Day holds only the day of the month, so the elapsed time is built up field by field
            // from the stored D/H/M/S values; a saved day after today's was in the previous month.
            int periodDay = nowDay - pastDay;
            if (periodDay < 0) periodDay += DateTime.DaysInMonth(dt.AddMonths(-1).Year, dt.AddMonths(-1).Month);
            Debug.Log("Past Day:" + periodDay);
            
            // Each unit adds up the larger units: the days go into hours, the hours into minutes,
            // and the minutes into seconds.
            int periodHour = nowHour + periodDay * 24 - pastHour;
            Debug.Log("Past Hour:" + periodHour);
            
            int periodMin = nowMinute + periodHour * 60 - pastMiniute;
            Debug.Log("Past Min:" + periodMin);
            
            int periodSec = nowSecond - pastSecond + periodMin*60;
            // Saved 10:50:00 and now 10:53:30 on the same day, with GiftNeedMin 5: 0 days, 0
            // hours, 3 minutes, 210 seconds, so 300 - 210 = 90 remain, shown as "1min 30s", and
            // the getter returns false.
            RemainSec = GiftNeedMin * 60 - periodSec;
            Debug.Log("Gift Remained Sec:" + RemainSec);
            // When the value is zero or below, assigning RemainSec has already set the flag
            // through IsGiftAvailable; this line returns the result.
            if (m_remainSec <= 0)
            {
                m_isGiftAvailable = true;
                return true;
            }
            return false;
        }
        set
        {
            m_isGiftAvailable = value;
            if(m_isGiftAvailable)
            {
                ShowGift();
            }
        }
    }
    private void Reset()
    {
        // Reading IsGiftAvailable may recompute the time and update the countdown text before the
        // choice is made.
        if(IsGiftAvailable)//显示礼物按钮
        {
            ShowGift();
            imgBtnGift.rectTransform.localScale = Vector2.zero;
            imgBtnGift.rectTransform.DOScale(Vector2.one, 0.3f).SetEase(Ease.OutBack);
            imgBtnGift.gameObject.SetActive(true);
            texGift.gameObject.SetActive(false);
        }
        else//显示倒计时
        {
            imgBtnGift.gameObject.SetActive(false);

            texGift.rectTransform.localScale = Vector2.zero;
            texGift.rectTransform.DOScale(Vector2.one, 0.3f);

            texGift.gameObject.SetActive(true);
        }
        // Removes E_End from AttentionEvents, so this view no longer lists it after the first end.
        UnRegisterEvents(Consts.E_End);
    }
    private void ShowGift()
    {
        imgBtnGift.gameObject.SetActive(true);
        // The text shrinks over 0.3s, and the button grows after a 0.3s delay, so the two do not
        // overlap.
        texGift.rectTransform.DOScale(Vector2.zero, 0.3f).SetEase(Ease.InBack);
        imgBtnGift.rectTransform.localScale = Vector2.zero;
        imgBtnGift.rectTransform.DOScale(Vector2.one, 0.3f).SetEase(Ease.OutBack).SetDelay(0.3f);
    }
    private void GetGfit()
    {
        UnRegisterEvents(Consts.EB_Gift);

        // Stops the countdown so the next tick does not replace the "+amount" text with a time.
        CancelInvoke("GiftCountDown");

        // The integer Random.Range leaves out the upper bound, so the amount is 100 to 149.
        int amount = UnityEngine.Random.Range(100, 150);

        ScoreArgs args = new ScoreArgs()
        {
            CoinChanged = amount
        };
        SendEvent(Consts.E_UpdateCoin, args);


        // Adds to the saved total read from Saver, not to the coins in the model.
        Saver.SetCoin(Saver.GetCoin() + amount);

        IsGiftAvailable = false;
        // Saves the current time, so the next wait is measured from this claim.
        Saver.SetTimer();

        ShowReward(amount);
    }
    private void ShowReward(int amount)
    {
        imgBtnGift.gameObject.SetActive(false);
        
        texGift.rectTransform.localScale = Vector2.zero;
        texGift.rectTransform.DOScale(Vector2.one, 0.3f).SetEase(Ease.OutBack);
        texGift.gameObject.SetActive(true);

        texGift.text = "+"+amount;
    }
    private void UnRegisterEvents(string eventName)
    {
        AttentionEvents.Remove(eventName);
    }
    void Start()
    {
        // Ticks every second from the first frame; the first tick can come before E_End has set
        // RemainSec.
        InvokeRepeating("GiftCountDown", 0f, 1f);
    }
    private void GiftCountDown()
    {
        if (m_isGiftAvailable) return;
        RemainSec--;
    }
    public override void RegisterEvents()
    {
        AttentionEvents.Add(Consts.E_End);
        AttentionEvents.Add(Consts.EB_Gift);
    }
    public override void HandleEvent(string eventName, object data)
    {
        switch(eventName)
        {
            case Consts.E_End:
                {
                    Reset();
                    break;
                }
            case Consts.EB_Gift:
                {
                    GetGfit();
                    break;
                }
        }
    }
}
