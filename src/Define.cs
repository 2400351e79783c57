/*
 * Gathers the game's shared numbers and text in one static class, then declares a long run of
 * top-level enums grouped by region. The class holds only const fields, so each use is folded into
 * the calling code at compile time and nothing here runs or keeps state. Most groups are integer
 * codes that callers compare against each other, such as scenes, rooms, items and config keys, and
 * several have ranges or orderings worth keeping. Many of the enums after the class give explicit
 * values, so reordering their members leaves the integers unchanged; those without explicit values
 * number from 0 in declaration order.
 */
using UnityEngine;

/// <summary>
/// 宣言していく
/// ゲーム用のenumもここでする
/// </summary>
internal static class Define {


	#region URL
	/// <summary>
	/// The base address ends in a slash, so a relative path appended to it needs no leading
	/// separator.
	/// </summary>
	public const string BASE_URL = "https://studio.example/panic/public/";

	public const string STORE_REDIRECT_URL = "https://studio.example/panic/hp/store.php";
	public const string PROMO_URL = "https://studio.example/portal/public/index/?from=panic";

	/// <summary>
	/// Both review links use store-app schemes rather than http, so each one only opens on its own
	/// platform.
	/// </summary>
	public const string REVIEW_URL_IOS = "itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id=YOUR_APP_ID&onlyLatestVersion=true&pageNumber=0&sortOrdering=1&type=Purple+Software";
	public const string REVIEW_URL_ANDROID = "market://details?id=example.app.panicship";
	#endregion

	#region 定数定義
	/// <summary>
	/// 動画視聴での回復秒数
	/// </summary>
	public const float MOVIE_RECOVERY_SEC = 600f;

	/// <summary>
	/// 最大バッテリー容量
	/// </summary>
	public const float BATTERY_MAX = 200f;

	/// <summary>
	/// セーブ回数
	/// </summary>
	public const int SAVE_COUNT = 3;
	/// <summary>
	/// コンティニュー回数
	/// </summary>
	public const int CONTINUE_MAG_COUNT = 5;

	/// <summary>
	/// 課金アイテム
	/// </summary>
	public const int PURCHASE_MAG_BATTERY = 1;
	/// <summary>
	/// Purchase ids start at 1, so a zero value matches neither kind.
	/// </summary>
	public const int PURCHASE_MAG_SAVE = 2;

	/// <summary>
	/// Both caps are 99, well above the starting SAVE_COUNT of 3 and CONTINUE_MAG_COUNT of 5.
	/// </summary>
	public const int MAX_MAG_COUNT = 99;
	public const int MAX_SAVE_COUNT = 99;

	/// <summary>
	/// BOTH is 0 and the two single kinds are 1 and 2; these are not bit flags, since 1 | 2 gives
	/// 3, not BOTH.
	/// </summary>
	public const int MAG_TYPE_BOTH = 0;
	public const int MAG_TYPE_FREE = 1;
	public const int MAG_TYPE_PAY = 2;

	/// <summary>
	/// 敵が一定距離近づいてから出現するまでの待ち時間
	/// </summary>
	public const int APPEAR_INTERVAL_TIME = 50;

	/// <summary>
	/// 敵の近接距離
	/// </summary>
	public const float ENEMY_DISTANCE_SHORT = 4;
	/// <summary>
	/// Thresholds rise from DEATH 1.5 through SHORT 4 and MIDDLE 6 to LONG 8; a distance of 5, for
	/// example, is beyond SHORT but within MIDDLE, and only values under 1.5 fall inside DEATH.
	/// </summary>
	public const float ENEMY_DISTANCE_MIDDLE = 6;
	public const float ENEMY_DISTANCE_LONG = 8;
	public const float ENEMY_DISTANCE_DEATH = 1.5f;

	/// <summary>
	/// 敵のアニメーション名
	/// </summary>
	public const string ANIM_ENEMY_ATTACK = "Attack";
	/// <summary>
	/// These names are plain strings, so the compiler does not check them; a renamed animation
	/// needs its text changed here.
	/// </summary>
	public const string ANIM_ENEMY_WALK = "Walk";

