/*
 * Plays the role-unlock popup. EV_Unlock shows it and stores the role index from the event.
 * EV_UnlockGet shakes the new-role button for two seconds, then swaps in that role's sprite and
 * pops in the Play button. EV_Unlock has to arrive first, because only it sets the index.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIUnlock : View {

    public Image m_mask;
    public Transform transBtnNewRole;
    public Transform transBtnPlay;

    public Color m_colMask;

    int m_unlockIndex;

    public override string Name {
        get {
            return Consts.V_UIUnlock;
        }
    }

    public void Show () {
        m_mask.DOFade(0, 0.3f).From();
        gameObject.SetActive(true);
    }

    public void Hide () {
        gameObject.SetActive(false);
    }

    public void Unlock () {
        // Shake strength 20, vibrato 20, randomness 90, no snapping, fading out towards the end.
        transBtnNewRole.DOShakePosition(2.0f, 20, 20, 90f, false, true).OnComplete(EndShake);
    }

    void EndShake () {
        Debug.Log ("Unlock: " + m_unlockIndex);
        string spriteName = Singleton<Game>.Instance.StaticData.PlayerInfo[m_unlockIndex].name;
        // The role's name is also its sprite key in UIRolesSprites.
        transBtnNewRole.GetComponent<Image>().sprite = Singleton<Game>.Instance.Atlas.UIRolesSprites[spriteName];
        transBtnPlay.DOScale(Vector2.zero, 0.3f).From();
    }

    public override void RegisterEvents() {
        AttentionEvents.Add(Consts.EV_Unlock);
        AttentionEvents.Add(Consts.EV_UnlockGet);
    }

    public override void HandleEvent(string eventName, object data) {
        switch (eventName) {
            case Consts.EV_Unlock:
                Show();
                UnlockArgs args = (UnlockArgs)data;
                m_unlockIndex = args.id;
                break;
            case Consts.EV_UnlockGet:
                Unlock();
                break;
        }
    }
}
