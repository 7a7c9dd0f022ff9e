/*
 * Runs a looping horizontal role picker. Reset builds eleven boxes 120 units apart, with the saved
 * role in the middle. Update turns a mouse drag into steps of Arrange, and LerpToBtn eases the
 * content back so the current box sits at the centre. Arrange moves the box leaving one edge to
 * the other edge and gives it a new sprite, so only eleven boxes exist however many roles there
 * are. Role indices run from 1 to m_totalRoles and wrap. List slot m_centerIndex holds the
 * selected box, which is shown enlarged with its name and a Buy or Play button.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;

public class UIRole : View {

    public bool isRandom;

    public GameObject m_role;
    public RectTransform transContent;
    public RectTransform transCenter;
    public GameObject btnBuy;
    public GameObject btnPlay;
    public Transform transCoin;

    public Text texCoin;
    public Text texName;

    public Image mask;
    public Color m_colMask;

    /// <summary>
    /// Boxes in left-to-right screen order. Arrange rotates this list so slot m_centerIndex stays
    /// the middle box. Hide sets it to null and Init rebuilds it.
    /// </summary>
    List<Button> m_listBtn;

    /// <summary>
    /// Counts the steps taken since Reset and only feeds the snap target in Update, so it can go
    /// below zero or past m_totalBoxes.
    /// </summary>
    int m_curBoxIndex;
    int m_curRoleIndex;
    int m_totalRoles;
    int m_initRoleIndex;
    int m_centerIndex = 5;
    int m_totalBoxes = 11;

    bool m_dragging;
    /// <summary>
    /// Turns true once the content is within 5 units of its snap target; a press is ignored until
    /// then.
    /// </summary>
    bool m_isStop = true;

    int btnDistance;
    int gap = 120;
    /// <summary>
    /// Set to -gap * m_centerIndex (-600) in Init, which places box 5 at x 0.
    /// </summary>
    int offsetX;
    float curPosX = 600;
    /// <summary>
    /// Content x at press time. Arrange moves it by one gap, so each further half-gap of drag makes
    /// one more step.
    /// </summary>
    float prePosX;

    bool m_isCal;

    [Range(0, 1)]
    public float scale = 1f;
    [Range(0, 1)]
    public float scaleUp = 0.3f;
    [Range(0, 1)]
    public float scaleTime = 0.3f;
    public Ease scaleEase = Ease.OutBack;

    #region Property

    public override string Name {
        get {
            return Consts.V_UIRole;
        }
    }

    public bool Dragging {
        get {
            return m_dragging;
        }

        set {
            m_dragging = value;
        }
    }

    public bool IsStop {
        get {
            return m_isStop;
        }

        set {
            m_isStop = value;
        }
    }

    public bool IsCal {
        get {
            return m_isCal;
        }

        set {
            m_isCal = value;
        }
    }

    public int CurBoxIndex {
        get {
            return m_curBoxIndex;
        }

        set {
            m_curBoxIndex = value;
        }
    }

    public int CurRoleIndex {
        get {
            return m_curRoleIndex;
        }

        // Wraps by one lap only: any value below 1 becomes m_totalRoles and any value above it
        // becomes 1. With 8 roles, 0 becomes 8 and 9 becomes 1.
        set {
            m_curRoleIndex = value;
            if (m_curRoleIndex < 1) {
                m_curRoleIndex = m_totalRoles;
            } else if (m_curRoleIndex > m_totalRoles) {
                m_curRoleIndex = 1;
            }
        }
    }

    public int InitRoleIndex {
        get {
            return m_initRoleIndex;
        }

        set {
            m_initRoleIndex = value;
        }
    }

    public bool IsRandom {
        get {
            return isRandom;
        }
    }

    #endregion

    /// <summary>
    /// Puts the content at x 0 to match CurBoxIndex 5, whose snap target is 5 * -120 + 600 = 0.
    /// </summary>
    void Reset () {
        transContent.anchoredPosition = Vector2.zero;
        m_totalRoles = Singleton<Game>.Instance.StaticData.PlayerInfo.Count;

        CurBoxIndex = m_centerIndex;
        InitRoleIndex = Saver.GetRole();
        Debug.Log ("Current Role Indes: " + InitRoleIndex);
        mask.color = m_colMask;

        Init();
    }

    void Init () {
        texCoin.text = Saver.GetCoin().ToString();
        m_listBtn = new List<Button>();
        // Starts five roles before the saved one so the centre box lands on it. With 8 roles and
        // saved role 2, delta -3 becomes 5, the boxes get 5,6,7,8,1,2,..., and box 5 shows role 2.
        int delta = InitRoleIndex - m_centerIndex;
        if (delta < 0) {
            delta = m_totalRoles + delta;
        }

        CurRoleIndex = delta;

        for (int i = 0; i < m_totalBoxes; i++) {      
            var inst = Instantiate(m_role, Vector3.zero, Quaternion.identity) as GameObject;
            inst.transform.SetParent (transContent);

            m_listBtn.Add (inst.GetComponent<Button> ());
            offsetX = -gap * m_centerIndex;
            // Box i sits at i * 120 - 600: box 0 at -600, box 5 at 0, box 10 at 600.
            inst.GetComponent<RectTransform>().anchoredPosition = new Vector2(i * gap + offsetX, 0);
            inst.GetComponent<RectTransform>().localScale = new Vector2 (scale, scale);
            // SetImage reads CurRoleIndex, so it must run before the increment that moves on to
            // the next box's role.
            SetImage(inst.GetComponent<Image>());
            CurRoleIndex++;
            inst.GetComponent<Image>().SetNativeSize();
        }
        // Restores the saved role after the loop advanced CurRoleIndex eleven times, before the
        // name and buttons read it.
        CurRoleIndex = InitRoleIndex;
        m_listBtn[m_centerIndex].transform .DOScale(new Vector2(scale + scaleUp, scale + scaleUp), scaleTime).SetEase(scaleEase);
        SetName();
        CheckIsOwn();
        // Measured from the first two boxes, so it equals gap (120).
        btnDistance = (int)Mathf.Abs(m_listBtn[1].GetComponent<RectTransform>().anchoredPosition.x - m_listBtn[0].GetComponent<RectTransform>().anchoredPosition.x);
    }

    /// <summary>
    /// isLeft means the content was dragged left by more than half a gap. The selection then moves
    /// to the next role, and the leftmost box goes past the rightmost one, showing the role five
    /// after the new centre. False mirrors this.
    /// </summary>
    void Arrange (bool isLeft) {
        
        m_listBtn[m_centerIndex].transform.DOScale(new Vector2(scale, scale), scaleTime).SetEase(scaleEase);
        if (!isLeft) {
            CurBoxIndex --;
            CurRoleIndex --;
            Vector2 pos = new Vector2(m_listBtn[0].GetComponent<RectTransform>().anchoredPosition.x - gap, 0);
            m_listBtn[m_listBtn.Count - 1].GetComponent<RectTransform>().anchoredPosition = pos;
            m_listBtn.Insert(0, m_listBtn[m_listBtn.Count - 1]);
            m_listBtn.RemoveAt(m_listBtn.Count - 1);
            // Shifts the drag baseline by one gap so the rest of the drag is measured from the new
            // position.
            prePosX += gap;
            SetImage (m_listBtn[0].GetComponent<Image>(), -m_centerIndex);
        } else {
            CurBoxIndex ++;
            CurRoleIndex ++;
            Vector2 pos = new Vector2(m_listBtn[m_listBtn.Count - 1].GetComponent<RectTransform>().anchoredPosition.x + gap, 0);
            m_listBtn[0].GetComponent<RectTransform>().anchoredPosition = pos;
            m_listBtn.Add(m_listBtn[0]);
            m_listBtn.RemoveAt(0);
            prePosX -= gap;
            SetImage (m_listBtn[m_listBtn.Count - 1].GetComponent<Image>(), m_centerIndex);

        }
        m_listBtn[m_centerIndex].transform.DOScale(new Vector2(scale + scaleUp, scale + scaleUp), scaleTime).SetEase(scaleEase);
        SetName();
        CheckIsOwn();
    }

    void SetName () {
        texName.text = Singleton<Game>.Instance.StaticData.PlayerInfo[CurRoleIndex].name;
    }

    void SetImage(Image img, int offset = 0) {
        PlayerInfo info = Singleton<Game>.Instance.StaticData.PlayerInfo[GetNewImgIndex(offset)];
        int id = info.id;
        string name = info.name;
        bool isOwn = Saver.GetRoleOwn(id, name);

        if (isOwn) {
            Debug.Log (name);
            img.sprite = Singleton<Game>.Instance.Atlas.UIRolesSprites[name];
        } else {
            string lockName = Singleton<Game>.Instance.StaticData.GetPlayerLock().name;
            img.sprite = Singleton<Game>.Instance.Atlas.UIRolesSprites[lockName];
        }
    }

    /// <summary>
    /// An owned role shows Play and is saved as the chosen role at once, so scrolling onto it
    /// changes the saved selection. A role that isn't owned shows Buy.
    /// </summary>
    void CheckIsOwn () {
        PlayerInfo info = Singleton<Game>.Instance.StaticData.PlayerInfo[CurRoleIndex];
        int id = info.id;
        string name = info.name;
        bool isOwn = Saver.GetRoleOwn(id, name);
        if (isOwn) {
            btnBuy.SetActive(false);
            btnPlay.SetActive(true);
            Saver.SetRole(CurRoleIndex);
        } else {
            btnBuy.SetActive(true);
            btnPlay.SetActive(false);
        }
    }

    void UpdateRole (int coins) {
        texCoin.text = coins.ToString();
        btnBuy.SetActive(false);
        btnPlay.SetActive(true);
    }

    /// <summary>
    /// Wraps once, like the CurRoleIndex setter. With 8 roles, current 2 and offset -5 give -3 + 8
    /// = 5; current 6 and offset 5 give 11 - 8 = 3.
    /// </summary>
    int GetNewImgIndex (int offset) {
        int result = CurRoleIndex + offset;
        if (result < 1) {
            result += m_totalRoles;
        } else if (result > m_totalRoles){
            result -= m_totalRoles;
        }
        return result;
    }

    void LerpToBtn (int positionX) {
        // Covers deltaTime * 12 of the remaining distance each frame, so the motion slows as it
        // nears the target.
        float newPositionX = Mathf.Lerp(transContent.anchoredPosition.x, positionX, Time.deltaTime * 12);
        Vector2 newPos = new Vector2(newPositionX, transContent.anchoredPosition.y);

        if (!IsStop) {
            if (Mathf.Abs(transContent.anchoredPosition.x - positionX) < 5) {
                IsStop = true;
            }
        }

        transContent.anchoredPosition = newPos;
    }

    void Show () {
        gameObject.SetActive(true);
        mask.DOFade(0, 0.3f).From();
        foreach(Transform child in transContent) {
            child.GetComponent<Image>().DOFade(1, 0.3f);
        }
    }

    void Hide() {
        mask.DOFade(0, 0.3f).OnComplete(EndHide);
        foreach (Transform child in transContent) {
            child.GetComponent<Image>().DOFade(0, 0.3f);
            // Boxes are destroyed after the 0.3 s fade; the next E_Role creates a fresh set
            // through Reset and Init.
            Destroy(child.gameObject, 0.3f);
        }
        m_listBtn = null;
    }

    void EndHide() {
        gameObject.SetActive(false);
    }

    public void StartDrag () {
        Dragging = true;
    }

    public void EndDrag () {
        Dragging = false;
    }

    void Update () {
        if (Input.GetMouseButtonDown(0)) {
            if (!IsStop) return;
            
            Dragging = true;
            prePosX = transContent.anchoredPosition.x;
            IsCal = true;    
        }
        if (Input.GetMouseButtonUp(0)) {
            Dragging = false;
            // Release starts the snap, and LerpToBtn sets IsStop back within 5 units of the
            // target.
            IsStop = false;
        }

        if (IsCal) {
            curPosX = transContent.anchoredPosition.x;
            // Half a gap (60 units) past the baseline steps the selection: dragging right selects
            // the previous role, dragging left the next.
            if (curPosX - prePosX > gap * 0.5f) {
                Arrange(false);
            } else if (curPosX - prePosX < -gap * 0.5f){
                Arrange (true);
            }
        }

        if (!Dragging) {
            // Target is CurBoxIndex * -120 + 600: 0 at the start, -120 after one step to the next
            // role.
            LerpToBtn (CurBoxIndex * -btnDistance - offsetX);
            IsCal = false;
        } 
    }


    public void UnRegisterEvents() {
        AttentionEvents.Remove(Consts.E_Role);
        AttentionEvents.Remove(Consts.EB_RoleClose);

        AttentionEvents.Remove(Consts.EV_UpdataRole);

        AttentionEvents.Remove(Consts.EV_UpdateCoin);
        AttentionEvents.Remove(Consts.EV_NoMoney);
    }

    public override void RegisterEvents() {
        AttentionEvents.Add(Consts.E_Role);
        AttentionEvents.Add(Consts.EB_RoleClose);

        AttentionEvents.Add(Consts.EV_UpdataRole);

        AttentionEvents.Add(Consts.EV_UpdateCoin);
        AttentionEvents.Add(Consts.EV_NoMoney);
    }

    public override void HandleEvent(string eventName, object data) {
        switch (eventName) {
            case Consts.E_Role:
                Reset();
                Show();
                break;
            case Consts.EB_RoleClose:
                Hide();
                break;
            case Consts.EV_UpdataRole:
                ScoreArgs args = (ScoreArgs)data;
                UpdateRole(args.TotalCoins);
                break;
            case Consts.EV_UpdateCoin:
                ScoreArgs coinArgs = (ScoreArgs)data;
                texCoin.text = coinArgs.TotalCoins.ToString();
                break;
            case Consts.EV_NoMoney:
                // Pulses the coin display to 1.15x and back, in two 0.12 s yoyo loops.
                transCoin.DOScale(new Vector2(1.15f, 1.15f), 0.12f).SetLoops(2, LoopType.Yoyo);
                break;
        }
    }
}