	/// <summary>
	/// シーン
	/// </summary>
	public const int SCENE_TITLE = 1;
	/// <summary>
	/// Scene ids run from 1 to 5 and none is 0.
	/// </summary>
	public const int SCENE_OP = 2;
	public const int SCENE_MAIN = 3;
	public const int SCENE_ED = 4;
	public const int SCENE_GAMEOVER = 5;
	#endregion

	#region enum
	/// <summary>
	/// 謎解き開放からのベント分岐
	/// </summary>
	public const string EVENT_TYPE_UNLOCK = "unlock";
	/// <summary>
	/// The value of EVENT_TYPE_DEATH_ROOM is "death", not the identifier's wording, so a search on
	/// the text must use the shorter form.
	/// </summary>
	public const string EVENT_TYPE_ITEM = "item";
	public const string EVENT_TYPE_LIGHT = "light";
	public const string EVENT_TYPE_ENEMY = "enemy";
	public const string EVENT_TYPE_DEATH_ROOM = "death";
	public const string EVENT_TYPE_SHUTTER = "shutter";

	/// <summary>
	/// 各チュートリアルのメッセージ
	/// </summary>
	public const string MESSAGE_MINI_TUTORIAL = "まずは移動とカメラ操作に慣れましょう\n遠くにある赤い本に近づいてタップで調べましょう";
	/// <summary>
	/// Messages containing \n display as two lines; MESSAGE_FAIL_ITEM instead separates its two
	/// phrases with a full-width space.
	/// </summary>
	public const string MESSAGE_NOT_CLEAR = "夜の海に戻るのは危険だ・・・";

	public const string MESSAGE_DOOR_LOCK = "鍵がかかっている";
	public const string MESSAGE_OPEN_WAREHOUSE_DOOR = "この先は嫌な予感がする・・";
	public const string MESSAGE_FAIL_WAREHOUSE_DOOR = "何か取り忘れがあるみたいだ";

	public const string MESSAGE_SHUTTER_LOCK = "鍵はかかっていないようだが開きそうにない・・";

	public const string MESSAGE_FAIL_ITEM = "今はそれどころではない　逃げなければ";

	public const string MESSAGE_TURNON_LIGHT = "部屋が暗いな・・懐中電灯をつけよう";

	public const string MESSAGE_FAIL_DINNER_DOOR = "この先は暗くて危険だ\n何か明かりになるものはないだろうか";
	#endregion
	#region ゲーム用定数定義

	/// <summary>
	/// 取得したアイテムであるか見分けるenum
	/// </summary>
	public const int ITEM_SPOTLIGHT = 1;
	/// <summary>
	/// Ordinary items take ids 1 to 3 and the ending items continue the same run from 4 to 9, so no
	/// two item ids clash.
	/// </summary>
	public const int ITEM_TRANSCEIVER = 2;
	public const int ITEM_STAFFROOM_KEY = 3;

	public const int ITEM_ED1_CHIEF = 4;
	public const int ITEM_ED2_BOAT = 5;
	public const int ITEM_ED3_PICTURE = 6;
	public const int ITEM_ED4_NECKLACE = 7;
	public const int ITEM_ED5_CAP = 8;
	/// <summary>
	/// Six ending items, one per ITEM_ED constant, fill ids 4 through 9.
	/// </summary>
	public const int ITEM_ED6_DOLL = 9;

	/// <summary>
	/// The battery id sits at 99, apart from the 1 to 9 run, leaving room to add items below it.
	/// </summary>
	public const int ITEM_BATTERY = 99;

	/// <summary>
	/// This total of 24 equals ED_MEMORY_COUNT_3, so the highest ending threshold requires every
	/// memory item.
	/// </summary>
	public const int MEMORY_ITEM_ALL_COUNT = 24;

	/// <summary>
	/// ガレージの部屋の位置をInt型でisRoomFoundに見立てて利用
	/// </summary>
	public const int ROOM_EXIT = 1;
	/// <summary>
	/// Room ids run from 1 to 16 with no gaps, which makes them usable as indexes or counts of 16
	/// rooms.
	/// </summary>
	public const int ROOM_ENTRANCE = 2;
	public const int ROOM_DINING = 3;
	public const int ROOM_STAFF = 4;
	public const int ROOM_KITCHEN = 5;
	public const int ROOM_GALLERY = 6;
	public const int ROOM_WAREHOUSE = 7;
	public const int ROOM_EXHIBITION = 8;
	public const int ROOM_LOCKER = 9;
	public const int ROOM_TOILET = 10;
	public const int ROOM_WAITING = 11;
	public const int ROOM_KIDS = 12;
	public const int ROOM_REFLESH = 13;
	public const int ROOM_GALLERY_2 = 14;
	public const int ROOM_TERRACE = 15;
	public const int ROOM_CENTRAL = 16;

