/*
 * Enumerations that name events and a few fixed kinds (ad zone type, balloon type), grouped by
 * area: ads, startup, balloons, cloud save, social login, gameplay, purchases, navigation, popups,
 * sounds and user data. No member has an explicit value, so each is numbered from 0 in declaration
 * order. Inserting or reordering members shifts every later value. Where a member carries a
 * payload, its doc comment states it.
 */
using UnityEngine;


public enum ADCVideoZoneType
{
	None,
	Interstitial,
	V4VC
}

public enum AdColonyEvent
{
	SHOW_REWARD_PATCH
}

	public enum AppCenterEvent
	{
		/// <summary>
		/// Each GET_ request for pub, level and balloon data has a matching _FINISH member, while
		/// GET_INBOX has separate success and fail members instead.
		/// </summary>
		GET_PUB_DATA,
		GET_PUB_DATA_FINISH,
		GET_LEVEL_DATA,
		GET_LEVEL_DATA_FINISH,
		GET_BALLOON_DATA,
		GET_BALLOON_DATA_FINISH,
		GET_INBOX,
		GET_INBOX_SUCCESS,
		GET_INBOX_FAIL,
		
		SEND_INBOX,
		SET_INBOX,
		VALIDATE_INBOX,
	}

	public enum ApplicationEvent
	{
		SHOW_LOADING,
		STARTUP_FINISH
	}

//------------------------------------------
// BALLOONS
//------------------------------------------
	public enum BalloonEvent
	{ 
		UPDATE,
		UPDATED,
		PURCHASE,
		PASS_PUMPING,
		PATCH,
		REWARD_PATCH,
		EQUIP
	}

	/// <summary>
	/// Four balloon kinds, numbered 0 to 3 in this order.
	/// </summary>
	public enum BalloonType	{ 
		GHOST,
		SHIELD,
		ELECTRO,
		EXPLOSIVE
	}

//------------------------------------------
// CLOUDS
//------------------------------------------
	public enum CloudEvent
	{
		INITIALIZE,
		AUTH,
		UNAUTH,
		PUSH,
		PULL,
		DID_PULL
	}

//------------------------------------------
// FACEBOOK
//------------------------------------------
	public enum FacebookEvent
	{
		INIT,
		INITIALIZED,
		LOGIN,
		LOGGED,
		LOGOUT,
		LOGOFF,
		GET_FRIENDS,
		SEND_FRIENDS,
		
		INVITE,
		SHARE,
		SHARED,
		CHECK_FIRST_CONNECTION,
		REQUEST_PAYMENTS_LIST,
		BUY_PRODUCT
	}

	//------------------------------------------
// GAME ACTION
//------------------------------------------
	public enum GameEvent
	{
		WANT_TO_PLAY_LEVEL,
		WANT_TO_RESTART_LEVEL,
		WANT_TO_GO_TO_LAST_CHECKPOINT,
		USE_POWER,
		GAME_OVER,
		GAME_WIN		
	}


//------------------------------------------
// IN APP PURCHASE
//------------------------------------------
	public enum InAppPurchaseEvent
	{
		INITIALIZE,
		GET_PRODUCTS,
		/// <summary>
		/// BUY_PRODUCT and PRODUCT_BOUGHT carry the product id.
		/// </summary>
		BUY_PRODUCT,
		PRODUCT_BOUGHT
	}

	/// <summary>
	/// RequestEvent and ResponseEvent list the same four names in the same order, so matching
	/// members also share the same numeric value, 0 to 3.
	/// </summary>
	public enum RequestEvent
	{
		PRODUCTS_LIST,
		PRODUCT,
		PACKS_LIST,
		PACK
	}

	/// <summary>
	/// Answers to RequestEvent: PRODUCT an InAppPurchaseProduct, PACK an InAppPack, and the lists.
	/// </summary>
	public enum ResponseEvent
	{
		PRODUCTS_LIST,
		PRODUCT,
		PACKS_LIST,
		PACK
	}

//------------------------------------------
// MOPUB
//------------------------------------------
	public enum MoPubEvent
	{
		/// <summary>
		/// The banner show and hide requests each have a _FINISH member; SHOW_INTERSTITIAL has
		/// none.
		/// </summary>
		SHOW_BANNER,
		SHOW_BANNER_FINISH,
		HIDE_BANNER,
		HIDE_BANNER_FINISH,
		SHOW_INTERSTITIAL
	}

//------------------------------------------
// NAVIGATION
//------------------------------------------
	public enum NavigationEvent
	{
		/// <summary>
		/// Carries the name of the scene to load.
		/// </summary>
		WANT_TO_CHANGE_SCENE
	}

	public enum NotificationEvent
	{
		CREATE_WELCOME_PROCESS
	}

//------------------------------------------
// POPUPS
//------------------------------------------
	public enum PopupsEvent
	{
		PUSH_POPUP,
		/// <summary>
		/// Carries the popup's prefab name under Prefabs/Views/Popups.
		/// </summary>
		WANT_TO_OPEN_POPUP,
		WANT_TO_CLOSE_POPUPS
	}

	public enum SoundsEvent
	{
		MUTE_SOUND,
		MUTE_MUSIC
	}

//------------------------------------------
// USER
//------------------------------------------
	public enum UserEvent
	{
		GET_USER,
		SEND_USER,
		UPDATE_USER,
		USER_UPDATED,
		UPDATE_LIKE_STATUS,
		UPDATE_NOTATION_STATUS
	}
