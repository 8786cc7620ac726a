/// <summary>
/// Holds the game's shared constants: a fixed long timestamp value, two coin award amounts, and a
/// long list of string identifiers grouped by name prefix, each compiled straight into the code
/// that names it. Every string constant here has a distinct value, so no two names can be mistaken
/// for each other wherever the strings are compared. Most values repeat their own constant name
/// exactly. The exceptions are E_SpawnBlock and E_SpawnCoin, whose values differ from their names,
/// and the PAGE_ group, which holds short lowercase words.
/// </summary>
public static class Consts
{

    /// <summary>
    /// Declared long, so arithmetic that mixes it with int operands is carried out in 64 bits
    /// rather than wrapping at the int limit.
    /// </summary>
    public const long initialTime = 1514736000;
    /// <summary>
    /// Both award amounts are 100 but are independent constants, so changing one leaves the other
    /// untouched.
    /// </summary>
    public const int ShareAward = 100;
    public const int CommentAward = 100;

    /// <summary>
    /// Because these are const, every reference is replaced by the literal at compile time, so
    /// changing a value here alters all code that names it after the next build.
    /// </summary>
    public const string S_GameProgress = "S_GameProgress";
    public const string S_HiScore = "S_HiScore";
    public const string S_Coins = "S_Coins";
    public const string S_Role = "S_Role";
    public const string S_OwnAllRoles = "S_OwnAllRoles";
    /// <summary>
    /// The name is spelled as it stands, and its value matches that spelling exactly, so any stored
    /// or compared text must use the same spelling.
    /// </summary>
    public const string FixedUndateTime = "FixedUndateTime";

    /// <summary>
    /// This E_ constant sits apart from the main E_ group further down, but nothing distinguishes
    /// it apart from its position.
    /// </summary>
    public const string E_OnlineGift = "E_OnlineGift";


    /// <summary>
    /// The M_ and V_ values are plain copies of their names, so renaming a constant without also
    /// changing its value keeps the string the same.
    /// </summary>
    public const string M_GameModel = "M_GameModel";
    public const string M_RoundModel = "M_RoundModel";

    public const string V_UIStart = "V_UIStart";
    public const string V_UIEnd = "V_UIEnd";
    public const string V_UIRun = "V_UIRun";
    public const string V_UIPause = "V_UIPause";
    public const string V_UIGift = "V_UIGift";
    public const string V_UIRole = "V_UIRole";
    public const string V_UIUnlock = "V_UIUnlock";
    public const string V_UISign = "V_UISign";
    public const string V_UIRank = "V_UIRank";
    public const string V_UISetting = "V_UISetting";
    public const string V_UILoading = "V_UILoading";

    public const string V_UICanvas = "V_UICanvas";
    public const string V_UIRedeemCode = "V_UIRedeemCode";
    public const string V_UIGoodComment = "V_UIGoodComment";
    public const string V_UIAboutUs = "V_UIAboutUs";
    public const string V_SDKInteractive = "V_SDKInteractive";
    public const string V_Spawner = "V_Spawner";
    public const string V_ItemMrg = "V_ItemMrg";
    public const string V_BG = "V_BG";

    /// <summary>
    /// In this E_ group, E_End and E_GameOver are separate values, so code listening for one does
    /// not react to the other.
    /// </summary>
    public const string E_StartUp = "E_StartUp";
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
    public const string E_Sign = "E_Sign";
    public const string E_Setting = "E_Setting";
    public const string E_RedeemCode = "E_RedeemCode";
    public const string E_AboutUs = "E_AboutUs";
    public const string E_GoodComment = "E_GoodComment";
    public const string E_ShowLost = "E_ShowLost";
    public const string E_Rank = "E_Rank";