	/// <summary>
	/// チャプター区分で時間を通知する秒数
	/// </summary>
	public const int CHAPTER_1_START_SEC = 600;
	/// <summary>
	/// Chapter marks are 600 seconds apart, so chapter n starts at n × 600: chapter 3 at 1800 and
	/// chapter 6 at 3600, one hour in.
	/// </summary>
	public const int CHAPTER_2_START_SEC = 1200;
	public const int CHAPTER_3_START_SEC = 1800;
	public const int CHAPTER_4_START_SEC = 2400;
	public const int CHAPTER_5_START_SEC = 3000;
	public const int CHAPTER_6_START_SEC = 3600;

	/// <summary>
	/// The thresholds ascend 11, 21, 24; a count of 15 reaches only the first, and 24 reaches all
	/// three.
	/// </summary>
	public const int ED_MEMORY_COUNT_1 = 11;
	public const int ED_MEMORY_COUNT_2 = 21;
	public const int ED_MEMORY_COUNT_3 = 24;

	#region 敵タイプ
	/// <summary>
	/// 出現する敵のタイプ
	/// </summary>
	public const int ENEMY_1_NORMAL = 1;
	/// <summary>
	/// Enemy types run from 1 to 4 with no 0.
	/// </summary>
	public const int ENEMY_2_LIGHT_LOVE = 2;
	public const int ENEMY_3_STEALTH = 3;
	public const int ENEMY_4_DEATH = 4;
	#endregion
	#region コンフィグの種類と設定データ
	/// <summary>
	/// コンフィグの区分
	/// </summary>
	public const int CONFIG_KEY_BGM = 1;
	/// <summary>
	/// Config keys 1 to 7 share integers with other groups, such as the tutorial kinds below, so a
	/// raw 1 means BGM here but the enemy tutorial there.
	/// </summary>
	public const int CONFIG_KEY_SE = 2;
	public const int CONFIG_KEY_VIB = 3;
	public const int CONFIG_KEY_INVERT = 4;
	public const int CONFIG_KEY_CAMERA = 5;
	public const int CONFIG_KEY_RETICLE = 6;
	public const int CONFIG_KEY_BATTERY = 7;



	/// <summary>
	/// チュートリアルの種類
	/// </summary>
	public const int TUTORIAL_ENEMY = 1;
	public const int TUTORIAL_ITEM = 2;
	public const int TUTORIAL_SAVE = 3;
	public const int TUTORIAL_PROHIBITION = 4;
	public const int TUTORIAL_STEALTH = 5;

	/// <summary>
	/// カメラ感度の設定値
	/// </summary>
	public const float CONFIG_CAMERA_SENSE_DOUBLE_X = 5f;
	/// <summary>
	/// The horizontal value of 5 is more than three times the vertical 1.5.
	/// </summary>
	public const float CONFIG_CAMERA_SENSE_DOUBLE_Y = 1.5f;
	#endregion

	#region エンディングの種類
	/// <summary>
	/// エンディングの種別
	/// </summary>
	public const int FULLSCREEN_EVENT_OP = 0;
	/// <summary>
	/// OP is 0 and the three endings take 1 to 3, so although the summary speaks of ending kinds,
	/// value 0 is the opening.
	/// </summary>
	public const int FULLSCREEN_EVENT_ED_BEST = 1;
	public const int FULLSCREEN_EVENT_ED_NORMAL = 2;
	public const int FULLSCREEN_EVENT_ED_BAD = 3;
	#endregion

	#region サウンドキュー
	/// <summary>
	/// BGM
	/// </summary>
	public const string BGM_ENEMY = "01_07";
	/// <summary>
	/// Cue keys compare as text, so "02" and "2" would name different cues, and a key with a suffix
	/// such as "01_07" is not a plain number.
	/// </summary>
	public const string BGM_NORMAL = "02";
	public const string BGM_NORMAL_2 = "03";
	public const string BGM_NORMAL_3 = "04";
	public const string BGM_WAVE = "05";

