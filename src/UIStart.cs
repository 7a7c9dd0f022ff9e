/*
 * Shows the title logo and start button. E_EnterScene fades them in, and E_GameStart fades them
 * out and deactivates the view. Each handler unregisters its own event, so each runs once. On
 * Android the back key calls the ad manager's onBack.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIStart : View {

    public Image imgLogo;
    public Image imgBtnStart;

    [Range(0, 1)]
    public float FadeInTime = 1f;
    [Range(0, 1)]
    public float FadeOutTime = 0.5f;

    public override string Name {
        get {
            return Consts.V_UIStart;
        }
    }

    public void Show() {
        //首先激活
        gameObject.SetActive(true);

        // From() fades both images in from transparent to their current alpha over FadeInTime.
        imgLogo.DOFade(0, FadeInTime).From();
        imgBtnStart.DOFade(0, FadeInTime).From();
        //取消监听
        UnRegisterEvents(Consts.E_EnterScene);
    }

    public void Hide() {

        imgLogo.DOFade(0, FadeOutTime);
        // Deactivation waits for the start button's fade, which ends with the logo's since both
        // use FadeOutTime.
        imgBtnStart.DOFade(0, FadeOutTime).OnComplete(EndHide);
        //取消监听
        UnRegisterEvents(Consts.E_GameStart);
    }

    void EndHide() {
        gameObject.SetActive(false);
    }


    void UnRegisterEvents(string eventName) {
        AttentionEvents.Remove(eventName);
    }


    #region unity event
    public override void RegisterEvents() {

        AttentionEvents.Add(Consts.E_GameStart);
        AttentionEvents.Add(Consts.E_EnterScene);
    }

    public void Update() {
        if (Application.platform == RuntimePlatform.Android) {
            if (Input.GetKeyDown(KeyCode.Escape)) {
                Singleton<AdManager>.Instance.onBack();
            } 
        }
    }

    public override void HandleEvent(string eventName, object data) {
        switch(eventName) {
            case Consts.E_EnterScene:
                Show();
                break;
            case Consts.E_GameStart:
                Hide();
                break;
        }
    }
    #endregion
}
