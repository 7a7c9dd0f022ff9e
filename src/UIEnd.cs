/*
 * Runs the end-of-game panel. On E_End it writes the coins, score and best score, then activates
 * the panel with a mask fade and staggered button scale-ins. EV_UpdateCoin, which can arrive
 * later, rewrites the coin text and pulses it. On Android the back key sends E_Restart.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
public class UIEnd : View
{
    public Text texScore;
    public Text texHiScore;
    public Text texCoin;

    public Image imgBtnRestart;
    public Image imgBtnShare;
    public Image imgBtnRate;
    public Image imgBtnRank;
    public Image imgBtnNoAd;
    public Image imgBtnRole;
    public Image imgBtnVideo;

    public Transform transCoin;

    public Image mask;

    [Range(0,1)]
    public float maskFadeTime =0.5f;

    public override string Name
    {
        get { return Consts.V_UIEnd; }
    }
    private void Reset()
    {
    }
    public void Show()
    {
        gameObject.SetActive(true);

        float scaleTime = 0.5f;
        float delayTime = 0.2f;
        Ease easeState = Ease.OutBack;

        // From() starts the mask at alpha 0 and fades it up to its value in the scene.
        mask.DOFade(0,maskFadeTime).From();

        // The delays stagger the buttons: Rank at 0s, Rate and NoAd at 0.2s, Share and Role at
        // 0.4s, Restart at 0.6s. Restart finishes last, at 1.1s, and its completion opens the
        // interstitial.
        imgBtnRestart.rectTransform.DOScale(Vector2.zero, scaleTime).
            From().SetEase(easeState).SetDelay(delayTime * 3).OnComplete(showInterstitial);
        imgBtnShare.rectTransform.DOScale(Vector2.zero, scaleTime).
            From().SetEase(easeState).SetDelay(delayTime * 2);
        imgBtnRate.rectTransform.DOScale(Vector2.zero, scaleTime).
            From().SetEase(easeState).SetDelay(delayTime * 1);
        imgBtnRank.rectTransform.DOScale(Vector2.zero, scaleTime).
            From().SetEase(easeState).SetDelay(delayTime * 0);

        imgBtnNoAd.rectTransform.DOScale(Vector2.zero, scaleTime).
            From().SetEase(easeState).SetDelay(delayTime * 1);
        imgBtnRole.rectTransform.DOScale(Vector2.zero, scaleTime).
            From().SetEase(easeState).SetDelay(delayTime * 2);

    }
    private void showInterstitial()
    {
        Singleton<AdManager>.Instance.showInterstitial("PAGE_PAUSE");
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
    public void UpdateScore(int score,int hiScore)
    {
        texScore.text = score.ToString();
        texHiScore.text = "Best:" + hiScore.ToString();
    }
    public void UpdateCoin(int c)
    {
        texCoin.text = c.ToString();
    }
    private void ScaleUpCoin()
    {
        // Completing any running tween on transCoin first puts the scale back at its end value, so
        // quick coin events do not stack pulses on an enlarged scale.
        DOTween.Complete(transCoin);
        // Two yoyo loops grow to 1.15 and return in about 0.24s.
        transCoin.DOScale(new Vector2(1.15f, 1.15f),0.12f).SetLoops(2, LoopType.Yoyo);
    }
    public void UnRegisterEvents()
    {
        // Removes the same two names that RegisterEvents adds.
        AttentionEvents.Remove(Consts.EV_UpdateCoin);
        AttentionEvents.Remove(Consts.E_End);
    }
    public override void RegisterEvents()
    {
        AttentionEvents.Add(Consts.EV_UpdateCoin);
        AttentionEvents.Add(Consts.E_End);
    }
    public override void HandleEvent(string eventName, object data)
    {
        switch(eventName)
        {
            case Consts.E_End:
                {
                    ScoreArgs args = (ScoreArgs)data;

                    UpdateCoin(args.TotalCoins);
                    UpdateScore(args.Score,args.HiScore);

                    Reset();
                    Show();
                    break;
                }
            case Consts.EV_UpdateCoin:
                {
                    ScoreArgs args = (ScoreArgs)data;
                    UpdateCoin(args.TotalCoins);
                    ScaleUpCoin();
                    break;
                }
        }
    }
    public void Update()
    {
        // Runs every frame while the panel is active; the back key hides the ad icon before the
        // restart request is sent.
        if (Application.platform == RuntimePlatform.Android) 
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Singleton<AdManager>.Instance.hideIcon();
                SendEvent(Consts.E_Restart, null);
            }
        }
        
    }
}