	/// <summary>
	/// SE
	/// </summary>
	public const string SE_APPEAR_ENEMY = "11";
	public const string SE_GET_ITEM_NORMAL = "12";
	public const string SE_GET_ITEM_MEMORY = "13";
	public const string SE_UI_OPEN = "14";
	public const string SE_UI_CLOSE = "15";
	public const string SE_UI_FILE = "16";
	public const string SE_TOGGLE = "17";
	public const string SE_TIME_ALERM = "20";
	public const string SE_GET_MAG = "22";
	public const string SE_DOOR = "23";
	public const string SE_SHUTTER = "24";
	public const string SE_ENEMY_ATTACK_1 = "25";
	public const string SE_ENEMY_ATTACK_2 = "26";
	public const string SE_ENEMY_ATTACK_3 = "27_01";
	public const string SE_ENEMY_ATTACK_4 = "28_01";
	public const string SE_DOOR_CLOSE = "29";
	public const string SE_ENEMY_FOOT = "30_01";

	#endregion

	#endregion
}

#region OnePiece余剰宣言

#region FacebookSDK
	/// <summary>
	/// FB_Gender starts at 1, so default(FB_Gender) is 0 and matches no named member.
	/// </summary>
	public enum FB_Gender {
	Male = 1,
	Female = 2
	};
	public enum FB_HttpMethod {
		GET  = 0,
		POST = 1,
		DELETE = 2
	};
	/// <summary>
	/// Granted is 0, so an unset field of this type reads as Granted.
	/// </summary>
	public enum FB_PermissionStatus {
		Granted = 0,
		Declined= 1
	};
	public enum FB_AppRequestState {
		Pending = 0,
		Deleted	= 1,
	}
	public enum FB_ProfileImageSize {
		large   = 0,
		normal  = 1,
		small   = 2,
		square  = 3,
	}
	
	//Internal use only
	public enum FB_RequestActionType {
		Send 	= 0,
		AskFor  = 1,
		Turn 	= 2,			
		Undefined = 3
	}		
#endregion	

#region SOOMLA A&P
/// <summary>
/// As with FB_Gender, numbering starts at 1, so 0 is left unnamed.
/// </summary>
public enum AN_SoomlaSocialProvider
{
    FACEBOOK	=1, 
	TWITTER 	=2,
	GOOGLE 		=3,
	INSTAGRAM 	=4
}

public enum AN_SoomlaEventType
{
	SOOMLA_EVENT_STARTED = 1,
	SOOMLA_EVENT_FINISHED = 2,
	SOOMLA_EVENT_CNACELED = 3,
	SOOMLA_EVENT_FAILED = 4
}
#endregion

#region Google IAB

/// <summary>
/// No explicit values: Consumable 0, NonConsumable 1, Subscription 2.
/// </summary>
public enum AN_InAppType
{
	Consumable,
	NonConsumable,
	Subscription
}

public enum AN_LicenseErrorCode
{
	ERROR_NONE					= 0,
	ERROR_RETRY					= 1,
	ERROR_CHECK_IN_PROGRESS		= 2,

	ERROR_INVALID_PACKAGE_NAME	= 3,
	ERROR_INVALID_PUBLIC_KEY	= 4,
	ERROR_MISSING_PERMISSION	= 5,
	ERROR_NON_MATCHING_UID		= 6,
	ERROR_NOT_MARKET_MANAGED	= 7,
	ERROR_UNKNOWN				= 8
}


public enum AN_LicenseStatusCode
{
	RESULT_ALLOW		= 0,
	RESULT_DONTALLOW	= 1,
	RESULT_ERROR		= 2
}
#endregion

#region Game Private Section
public enum GPConnectionState {
	STATE_UNCONFIGURED       = 0,
	STATE_DISCONNECTED    = 1,
	STATE_CONNECTING      = 2,
	STATE_CONNECTED       = 3
};

public enum GPAchievementState {
	STATE_UNLOCKED = 0,	
	STATE_REVEALED = 1,
	STATE_HIDDEN = 2
};

public enum GPLogLevel {
	VERBOSE = 0,
	INFO = 1,
	WARNING = 2,
	ERROR = 3
};