    /// <summary>
    /// The EB_ values carry their own prefix, which keeps them distinct from E_ names with similar
    /// endings, such as EB_Rank and E_Rank.
    /// </summary>
    public const string EB_Sound = "EB_Sound";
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
    /// E_UpdateScore and EV_UpdateScore differ only by prefix, as do E_UpdateCoin and
    /// EV_UpdateCoin; using the wrong one yields a different string.
    /// </summary>
    public const string E_UpdateScore = "E_UpdateScore";
    public const string E_UpdateCoin = "E_UpdateCoin";
    public const string E_TipsAnim = "E_TipsAnim";
    public const string E_SignTipsClose = "E_SignTipsClose";

    public const string E_Perfect = "E_Perfect";
    public const string E_ShowTrialBtn = "E_ShowTrialBtn";

    public const string E_ShareAward = "E_ShareAward";
    public const string E_ShareAwardPlane = "E_ShareAwardPlane";
    public const string E_FreeTrial = "E_FreeTrial";
     
    public const string EV_UpdateScore = "EV_UpdateScore";
    public const string EV_UpdateCoin = "EV_UpdateCoin";
    /// <summary>
    /// The value keeps the same spelling as the name, so matching text elsewhere must also be
    /// spelled "Updata".
    /// </summary>
    public const string EV_UpdataRole = "EV_UpdataRole";
    public const string EV_NoMoney = "EV_NoMoney";
    public const string EV_Unlock = "EV_Unlock";
    public const string EV_UnlockGet = "EV_UnlockGet";


    
    public const string E_EnterScene = "E_EnterScene";
    public const string E_ExitScene = "E_ExitScene";


    public const string E_ShowGuide = "E_ShowGuide";
    public const string E_CloseGuide = "E_CloseGuide";

    public const string E_ShowStart = "E_ShowStart";

    /// <summary>
    /// The value reads "E_SpawnAddBlock", not the constant's name, so a text search for the name
    /// will not find places that use the literal.
    /// </summary>
    public const string E_SpawnBlock = "E_SpawnAddBlock";
    /// <summary>
    /// As with E_SpawnBlock, the value adds "Add" and does not match the constant name.
    /// </summary>
    public const string E_SpawnCoin = "E_SpawnAddCoin";


    public const string ES_VersionName = "ES_VersionName";
    public const string ES_ChannelName = "ES_ChannelName";

    public const string ES_PayClose = "ES_PayClose";

    public const string ES_RemoveadAds = "ES_RemoveadAds";
    public const string ES_BuyDiams = "ES_BuyDiams";
    public const string ES_PayError = "ES_PayError";


    public const string ES_RedeemCode = "ES_RedeemCode";
    public const string ES_RedeemCodeErr = "ES_RedeemCodeErr";



    public const string ES_ShowComment = "ES_ShowComment";
    public const string ES_CommentBack = "ES_CommentBack";
    public const string ES_IsComment = "ES_IsComment";

    public const string ES_HasVideo = "ES_HasVideo";
    public const string ES_NoAwardAds = "ES_NoAwardAds";
    public const string ES_VideoBack = "ES_VideoBack";

    public const string ES_OpenAboutUs = "ES_OpenAboutUs";
    public const string ES_OpenShare = "ES_OpenShare";
    public const string ES_TimeBack = "ES_TimeBack";


    /// <summary>
    /// The PAGE_ values are bare lowercase words with no prefix, unlike every other string group
    /// here.
    /// </summary>
    public const string PAGE_HOME = "home";
    public const string PAGE_MAIN = "main";
    public const string PAGE_PAUSE = "pause";
    public const string PAGE_EXIT = "exit";
    /// <summary>
    /// PAGE_FAIL maps to "failed", not "fail", while PAGE_SUCCESS keeps its word unchanged.
    /// </summary>
    public const string PAGE_SUCCESS = "success";
    public const string PAGE_FAIL = "failed";
    public const string PAGE_GIFT = "gift";
    public const string PAGE_SIGNIN = "signin";
    /// <summary>
    /// The constant name is written in lowercase, but its value is simply "restart".
    /// </summary>
    public const string PAGE_restart = "restart";
    public const string PAGE_FREE = "free";
    public const string PAGE_NOACTION = "noaction";
    public const string PAGE_END = "end";

}
