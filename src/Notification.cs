using UnityEngine;

/// <summary>
/// Button handlers for the UI. Most play the button sound and then broadcast an event through MVC,
/// so controllers and views react in the same call.
/// </summary>
public class Notification : View {
	public override string Name {
		get { return string.Empty; }
	}

	public override void HandleEvent (string eventName, object data) {
	}

	#region GUI

	public void OnClickStart() {
		Singleton<Sound>.Instance.PlayEffect("Button");
		// The engine sound starts here, next to the start event.
		Singleton<Sound>.Instance.PlayEffectAlways("CarEngine");
		SendEvent("E_GameStart");
	}

	public void OnClickResume() {
		Singleton<Sound>.Instance.PlayEffect("Button");
		// The state is set to Run before E_Resume goes out, so handlers already see the running
		// state, because MVC dispatch is synchronous.
		Singleton<Game>.Instance.ChangeState(GameState.Run);
		Singleton<AdManager>.Instance.hideNative();
		SendEvent("E_Resume");
	}

	public void OnClickEnd() {
		Singleton<Sound>.Instance.PlayEffect("Button");
		SendEvent("E_GameOver");
	}

	public void OnClickPause() {
		Singleton<Sound>.Instance.PlayEffect("Button");
		// The state is set to Wait before E_Pause goes out, for the same reason.
		Singleton<Game>.Instance.ChangeState(GameState.Wait);
		SendEvent("E_Pause");
	}

	public void OnClickAddScore() {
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
		Singleton<Utilities>.Instance.AddGameObject("E_SpawnAddBlock", data);
	}

	public void OnClickRestart() {
		Singleton<Sound>.Instance.PlayEffect("Button");
		Singleton<AdManager>.Instance.hideIcon();
		SendEvent("E_Restart");
	}

	public void OnClickShare() {
		Singleton<Sound>.Instance.PlayEffect("Button");
		SendEvent("EB_Share");
	}

	public void OnClickRank() {
		Singleton<Sound>.Instance.PlayEffect("Button");
		SendEvent("EB_Rank");
	}

	public void OnClickRate() {
		Singleton<Sound>.Instance.PlayEffect("Button");
		SendEvent("EB_Rate");
	}

	public void OnClickRole() {
		Singleton<Sound>.Instance.PlayEffect("Button");
		SendEvent("E_Role");
	}

	public void OnClickNoAd() {
		Singleton<Sound>.Instance.PlayEffect("Button");
		SendEvent("EB_NoAd");
	}

	public void OnClickShop() {
		Singleton<Sound>.Instance.PlayEffect("Button");
		SendEvent("E_Shop");
	}

	public void OnClickVideo() {
		Singleton<Sound>.Instance.PlayEffect("Button");
		Singleton<AdManager>.Instance.showVideo();
		SendEvent("EB_Video");
	}

	public void OnClickGift() {
		Singleton<Sound>.Instance.PlayEffect("Button");
		SendEvent("EB_Gift");
	}

	public void OnClickShopBack() {
		Singleton<Sound>.Instance.PlayEffect("Button");
		SendEvent("EB_ShopClose");
	}

	public void OnClickRestore() {
		Singleton<Sound>.Instance.PlayEffect("Button");
		SendEvent("EB_Restore");
	}

	public void OnClickRoleBack() {
		Singleton<Sound>.Instance.PlayEffect("Button");
		SendEvent("EB_RoleClose");
	}

	public void OnClickUnlock() {	
		// Needs an object tagged "UI" with a child "Role" that carries UIRole. If any of these is
		// missing, this throws.
		int id = GameObject.FindGameObjectWithTag("UI").transform.FindChild("Role")
			.GetComponent<UIRole>().CurRoleIndex;
		bool isRandom = GameObject.FindGameObjectWithTag("UI").transform.FindChild("Role")
			.GetComponent<UIRole>().IsRandom;
		UnlockArgs args = new UnlockArgs{
			id = id, isRandom = isRandom
		};
		SendEvent("E_Unlock", args);
	}

	public void OnClickUnlockGet() {
		SendEvent("EV_UnlockGet");
	}
	#endregion
}