/// <summary>
/// Members are listed in descending order but TODAY is 0, so default(GPBoardTimeSpan) is TODAY.
/// </summary>
public enum GPBoardTimeSpan {
	ALL_TIME = 2,
	WEEK = 1,
	TODAY = 0
};

public enum GPAchievementType {
	TYPE_STANDARD = 0,
	TYPE_INCREMENTAL = 1
};

/// <summary>
/// GLOBAL is 0 here but 1 in GK_CollectionType, so converting between the two through an int swaps
/// GLOBAL and FRIENDS.
/// </summary>
public enum GPCollectionType {
	GLOBAL = 0,
	FRIENDS = 1
};	
#endregion

#region Google Play Game Native Implementation 
public enum GP_PlayServicesStatus
{
	SUCCESS = 0,
	SERVICE_MISSING = 1,
	/// <summary>
	/// SERVICE_UPDATING is 18 and SERVICE_INVALID 9, so the values have gaps and cannot index an
	/// array.
	/// </summary>
	SERVICE_UPDATING = 18,
	SERVICE_VERSION_UPDATE_REQUIRED = 2,
	SERVICE_DISABLED = 3,
	SERVICE_INVALID = 9
}

public enum GP_GamesActivityResultCodes
{
	/// <summary>
	/// RESULT_OK is -1 and RESULT_CANCELED 0, so a zero result means cancelled, not success.
	/// </summary>
	RESULT_OK = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER = 1,
	RESULT_RECONNECT_REQUIRED = 10001,
	RESULT_SIGN_IN_FAILED = 10002,
	RESULT_LICENSE_FAILED = 10003,
	RESULT_APP_MISCONFIGURED = 10004,
	RESULT_LEFT_ROOM = 10005,
	RESULT_NETWORK_FAILURE = 10006,
	RESULT_SEND_REQUEST_FAILED = 10007,
	RESULT_INVALID_ROOM = 10008
}

public enum GP_InvitationType
{
	INVITATION_TYPE_REAL_TIME = 0,
	INVITATION_TYPE_TURN_BASED = 1
}



public enum GP_TBM_MatchStatus
{
	MATCH_STATUS_AUTO_MATCHING = 0,
	MATCH_STATUS_ACTIVE = 1, 
	MATCH_STATUS_COMPLETE = 2,
	MATCH_STATUS_EXPIRED = 3,
	MATCH_STATUS_CANCELED = 4
}

public enum GP_TBM_MatchesSortOrder
{
	SORT_ORDER_MOST_RECENT_FIRST = 0,
	SORT_ORDER_SOCIAL_AGGREGATION = 1
}

public enum GP_TBM_MatchTurnStatus
{
	MATCH_TURN_STATUS_INVITED = 0,
	MATCH_TURN_STATUS_MY_TURN= 1,
	MATCH_TURN_STATUS_THEIR_TURN = 2,
	MATCH_TURN_STATUS_COMPLETE = 3
}

public enum GP_TBM_ParticipantResult
{
	/// <summary>
	/// UNINITIALIZED is -1, so default(GP_TBM_ParticipantResult) is 0, which is MATCH_RESULT_WIN.
	/// </summary>
	MATCH_RESULT_UNINITIALIZED = -1,
	MATCH_RESULT_WIN = 0,
	MATCH_RESULT_LOSS = 1,
	MATCH_RESULT_TIE = 2,
	MATCH_RESULT_NONE = 3,
	MATCH_RESULT_DISCONNECT = 4,	
	MATCH_RESULT_DISAGREED = 5
}


public enum GP_RTM_ParticipantStatus
{
	STATUS_NOT_INVITED_YET = 0,
	STATUS_INVITED = 1,
	STATUS_JOINED = 2,
	STATUS_DECLINED = 3,
	STATUS_LEFT = 4,
	STATUS_FINISHED = 5,
	STATUS_UNRESPONSIVE = 6
}

public enum GP_RTM_RoomStatus
{
	/// <summary>
	/// ROOM_VARIANT_DEFAULT is -1, so the zero default is ROOM_STATUS_INVITING.
	/// </summary>
	ROOM_VARIANT_DEFAULT = -1,

	ROOM_STATUS_INVITING = 0,
	ROOM_STATUS_AUTO_MATCHING = 1,
	ROOM_STATUS_CONNECTING = 2,
	ROOM_STATUS_ACTIVE = 3
}

