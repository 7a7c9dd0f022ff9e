/// <summary>
/// Holds string constants that other code can use in place of literal names. The header comments
/// group them into storage keys, views, events, button events, data-change events, UI events, scene
/// events and spawn events. Every value is spelled exactly like its constant except the four spawn
/// constants, whose values insert Add after Spawn.
/// </summary>
public static class Consts
{
    /// <summary>
    /// 数据储存
    /// </summary>
    public const string S_GameProgress = "S_GameProgress";
    /// <summary>
    /// Comparisons with these strings use the literal, so editing a value changes the key, while
    /// renaming a constant leaves it intact.
    /// </summary>
    public const string S_HiScore = "S_HiScore";
    public const string S_Coins = "S_Coins";
    public const string S_Role = "S_Role";
    public const string S_OwnAllRoles = "S_OwnAllRoles";
    public const string M_GameModel = "M_GameModel";
    public const string M_RoundModel = "M_RoundModel";
    /// <summary>
    /// 界面列表
    /// </summary>
    public const string V_UIStart = "V_UIStart";
    public const string V_UIEnd = "V_UIEnd";
    public const string V_UIRun = "V_UIRun";
    public const string V_UIPause = "V_UIPause";
    public const string V_UIGift = "V_UIGift";
    public const string V_UIRole = "V_UIRole";
    public const string V_UIUnlock = "V_UIUnlock";
    /// <summary>
    /// V_Spawner and V_WorldGenerator share the V_ prefix with the UI names, and the next two E_
    /// constants also sit in this group.
    /// </summary>
    public const string V_Spawner = "V_Spawner";
    public const string V_WorldGenerator = "V_WorldGenerator";
    public const string E_StartUp = "E_StartUp";
    public const string E_Bonus = "E_Bonus";
    /// <summary>
    /// 事件列表
    /// </summary>
    public const string E_GameStart = "E_GameStart";
    public const string E_GameOver = "E_GameOver";
    public const string E_End = "E_End";
    public const string E_Restart = "E_Restart";
    public const string E_Pause = "E_Pause";
    public const string E_Resume = "E_Resume";
    public const string E_Role = "E_Role";
    public const string E_Shop = "E_Shop";
    public const string E_GetRole = "E_GetRole";
    public const string E_Unlock = "E_Unlock";
    /// <summary>
    /// 按钮事件列表
    /// </summary>
    public const string EB_Share = "EB_Share";
    public const string EB_Rank = "EB_Rank";
    public const string EB_NoAd = "EB_NoAd";
    public const string EB_Rate = "EB_Rate";
    public const string EB_Gift = "EB_Gift";
    public const string EB_Video = "EB_Video";
    public const string EB_Restore = "EB_Restore";
    public const string EB_RoleClose = "EB_RoleClose";
    public const string EB_ShopClose = "EB_ShopClose";
    /// <summary>
    /// 数据修改事件
    /// </summary>
    public const string E_UpdateScore = "E_UpdateScore";
    /// <summary>
    /// E_UpdateCoin and EV_UpdateCoin below are different strings, so a check for one never matches
    /// the other.
    /// </summary>
    public const string E_UpdateCoin = "E_UpdateCoin";
    /// <summary>
    /// UI
    /// </summary>
    public const string EV_UpdateScore = "EV_UpdateScore";
    public const string EV_UpdateCoin = "EV_UpdateCoin";
    /// <summary>
    /// The letters Updata are part of the value, so the string EV_UpdateRole does not equal this
    /// constant.
    /// </summary>
    public const string EV_UpdataRole = "EV_UpdataRole";
    public const string EV_NoMoney = "EV_NoMoney";
    public const string EV_Unlock = "EV_Unlock";
    public const string EV_UnlockGet = "EV_UnlockGet";
    /// <summary>
    /// 场景事件
    /// </summary>
    public const string E_EnterScene = "E_EnterScene";
    public const string E_ExitScene = "E_ExitScene";
    /// <summary>
    /// 生成内容事件
    /// </summary>
    public const string E_SpawnBlock = "E_SpawnAddBlock";
    public const string E_SpawnCoin = "E_SpawnAddCoin";
    public const string E_SpawnRoad = "E_SpawnAddRoad";
    public const string E_SpawnBuilding = "E_SpawnAddBuilding";
}
