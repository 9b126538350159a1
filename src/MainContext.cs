/*
 * Configures the app's StrangeIoC context. mapBindings wires models and existing service objects
 * into the injector, pairs view types with mediators, and maps event keys to the commands run when
 * those events are dispatched. AppCenter, Notification, InAppPurchase, Facebook and MoPub come
 * from ServiceLocator.Instance, so the locator must be filled before the context starts. Commands
 * reach one another only through these event keys: ShowRewardPatchCommand raises
 * BalloonEvent.REWARD_PATCH, which runs RewardPatchBalloonCommand. The START binding at the end
 * launches the app through StartUpCommand.
 */
using UnityEngine;

using strange.extensions.context.api;
using strange.extensions.context.impl;

using Branono;
using Branono.Views;
using Branono.Services;

/// <summary>
/// Views, commands and models resolved through this context get their dependencies and mediators
/// from the bindings below.
/// </summary>
public class MainContext : MVCSContext
{
	/// <summary>
	/// With StrangeIoC's default automatic startup, the base constructor maps the bindings and then
	/// launches the context, which dispatches ContextEvent.START.
	/// </summary>
	public MainContext(MonoBehaviour view)
		: base(view)
	{
	}
	
	/// <summary>
	/// Runs once during startup, before launch. Binding order does not matter for lookups, but the
	/// located service instances and the CloudFactory result are read at the moment each line runs.
	/// </summary>
	override protected void mapBindings()
	{
		//Models
		injectionBinder.Bind<InboxModel>().To<InboxModel>().ToSingleton();
		
		
		//Map the Mediators to the Views
		mediationBinder.Bind<HomeView>().To<HomeMediator>();
		// A view bound here gets a new instance of its mediator when it registers with the
		// context; a view type left out gets none.
		mediationBinder.Bind<MapView>().To<MapMediator>();
		mediationBinder.Bind<MapHudView>().To<MapHudMediator>();
		mediationBinder.Bind<LevelView>().To<LevelMediator>();
		mediationBinder.Bind<HudView>().To<HudMediator>();
		mediationBinder.Bind<FBInfoPopupView>().To<FBInfoPopupMediator>();
		mediationBinder.Bind<WellConnectedPopupView>().To<WellConnectedPopupMediator>();
		mediationBinder.Bind<LevelPopupView>().To<LevelPopupMediator>();
		mediationBinder.Bind<BalloonsPopupView>().To<BalloonsPopupMediator>();
		mediationBinder.Bind<CurrencyShopPopupView>().To<CurrencyShopPopupMediator>();
		mediationBinder.Bind<CurrencyProductRowView>().To<CurrencyProductRowMediator>();
		mediationBinder.Bind<NotationPopupView>().To<NotationPopupMediator>();
		mediationBinder.Bind<LikePopupView>().To<LikePopupMediator>();
		mediationBinder.Bind<WinPopupView>().To<WinPopupMediator>();
		mediationBinder.Bind<PausePopupView>().To<PausePopupMediator>();
		mediationBinder.Bind<SettingsPopupView>().To<SettingsPopupMediator>();
		mediationBinder.Bind<InboxPopupView>().To<InboxPopupMediator>();
		mediationBinder.Bind<InvitationPopup>().To<InvitationPoupuMediator>();
		mediationBinder.Bind<HelpPopupView>().To<HelpPopupMediator>();
		// Wheel, BalloonScript and GaryScript are mediated as well, so game objects, not only
		// screens and popups, receive injected mediators.
		mediationBinder.Bind<Wheel>().To<WheelMediator>();
		mediationBinder.Bind<SecondChancePopupView>().To<SecondChancePopupMediator>();
		mediationBinder.Bind<BalloonScript>().To<BalloonMediator>();
		mediationBinder.Bind<GaryScript>().To<GaryMediator>();
		mediationBinder.Bind<FtuView>().To<FtuMediator>();
		mediationBinder.Bind<PubRewardPopupView>().To<PubRewardPopupMediator>();
		mediationBinder.Bind<GameOverPopupView>().To<GameOverPopupMediator>();

        //AppCenter
        injectionBinder.Bind<AppCenterService>().To(Branono.ServiceLocator.Instance.AppCenter);
        // AppCenterService is bound to the object ServiceLocator holds at this point, so all
        // injections share it. Each event key below maps to one command type, which by default is
        // built and injected anew for each dispatch.
        commandBinder.Bind(AppCenterEvent.GET_PUB_DATA).To<GetPubDataCommand>();
        commandBinder.Bind(AppCenterEvent.GET_LEVEL_DATA).To<GetLevelDataCommand>();
        commandBinder.Bind(AppCenterEvent.GET_BALLOON_DATA).To<GetBalloonDataCommand>();
        commandBinder.Bind(AppCenterEvent.GET_INBOX).To<GetInboxCommand>();
        commandBinder.Bind(AppCenterEvent.SET_INBOX).To<SetInboxCommand>();
        commandBinder.Bind(AppCenterEvent.VALIDATE_INBOX).To<ValidateInboxCommand>();
			
		//Notification
		injectionBinder.Bind<INotificationService>().To(Branono.ServiceLocator.Instance.Notification);
		commandBinder.Bind(NotificationEvent.CREATE_WELCOME_PROCESS).To<CreateWelcomeProcessCommand>();

        //InApp Purchase
        injectionBinder.Bind<IInAppPurchaseService>().To(Branono.ServiceLocator.Instance.InAppPurchase);
        // The purchase delegate and both models are singletons, so every command or mediator
        // injecting them works on the same instance.
        injectionBinder.Bind<IInAppPurchaseServiceDelegate>().To<InAppPurchaseServiceDelegate>().ToSingleton();
        injectionBinder.Bind<IInAppProductsModel>().To<InAppProductsModel>().ToSingleton();
        injectionBinder.Bind<IInAppPacksModel>().To<InAppPacksModel>().ToSingleton();
        commandBinder.Bind(InAppPurchaseEvent.INITIALIZE).To<InAppPurchaseInitCommand>();
        commandBinder.Bind(InAppPurchaseEvent.BUY_PRODUCT).To<InAppPurchaseBuyProductCommand>();
        commandBinder.Bind(InAppPurchaseEvent.PRODUCT_BOUGHT).To<InAppPurchaseProductBoughtCommand>();
        commandBinder.Bind(InAppPurchaseEvent.GET_PRODUCTS).To<InAppPurchaseGetProductsCommand>();
        commandBinder.Bind(RequestEvent.PRODUCTS_LIST).To<RequestProductsListCommand>();
        commandBinder.Bind(RequestEvent.PRODUCT).To<RequestProductCommand>();
        commandBinder.Bind(RequestEvent.PACKS_LIST).To<RequestPacksListCommand>();
        commandBinder.Bind(RequestEvent.PACK).To<RequestPackCommand>();

		//Popups
		commandBinder.Bind(PopupsEvent.PUSH_POPUP).To<PushPopupCommand>();
		commandBinder.Bind(PopupsEvent.WANT_TO_OPEN_POPUP).To<OpenPopupCommand>();
		commandBinder.Bind(PopupsEvent.WANT_TO_CLOSE_POPUPS).To<ClosePopupsCommand>();
		
		//Scenes
		commandBinder.Bind(NavigationEvent.WANT_TO_CHANGE_SCENE).To<ChangeSceneCommand>();

		//Game
		commandBinder.Bind(GameEvent.WANT_TO_PLAY_LEVEL).To<StartLevelCommand>();
		commandBinder.Bind(GameEvent.WANT_TO_RESTART_LEVEL).To<RestartLevelCommand>();
		commandBinder.Bind(GameEvent.WANT_TO_GO_TO_LAST_CHECKPOINT).To<GoToLastCheckpointCommand>();
		commandBinder.Bind(GameEvent.GAME_OVER).To<GameOverCommand>();
		commandBinder.Bind(GameEvent.GAME_WIN).To<GameWinCommand>();
		commandBinder.Bind(GameEvent.USE_POWER).To<UsePowerCommand>();

        //Facebook
        injectionBinder.Bind<IFacebookAdapter>().To(Branono.ServiceLocator.Instance.Facebook);
        // IFacebookAdapter is also the locator's existing instance. FacebookEvent.BUY_PRODUCT and
        // REQUEST_PAYMENTS_LIST are bound to commands separate from the InAppPurchaseEvent ones
        // above.
        commandBinder.Bind(FacebookEvent.INIT).To<FBInitCommand>();
        commandBinder.Bind(FacebookEvent.LOGIN).To<FBLoginCommand>();
        commandBinder.Bind(FacebookEvent.LOGOUT).To<FBLogoutCommand>();
        commandBinder.Bind(FacebookEvent.GET_FRIENDS).To<FBGetFriendsCommand>();
        commandBinder.Bind(FacebookEvent.INVITE).To<FBInviteCommand>();
        commandBinder.Bind(FacebookEvent.SHARE).To<FBShareCommand>();
        commandBinder.Bind(FacebookEvent.CHECK_FIRST_CONNECTION).To<FBCheckFirstConnectionCommand>();
        commandBinder.Bind(FacebookEvent.REQUEST_PAYMENTS_LIST).To<FBRequestPaymentsListCommand>();
        commandBinder.Bind(FacebookEvent.BUY_PRODUCT).To<FBBuyProductCommand>();

        //Cloud
        injectionBinder.Bind<ICloudService>().To(CloudFactory.createCloudService()).ToSingleton();
        // CloudFactory.createCloudService() is called once, when this line runs, and its result
        // becomes the single ICloudService. UserDataModel serves as the shared ICloudUserData.
        injectionBinder.Bind<ICloudUserData>().To<UserDataModel>().ToSingleton();
        commandBinder.Bind(CloudEvent.INITIALIZE).To<InitCloudCommand>();
        commandBinder.Bind(CloudEvent.AUTH).To<CloudAuthCommand>();
        commandBinder.Bind(CloudEvent.UNAUTH).To<CloudUnauthCommand>();
        commandBinder.Bind(CloudEvent.PUSH).To<CloudPushCommand>();
        commandBinder.Bind(CloudEvent.PULL).To<CloudPullCommand>();

		//User
		commandBinder.Bind(UserEvent.GET_USER).To<GetUserCommand>();
		commandBinder.Bind(UserEvent.UPDATE_LIKE_STATUS).To<UpdateLikeStatusCommand>();		
		commandBinder.Bind(UserEvent.UPDATE_NOTATION_STATUS).To<UpdateNotationStatusCommand>();
		commandBinder.Bind(UserEvent.UPDATE_USER).To<UpdateUserCommand>();
		
		//Application
		commandBinder.Bind(ApplicationEvent.SHOW_LOADING).To<LoadingCommand>();

        //Balloon
        commandBinder.Bind(BalloonEvent.PURCHASE).To<PurchaseBalloon>();
        commandBinder.Bind(BalloonEvent.PASS_PUMPING).To<PassPumpingBalloon>();
        commandBinder.Bind(BalloonEvent.PATCH).To<PatchBalloonCommand>();
        // ShowRewardPatchCommand dispatches REWARD_PATCH with the awarded currency amount as
        // payload, so RewardPatchBalloonCommand runs after a reward video result.
        commandBinder.Bind(BalloonEvent.REWARD_PATCH).To<RewardPatchBalloonCommand>();
			
		//MoPub
		injectionBinder.Bind<MoPubService>().To(Branono.ServiceLocator.Instance.MoPub);
		// MoPubService is bound like the other located services. Banner and interstitial requests
		// go through these three commands.
		commandBinder.Bind(MoPubEvent.SHOW_BANNER).To<ShowBannerCommand>();
		commandBinder.Bind(MoPubEvent.HIDE_BANNER).To<HideBannerCommand>();
        // The AdColony reward command is bound next. The INativeUI singleton bound after it is
        // injected into that command for its failure alert.
        commandBinder.Bind(MoPubEvent.SHOW_INTERSTITIAL).To<ShowInterstitialCommand>();

        //AdColony
        commandBinder.Bind(AdColonyEvent.SHOW_REWARD_PATCH).To<ShowRewardPatchCommand>();

        //Views
        injectionBinder.Bind<INativeUI>().To(NativeUIFactory.createAlertViewUtils()).ToSingleton();
			
		//StartUp
		commandBinder.Bind(strange.extensions.context.api.ContextEvent.START).To<StartUpCommand>();
	}
}