public enum GP_RTM_PackageType
{
	RELIABLE = 0,
	UNRELIABLE = 1
}	

/// <summary>
/// Same values as GP_RTM_PackageType, but a separate type, so passing one where the other is
/// expected needs a cast.
/// </summary>
public enum GP_RTM_MessageType
{
	Reliable = 0,
	Unreliable = 1
}

public enum GP_AppStateStatusCodes
{
	STATUS_OK = 0, 
	STATUS_INTERNAL_ERROR = 1,
	STATUS_CLIENT_RECONNECT_REQUIRED = 2,
	STATUS_NETWORK_ERROR_STALE_DATA = 3,
	STATUS_NETWORK_ERROR_NO_DATA = 4,
	STATUS_NETWORK_ERROR_OPERATION_DEFERRED = 5,
	STATUS_NETWORK_ERROR_OPERATION_FAILED = 6,
	STATUS_DEVELOPER_ERROR = 7,
	STATUS_INTERRUPTED = 14,
	STATUS_TIMEOUT = 15,
	/// <summary>
	/// Write-related codes jump to the 2000 range, so the values have large gaps.
	/// </summary>
	STATUS_WRITE_OUT_OF_DATE_VERSION = 2000,
	STATUS_WRITE_SIZE_EXCEEDED = 2001,
	STATUS_STATE_KEY_NOT_FOUND = 2002,
	STATUS_STATE_KEY_LIMIT_EXCEEDED = 2003
}

public enum GP_QuestState
{
	/// <summary>
	/// Quest states start at 1; a zero value is not a named state.
	/// </summary>
	STATE_UPCOMING = 1,
	STATE_OPEN = 2,
	STATE_ACCEPTED = 3,
	STATE_COMPLETED = 4,
	STATE_EXPIRED = 5,
	STATE_FAILED = 6
}

public enum GP_QuestSortOrder
{
	SORT_ORDER_RECENTLY_UPDATED_FIRST = 0,
	SORT_ORDER_ENDING_SOON_FIRST = 1
}
#endregion

#region Google Play Native
public enum GooglePurchaseState
{
    PURCHASED 		= 0,
    CANCELED 		= 1,
    REFUNDED		= 2
}


public enum GPGameRequestType
{
    TYPE_GIFT = 1,
    TYPE_WISH = 2
}

public enum GoogleGender
{
	Unknown = 0,
	Male 	= 1,
	Female 	= 2
}
#endregion	

#region Google Cloud 

public enum GP_StateConflictFlags
{
	STATE_CONFLICT_RESOLVE_LOCAL = 0,
	STATE_CONFLICT_RESOLVE_SERVER = 1,
	STATE_CONFLICT_RESOLVE_VERSION_DATA = 2,
	STATE_CONFLICT_RESOLVE_LONGEST_STRING = 3,
	STATE_CONFLICT_RESOLVE_SHORTEST_STRING = 4
}

#endregion


#region Google GoogleMobileAds
/// <summary>
/// Implicit numbering: SUCCESS 0 through CANCELLED 3.
/// </summary>
public enum GADInAppResolution {
	RESOLUTION_SUCCESS,
	RESOLUTION_FAILURE,
	RESOLUTION_INVALID_PRODUCT,
	RESOLUTION_CANCELLED
};

public enum GADBannerSize {
    BANNER = 1,
    SMART_BANNER = 2,
    FULL_BANNER = 3,
    LEADERBOARD = 4,
    MEDIUM_RECTANGLE = 5
};
#endregion

#region Game Center
/// <summary>
/// GLOBAL is 1 and FRIENDS 0, the reverse of GPCollectionType.
/// </summary>
public enum GK_CollectionType
{
	GLOBAL = 1,
	FRIENDS = 0
}

public enum GK_InviteRecipientResponse
{
	Accepted = 0,
	Declined = 1,
	Failed = 2,
	Incompatible = 3,
	UnableToConnect = 4,
	NoAnswer = 5
}

public enum GK_MatchSendDataMode
{
	RELIABLE = 0,
	UNRELIABLE = 1
}

public enum GK_MatchType
{
	TurnBased = 0,
	RealTime = 1
}

public enum GK_PhotoSize
{
	GKPhotoSizeSmall = 0,
	GKPhotoSizeNormal = 1
}

