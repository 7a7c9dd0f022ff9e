/*
 * Drives the in-game score and coin display. E_GameStart fades it in, score and coin events update
 * the texts, and E_Bonus plays a short popup. E_GameOver fades it out and stops most listening. On
 * Android the back key switches the game to the Wait state and sends E_Pause.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIRun : View {

    [Range(0, 1)]
    public float FadeInTime = 1f;
    [Range(0, 1)]
    public float FadeOutTime = 0.5f;

    [Header("是否启动收集到金币的放大效果")]
    public bool m_isGetCoinScaleUp;

    public Transform transCoin;
    public Text texScore;
    public Text texScoreShadow;
    public Text texCoin;
    public Image imgBtnCoin;
    public Image imgBtnPause;
    public Transform m_bonus;

    #region Property
    public override string Name {
        get {
            return Consts.V_UIRun;
        }
    }

    public bool IsGetCoinScaleUp {
        get {
            return m_isGetCoinScaleUp;
        }
    }
    #endregion

    public void Show() {

        //首先激活
        this.gameObject.SetActive(true);


        // From() tweens alpha from 0 up to each element's current alpha.
        texScore.DOFade(0, FadeInTime).From();
        texCoin.DOFade(0, FadeInTime).From();
        imgBtnCoin.DOFade(0, FadeInTime).From();
        imgBtnPause.DOFade(0, FadeInTime).From();
    }

    public void Hide() {
        //设置透明度为0，再关闭
        texScore.DOFade(0, FadeOutTime);
        texCoin.DOFade(0, FadeOutTime);
        imgBtnCoin.DOFade(0, FadeOutTime);
        // Only the pause button's fade deactivates the object; all four fades share FadeOutTime,
        // so they end together.
        imgBtnPause.DOFade(0, FadeOutTime).OnComplete(EndHide);

        // After this, start, score, coin and game-over events no longer reach this view, while
        // E_Bonus stays registered.
        UnRegisterEvents(Consts.E_GameStart);
        UnRegisterEvents(Consts.EV_UpdateScore);
        UnRegisterEvents(Consts.EV_UpdateCoin);
        UnRegisterEvents(Consts.E_GameOver);

    }

    /// <summary>
    /// Fades in over 0.1 s, scales up from zero with overshoot over 0.5 s, then fades out over 0.3
    /// s starting at 0.5 s.
    /// </summary>
    void ShowBonus() {
        m_bonus.GetComponent<Image>().DOFade(1, 0.1f);
        m_bonus.DOScale(Vector2.zero, 0.5f).From().SetEase(Ease.OutBack);
        m_bonus.GetComponent<Image>().DOFade(0, 0.3f).SetDelay(0.5f);
        // Integer Random.Range excludes its upper bound, so offsets are -50..49 and the tilt is
        // -30..29 degrees.
        m_bonus.GetComponent<RectTransform>().localPosition = new Vector2(Random.Range(-50, 50), Random.Range(-50, 50));
        m_bonus.GetComponent<RectTransform>().eulerAngles = new Vector3(0, 0, Random.Range(-30, 30));
        m_bonus.gameObject.SetActive(true);
    }
    void EndHide() {
        gameObject.SetActive(false);
    }


    void ScaleUpCoin () {
        // Finishing any running pulse resets the scale to its end value, so quick pickups don't
        // stack the scaling.
        transCoin.DOComplete(); //停止动画
        transCoin.DOScale(new Vector2(1.15f, 1.15f), 0.12f).SetLoops(2, LoopType.Yoyo);
    }

    void UnRegisterEvents(string eventName) {
        AttentionEvents.Remove(eventName);
    }

    #region unity event
    private void Awake () {
        // Shows the saved coin total before any coin event arrives.
        texCoin.text = Saver.GetCoin().ToString();
    }

    public override void RegisterEvents() {

        AttentionEvents.Add(Consts.E_GameStart);
        AttentionEvents.Add(Consts.EV_UpdateScore);
        AttentionEvents.Add(Consts.EV_UpdateCoin);
        AttentionEvents.Add(Consts.E_GameOver);
        AttentionEvents.Add(Consts.E_Bonus);
    }


    public override void HandleEvent(string eventName, object data) {
        switch (eventName) {
            case Consts.EV_UpdateScore:
                ScoreArgs args = (ScoreArgs)data;
                texScore.text = args.Score.ToString();
                texScoreShadow.text = args.Score.ToString();
                break;
            case Consts.EV_UpdateCoin:
                ScoreArgs coinArgs = (ScoreArgs)data;
                texCoin.text = coinArgs.TotalCoins.ToString();
                if (IsGetCoinScaleUp) {
                    ScaleUpCoin();
                }
                break;
            case Consts.E_GameStart:
                Show();
                break;
            case Consts.E_GameOver:
                Hide();
                break;
            case Consts.E_Bonus:
                ShowBonus();
                break;
        }
    }

    public void Update() {

        if (Application.platform == RuntimePlatform.Android) {
            if (Input.GetKeyDown(KeyCode.Escape)) {
                Singleton<Game>.Instance.ChangeState(GameState.Wait);
                SendEvent(Consts.E_Pause, null);
            } 
        }
    }

    #endregion
}
