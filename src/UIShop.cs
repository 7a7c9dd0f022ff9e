/*
 * Animates the shop panel. E_Shop restores colours and scales and plays a staggered pop-in.
 * EB_ShopClose shrinks the children one after another, then a coroutine fades box and mask and
 * deactivates the panel.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIShop : View {

    public Image mask;
    public Transform box;
    public Image imgBox;
    public Image imgBtnBack;
    public Image imgBtnRestore;

    public Color m_colMask;
    Color m_colBox;

    public override string Name {
        get {
            return "E_Shop";
        }
    }

    /// <summary>
    /// Undoes what Hide leaves behind (children and buttons at scale zero, box and mask faded), so
    /// Show's From() tweens end at full size and colour.
    /// </summary>
    void Reset () {
        mask.color = m_colMask;
        imgBox.color = Color.white;

        for (int i =0; i< box.childCount; i++) {
            box.GetChild(i).localScale = Vector2.one;
        }

        imgBtnBack.rectTransform.localScale = Vector2.one;

        imgBtnRestore.rectTransform.localScale = Vector2.one;
    }

    void Show () {
        gameObject.SetActive(true);
        mask.DOFade(0, 0.3f).From();
        imgBox.DOFade(0, 0.2f).From();
        for (int i = 0; i < box.childCount; i++) {
            // Child i starts 0.1 * i s later, so the children pop in one after another.
            box.GetChild(i).DOScale(new Vector2(0, 0), 0.4f).From().SetEase(Ease.OutBack).SetDelay(0.1f * i);
        }
        imgBtnBack.rectTransform.DOScale(Vector2.zero, 0.3f).From().SetEase(Ease.OutBack);
        imgBtnRestore.rectTransform.DOScale(Vector2.zero, 0.3f).From().SetEase(Ease.OutBack);
    }

    void Hide() {
        // Sums the stagger delays: with 5 children, 0 + 0.04 + 0.08 + 0.12 + 0.16 = 0.4 s, when
        // box and mask start fading.
        float endTime = 0;
        for (int i = 0; i < box.childCount; i++) {
            float dur = 0.04f * i;
            endTime += dur; 
            box.GetChild(i).DOScale(new Vector2(0, 0), 0.4f).SetEase(Ease.InBack).SetDelay(dur);
        }
        imgBtnBack.rectTransform.DOScale(Vector2.zero, 0.3f).SetEase(Ease.OutBack);
        imgBtnRestore.rectTransform.DOScale(Vector2.zero, 0.3f).SetEase(Ease.OutBack);
        StartCoroutine(IEEndHide(endTime));
    }

    IEnumerator IEEndHide (float dur) {
        yield return new WaitForSeconds(dur);
        imgBox.DOFade(0, 0.2f);
        mask.DOFade(0, 0.2f);
        // Waits for the 0.2 s fades to finish before deactivating.
        yield return new WaitForSeconds(0.2f);
        gameObject.SetActive(false);
    }

    public override void RegisterEvents() {
        AttentionEvents.Add(Consts.E_Shop);
        AttentionEvents.Add(Consts.EB_ShopClose);
    }

    public override void HandleEvent(string eventName, object data) {
        switch(eventName) {
            case Consts.E_Shop :
                Reset();
                Show();
                break;
            case Consts.EB_ShopClose :
                Hide();
                break;
        }
    }
}