public enum GK_PlayerConnectionState
{
	Unknown = 0,
	Connected = 1,
	Disconnected = 2
}

public enum GK_TimeSpan
{
	/// <summary>
	/// Same values as GPBoardTimeSpan, with TODAY as the zero default.
	/// </summary>
	ALL_TIME = 2,
	WEEK = 1,
	TODAY = 0
}

public enum GK_TurnBasedMatchStatus
{
	Unknown = 0,
	Open = 1,
	Ended = 2,
	Matching = 3
}

public enum GK_TurnBasedParticipantStatus
{
	Unknown = 0,
	Invited = 1,
	Declined = 2,
	Matching = 3,
	Active = 4,
	Done = 5
}
#endregion

#region IOS Native UI

public enum IOSDialogResult
{
    YES 		= 0,
    NO 			= 1,
    RATED 		= 2,
    REMIND 		= 3,
    DECLINED 	= 4
}
#endregion	

#region IOS Gallery
public enum IOSGalleryLoadImageFormat{
    PNG  = 0,
    JPEG = 1
};
#endregion

#region IOS Date time picker

public enum IOSDateTimePickerMode
{
    Time 			= 1,
    Date 			= 2,
    DateAndTime 	= 3,
    CountdownTimer	= 4
}
#endregion


#region GclodApp Divece Services


public enum AN_CameraCaptureType {
    Thumbnail 	    = 0,
    FullSizePhoto 	= 1
}

public enum ISN_ImageSource {
        Library = 0,
        Album   = 1,
        Camera  = 2
}

public enum ISD_PlistValueTypes{
    String      = 0,
	Integer     = 1,
	Float       = 2,
	Boolean     = 3,
	Array       = 4,
	Dictionary  = 5
} 

#endregion

#region GclodApp UI Kit
public enum AndroidDialogTheme
{
	ThemeDeviceDefaultDark, 
    ThemeDeviceDefaultLight,
    ThemeHoloDark,
    ThemeHoloLight,
  	ThemeTraditional
}

/// <summary>
/// Implicit numbering gives YES 0 through DECLINED 4, matching IOSDialogResult, plus CLOSED as 5.
/// </summary>
public enum AndroidDialogResult
{
	YES, 
    NO, 
    RATED, 
    REMIND,
    DECLINED,
    CLOSED
}

public enum AndroidCameraImageFormat {
    JPG,
	PNG
}


#endregion

#region Application

/// <summary>
/// Implicit numbering runs from Music 0 to Documents 9.
/// </summary>
public enum AN_ExternalStorageType {
    Music,
    Podcasts,
    Ringtones,
    Alarms,
    Notifications,
    Pictures,
    Movies,
    Download,
    DCIM,
    Documents
}



#endregion

#region GCloud Notifications

public enum AN_PushNotificationService {
    Google,
	OneSignal,
	Parse
}


/// <summary>
/// Same three values as the first three of GP_GamesActivityResultCodes, with RESULT_OK at -1.
/// </summary>
public enum AdroidActivityResultCodes
{
	RESULT_OK = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER = 1
}
#endregion

#region Gcloud Java Script
/// <summary>
/// Yes is 0 and No is 1, the reverse of the usual 1 for true, so converting a bool to an int does
/// not give this enum.
/// </summary>
public enum AN_Bool {
	Yes,
	No
}
#endregion

#region Gcloud Permissions
/// <summary>
/// DENIED is -1 and GRANTED is 0, so a zero default reads as granted.
/// </summary>
public enum AN_PermissionState {
	PERMISSION_GRANTED= 0,
	PERMISSION_DENIED = -1
}
#endregion

#region Google Plus
public enum AN_PlusBtnSize
{
	 SIZE_SMALL = 0,
     SIZE_MEDIUM = 1,
     SIZE_TALL = 2,
     SIZE_STANDARD = 3
}

public enum AN_PlusBtnAnnotation
{
	 ANNOTATION_NONE = 0,
     ANNOTATION_BUBBLE = 1,
     ANNOTATION_INLINE = 2
}
#endregion
#region Google Game Services
/// <summary>
/// Explicitly matches AN_Bool, Yes 0 and No 1, but is a separate type.
/// </summary>
public enum ISN_Bool {
	Yes = 0,
	No  = 1
}

#endregion

#endregion
