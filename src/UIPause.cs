/*
 * Shows the pause overlay. On E_Pause it stops the sound, asks for a native ad near the play
 * button, and scales the button in; when that finishes, an interstitial opens. On E_Resume it
 * starts the engine loop again and hides. On Android the back key sets the game to Run, hides the
 * native ad and sends E_Resume itself.
 */
using UnityEngine;
using DG.Tweening;

public class UIPause : View
{
    public RectTransform play;
    public override string Name
    {
        get { return Consts.V_UIPause; }
    }
    public void Show()
    {
        gameObject.SetActive(true);

        float scaleTime = 0.5f;
        float delayTime = 0.2f;
        Ease easeState = Ease.OutBack;

        // From() grows the play button from zero after a 0.2s delay, and the interstitial waits
        // until the tween ends.
        play.DOScale(Vector2.zero,scaleTime).From().SetEase(easeState).SetDelay(delayTime).OnComplete(showInterstitial);
    }
    private void showInterstitial()
    {
        Singleton<AdManager>.Instance.showInterstitial("PAGE_PAUSE");
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
    public override void RegisterEvents()
    {
        AttentionEvents.Add(Consts.E_Pause);
        AttentionEvents.Add(Consts.E_Resume);
    }
    public override void HandleEvent(string eventName, object data)
    {
        switch(eventName)
        {
            case Consts.E_Resume:
                {
                    Sound.Instance.PlayEffectAlways("CarEngine");
                    Hide();
                    break;
                }
            case Consts.E_Pause:
                {
                    Sound.Instance.PlayEffectStop();

                    // With y -100 and height 80 the ad gets -140, the button's bottom edge when
                    // its pivot is centred.
                    Singleton<AdManager>.Instance.showNative(play.anchoredPosition.y-play.sizeDelta.y/2);
                    Show();
                    break;
                }
        }
    }

    public void Update()
    {
        if (Application.platform == RuntimePlatform.Android) 
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Switches the game state before E_Resume is sent, so listeners already see the
                // run state.
                Game.Instance.ChangeState(GameState.Run);
                Singleton<AdManager>.Instance.hideNative();
                SendEvent(Consts.E_Resume, null);
            }
        }
    }
}
