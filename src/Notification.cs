/*
 * UI button handlers that play a click sound, change game state or ads where needed, and raise the
 * matching MVC event. Several debug handlers add score, coins or a block with no sound. The view
 * handles no events itself.
 */
using UnityEngine;

public class Notification : View {
	public override string Name {
		// Under an empty Name, registering another empty-named view would replace this one in
		// MVC.Views.
		get { return string.Empty; }
	}

	public override void HandleEvent (string eventName, object data) {
	}

	#region GUI

	public void OnClickStart() {
		Singleton<Sound>.Instance.PlayEffect("Button");
		Singleton<Sound>.Instance.PlayEffectAlways("CarEngine");
		SendEvent(Consts.E_GameStart);
	}

	public void OnClickResume() {
		Singleton<Sound>.Instance.PlayEffect("Button");
		// The state becomes Run before E_Resume is sent, so its handlers already see the running
		// state.
		Singleton<Game>.Instance.ChangeState(GameState.Run);
		Singleton<AdManager>.Instance.hideNative();
		SendEvent(Consts.E_Resume);
	}

	public void OnClickEnd() {
		Singleton<Sound>.Instance.PlayEffect("Button");
		SendEvent(Consts.E_GameOver);
	}

	public void OnClickPause() {
		Singleton<Sound>.Instance.PlayEffect("Button");
		// The Wait state is set before E_Pause reaches its handlers.
		Singleton<Game>.Instance.ChangeState(GameState.Wait);
		SendEvent(Consts.E_Pause);
	}

	public void OnClickAddScore() {
        // Utilities wraps the point in ScoreArgs and sends E_UpdateScore.
        Singleton<Utilities>.Instance.UpdateScore(1);
	}

	public void OnClickAddCoin() {
		Singleton<Utilities>.Instance.UptateCoin(1);
	}

	public void OnClickAddBlock() {
		// The integer Random.Range excludes its upper bound, so BlockID is 0 to 4.
		int rand = UnityEngine.Random.Range(0, 5);
		SpawnItemArgs data = new SpawnItemArgs{
			BlockID = rand
		}; 
		Singleton<Utilities>.Instance.AddGameObject(Consts.E_SpawnBlock, data);
	}

	public void OnClickRestart() {
		Singleton<Sound>.Instance.PlayEffect("Button");
		Singleton<AdManager>.Instance.hideIcon();
		SendEvent(Consts.E_Restart);
	}

	public void OnClickShare() {
		Singleton<Sound>.Instance.PlayEffect("Button");
		SendEvent(Consts.EB_Share);
	}

	public void OnClickRank() {
		Singleton<Sound>.Instance.PlayEffect("Button");
		SendEvent(Consts.EB_Rank);
	}

	public void OnClickRate() {
		Singleton<Sound>.Instance.PlayEffect("Button");
		SendEvent(Consts.EB_Rate);
	}

	public void OnClickRole() {
		Singleton<Sound>.Instance.PlayEffect("Button");
		SendEvent(Consts.E_Role);
	}

	public void OnClickNoAd() {
		Singleton<Sound>.Instance.PlayEffect("Button");
		SendEvent(Consts.EB_NoAd);
	}

	public void OnClickShop() {
		Singleton<Sound>.Instance.PlayEffect("Button");
		SendEvent(Consts.E_Shop);
	}

	public void OnClickVideo() {
		Singleton<Sound>.Instance.PlayEffect("Button");
		Singleton<AdManager>.Instance.showVideo();
		SendEvent(Consts.EB_Video);
	}

	public void OnClickGift() {
		Singleton<Sound>.Instance.PlayEffect("Button");
		SendEvent(Consts.EB_Gift);
	}

	public void OnClickShopBack() {
		Singleton<Sound>.Instance.PlayEffect("Button");
		SendEvent(Consts.EB_ShopClose);
	}

	public void OnClickRestore() {
		Singleton<Sound>.Instance.PlayEffect("Button");
		SendEvent(Consts.EB_Restore);
	}

	public void OnClickRoleBack() {
		Singleton<Sound>.Instance.PlayEffect("Button");
		SendEvent(Consts.EB_RoleClose);
	}

	public void OnClickUnlock() {	
		// Reads the selected index and random flag from the UIRole on the child named Role under
		// the object tagged UI; that object, child and component must all exist.
		int id = GameObject.FindGameObjectWithTag("UI").transform.FindChild("Role")
			.GetComponent<UIRole>().CurRoleIndex;
		bool isRandom = GameObject.FindGameObjectWithTag("UI").transform.FindChild("Role")
			.GetComponent<UIRole>().IsRandom;
		// Carries the role index and the random flag to the E_Unlock handlers.
		UnlockArgs args = new UnlockArgs{
			id = id, isRandom = isRandom
		};
		SendEvent(Consts.E_Unlock, args);
	}

	public void OnClickUnlockGet() {
		SendEvent(Consts.EV_UnlockGet);
	}
	#endregion
}
