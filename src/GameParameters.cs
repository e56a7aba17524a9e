/*
 * Declares the shared enums for character sides and roles, animation clips, shop tabs, currencies,
 * damage text colours and game states, plus the result, status and option codes used with Android,
 * Google Play services, mobile ads and Facebook. None has behaviour. Enums without explicit values
 * number their members from 0 in declared order, so inserting or reordering a member changes the
 * integer of every later one.
 */
using UnityEngine;

public enum CHAR_SIDE
{
	NONE, Ally, Enemy
}

public enum CHAR_ROLE
{
	None, Player, Ally, Enemy, Boss, Santa, Dealer, Gambler, Smith
}

public enum ANIM_TYPE{
	idle,
	die,
	run,
	ready,
	attack,
	hit,
	hit_idle,
	lie_down,
	jump,
	salute,
	ready_2,
	ready_3,
	skill_2,
	skill_3,
}

public enum BOTTOM_PANEL_TAB
{
	consume, equip
}

public enum COST_ID
{
	NONE, Cash, Diamond, Gold
}

public enum ColorType
{
	DamageNormal, DamageCritical, DamageMiss, DamageUserTouch
}

public enum GAME_STATE_TYPE
{
	None, IntroState, StoryBeginState, StoryEndState, LobbyState, StageState
}

//Android Dialog
public enum AdroidActivityResultCodes{
	/// <summary>
	/// Values match Android's Activity result codes, where success is -1 and cancel is 0, so a raw
	/// integer result can be cast straight to this enum.
	/// </summary>
	RESULT_OK =  -1,
	RESULT_CANCELED =  0,
	RESULT_FIRST_USER =  1,
}


// === Google play services enums =====

public enum AndroidMonth {JANUARY, FEBRUARY, MARCH, APRIL, MAY, JUNE, JULY, AUGUST, SEPTEMBER, OCTOBER, NOVEMBER, DECEMBER}


public enum GP_GamesActivityResultCodes{
	RESULT_OK =  -1,
	RESULT_CANCELED =  0,
	RESULT_FIRST_USER =  1,
	RESULT_RECONNECT_REQUIRED = 10001,
	RESULT_SIGN_IN_FAILED = 10002,
	RESULT_LICENSE_FAILED = 10003,
	RESULT_APP_MISCONFIGURED = 10004,
	RESULT_LEFT_ROOM = 10005,
	RESULT_NETWORK_FAILURE = 10006,
	RESULT_SEND_REQUEST_FAILED = 10007,
	RESULT_INVALID_ROOM = 10008
}

/// <summary>
/// Codes are sparse, skipping 8 to 13 and 16 to 1999, so casting an unlisted integer yields an
/// unnamed value whose ToString is just the number.
/// </summary>
public enum GP_AppStateStatusCodes {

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

	STATUS_WRITE_OUT_OF_DATE_VERSION = 2000,
	STATUS_WRITE_SIZE_EXCEEDED = 2001,
	STATUS_STATE_KEY_NOT_FOUND = 2002,
	STATUS_STATE_KEY_LIMIT_EXCEEDED = 2003,
}

public enum GPBoardTimeSpan {TODAY, WEEK, ALL_TIME}
public enum GPCollectionType {GLOBAL, FRIENDS}

public enum GPAchievementType {TYPE_STANDARD, TYPE_INCREMENTAL}
public enum GPAchievementState {STATE_UNLOCKED, STATE_REVEALED, STATE_HIDDEN}

/// <summary>
/// TYPE_GIFT is set to 1, which makes TYPE_WISH 2 and leaves 0 unnamed, so a default-initialised
/// field matches neither member.
/// </summary>
public enum GPGameRequestType {TYPE_GIFT=1, TYPE_WISH}



public enum GPLogLevel {
	VERBOSE,
	INFO,
	WARNING,
	ERROR
}

public enum AndroidDialogResult{
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED,
	CLOSED
}

public enum GPConnectionState {
	STATE_UNCONFIGURED,
	STATE_DISCONNECTED,
	STATE_CONNECTING,
	STATE_CONNECTED
}

// === Google Mobile Ads ==========

public enum GADBannerSize{
	/// <summary>
	/// Numbering starts at 1, so BANNER is 1 and MEDIUM_RECTANGLE is 5, and a default value of 0
	/// names no size.
	/// </summary>
	BANNER = 1,
	SMART_BANNER,
	FULL_BANNER,
	LEADERBOARD,
	MEDIUM_RECTANGLE
}


// === Facebook enums =============

public enum FacebookProfileImageSize{
	large,
	normal,
	small,
	square
}

public enum GCBoardTimeSpan {TODAY, WEEK, ALL_TIME}
/// <summary>
/// GLOBAL is 1 and FRIENDS is 0, unlike GPCollectionType, so a default-initialised value is
/// FRIENDS.
/// </summary>
public enum GCCollectionType {GLOBAL = 1, FRIENDS = 0}



public enum AN_CameraCaptureType{
	Thumbnail,
	FullSizePhoto
}

public enum AN_PlusBtnSize{
	SIZE_SMALL,
	SIZE_MEDIUM,
	SIZE_TALL,
	SIZE_STANDARD
}

public enum AN_PlusBtnAnnotation{
	ANNOTATION_NONE,
	ANNOTATION_BUBBLE,
	ANNOTATION_INLINE
}


public enum GADInAppResolution{
	RESOLUTION_SUCCESS,
	RESOLUTION_FAILURE,
	RESOLUTION_INVALID_PRODUCT,
	RESOLUTION_CANCELLED	
}

public enum AN_LicenseRequestResult{	
	RESULT_LICENSED,
	RESULT_RETRY,				
	RESULT_NOT_LICENSED,			
	ERROR_CHECK_IN_PROGRESS,		
	ERROR_INVALID_PACKAGE_NAME,	
	ERROR_INVALID_PUBLIC_KEY,		
	ERROR_MISSING_PERMISSION,		
	ERROR_NON_MATCHING_UID,		
	ERROR_NOT_MARKET_MANAGED,		
	ERROR_UNKNOWN
}

//=========== Facebook app request Enums

public enum FBAppRequestActionType {
	Send,
	AskFor,
	Turn,
	Undefined
}

public enum FBAppRequestState {
	Pending,
	Deleted
}
