/*
 * Starts the app from one persistent object. Awake keeps only the first instance across scene
 * loads and destroys any later copy, then sets up rating, notifications, game services, stores,
 * ads and AdColony callbacks. Start runs a fixed chain of coroutines, each awaited: create
 * controllers, create data holders, init controllers, init data holders, load game data, then
 * create the UI updater and init the UI controls. The loader text is updated between stages. After
 * scene index 6 loads additively, it marks the main menu as current, enables gameplay input,
 * registers the Tapjoy points callback and waits for a Tapjoy connection before asking for the
 * balance.
 */
using UnityEngine;
using System.Collections;

public class MainLoader : MonoBehaviour
{
	public GameObject inGameUI;

	/// <summary>
	/// Set by the first Awake; a later copy sees it non-null and destroys itself.
	/// </summary>
	private static MainLoader _instance;

	#region Controllers
	public XMLController xmlController;
	public PlayerPrefsController playerPrefsController;
	public GamePlayController gamePlayController;
	#endregion
	#region DataHolders
	public GameDataHolder gameDataHolder;
	public PlayerDataHolder playerDataHolder;
	#endregion
	#region Updaters
	public UIItemsUpdater uiUpdater;
	#endregion

	/// <summary>
	/// Lower-case alias of Instance; both return the same field, which is null until an Awake has
	/// run.
	/// </summary>
	public static MainLoader instance
	{
		get
		{
			return _instance;
		}
	}

	public static MainLoader Instance
	{
		get
		{
			return _instance;
		}
	}
	#region MonoBehaviour functions
	void Awake()
	{

		// A second MainLoader is destroyed at once and the loader is hidden; the return skips all
		// setup below, so services are not initialised again.
		if (_instance)
		{
			DestroyImmediate(transform.gameObject);
			Loader.instance.HideLoader(false, true);
			return;
		}
		else
		{
			DontDestroyOnLoad(transform.gameObject);

			_instance = this;
			Loader.instance.ShowLoader();
		}

		RatingManager.Init();
		Notifications.Set();

		GameServices.Init();
		Achievements.Init();

		// Initialize all stores
		StoreManager.Init();

		AdManager.Instance.Hello();

		// Initialize AdColony

		AdColonyManager.SetAppVersion("version:1.0,store:google");
		AdColonyManager.SetAppID("YOUR_ADCOLONY_APP_ID");
		AdColonyManager.SetZoneID("YOUR_ADCOLONY_ZONE_ID");
		AdColonyManager.SetZoneID("YOUR_ADCOLONY_V4VC_ZONE_ID");

		// The amount is added only when result is true, but the data is saved and the player info
		// refreshed either way.
		AdColonyManager.SetRewardCallback(delegate (bool result, string currency, int amount) {
			if (result)
			{
				//Move a reward to the account.
				PlayerDataHolder.instance.waterBottles += amount;
				
			}

			PlayerDataHolder.instance.SaveVIPWaterScoreData();
			PlayerInfoController.UpdateAll();

		});

		// onStartedCB turns off both menu input and escape; this callback turns escape back on
		// only.
		AdColonyManager.onFinishedCB = delegate ()
		{
			MainMenuController.escapeEnabled = true;
			PopupHelper.AdColonyThanks();
			AnalGooglePlug.SendEventtoGoogle("Shop_bought", "AdColony", AdColony.GetV4VCAmount().ToString(), 0);
		};
		AdColonyManager.onStartedCB = delegate ()
		{
			MainMenuController.inputEnabled = false;
			MainMenuController.escapeEnabled = false;
		};

		AdColonyManager.Init();

		ScreenHelper.SetupOrientation();
		// Keeps the device screen from dimming or sleeping.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	IEnumerator Start()
	{
		AnalGooglePlug.Init();
		AnalGooglePlug.RegisterPlay();
		SoundControler.Instance.Init(this);
		StartCoroutine(SoundControler.Instance.PlayerTwoSoundsLooped("msc_menu1", "msc_menu2", 0.75f, 0.75f));
		// Awaiting each stage keeps the order: the holders exist before InitDataHolders, and
		// LoadAllData runs only after controllers and holders are both initialised.
		yield return StartCoroutine(LoadControllers());
		yield return StartCoroutine(LoadDataHolders());
		yield return StartCoroutine(InitControllers());
		yield return StartCoroutine(InitDataHolders());

		Loader.instance.UpdateLoadingText();

		yield return StartCoroutine(gameDataHolder.LoadAllData());

		Loader.instance.UpdateLoadingText();

		yield return StartCoroutine(LoadUpdaters());

		Loader.instance.UpdateLoadingText();

		GameServices.AuthenticatePlayer();
		// uiUpdater is created by LoadUpdaters just above, so this call must come after it.
		uiUpdater.FirstRunUpdate();

		yield return StartCoroutine(InitUIControls());

		// Waits for scene index 6 to finish loading before the loader reports that loading is
		// finished.
		yield return Application.LoadLevelAdditiveAsync(6);

		Loader.instance.UpdateLoadingText();
		Loader.instance.LoadingFinished();
		gameDataHolder.currentLevelTypePlaying = ELevelType.mainMenu;
		GamePlayController.inputEnabled = true;

		// Points are added and saved even when they are 0; the analytics event is sent only for a
		// positive count, so 0 points means a save and a refresh but no event.
		TapjoyWrapper.pointsAwardedCB = delegate (int points) {
			PlayerDataHolder.instance.waterBottles += points;
			PlayerDataHolder.instance.SaveVIPWaterScoreData();
			PlayerInfoController.UpdateAll();
			if (points > 0)
			{
				AnalGooglePlug.SendEventtoGoogle("Shop_bought", "Tapjoy", points.ToString());
			}
		};
		yield return StartCoroutine(TapjoyGetBalance());
	}

	IEnumerator TapjoyGetBalance()
	{
		TapjoyWrapper.TapjoyStatus status;
		// Polls once per frame until the status leaves Unknown, with no time limit.
		while ((status = TapjoyWrapper.instance.GetConnectionStatus()) == TapjoyWrapper.TapjoyStatus.Unknown)
		{
			yield return null;
		}
		if (status == TapjoyWrapper.TapjoyStatus.Fail)
		{
			Debug.LogWarning("Cannot connect to tapjoy");
		}
		else
		{
			yield return StartCoroutine(TapjoyWrapper.instance.TapjoyBalanceHelper());
		}

	}
	#endregion
	#region Functions

	/// <summary>
	/// Each controller gets its own GameObject parented under this one, so it persists with it
	/// across scene loads.
	/// </summary>
	IEnumerator LoadControllers()
	{
		//XMLController
		GameObject xc = new GameObject("XmlController");
		xmlController = xc.AddComponent<XMLController>();
		xc.transform.parent = transform;

		//PlayerPrefsController
		GameObject ppc = new GameObject("PlayerPrefsController");
		playerPrefsController = ppc.AddComponent<PlayerPrefsController>();
		ppc.transform.parent = transform;

		//GamePlayController
		GameObject gpc = new GameObject("GamePlayController");
		gamePlayController = gpc.AddComponent<GamePlayController>();
		gpc.transform.parent = transform;

		Debug.Log("[Loading sequencer] : 1. Controllers loaded: " + xmlController + ", " + playerPrefsController + ", " + gamePlayController + ". ");

		yield return null;
	}

	IEnumerator LoadDataHolders()
	{
		//GameDataHolder
		GameObject gdh = new GameObject("GameDataHolder");
		gameDataHolder = gdh.AddComponent<GameDataHolder>();
		gdh.transform.parent = transform;

		//PlayerDataHolder
		GameObject pdh = new GameObject("PlayerDataHolder");
		playerDataHolder = pdh.AddComponent<PlayerDataHolder>();
		pdh.transform.parent = transform;

		Debug.Log("[Loading sequencer] : 2. Holders loaded: " + gameDataHolder + ", " + playerDataHolder + ".");

		yield return null;
	}

	/// <summary>
	/// The fields are assigned in LoadControllers, so that must have run first.
	/// </summary>
	IEnumerator InitControllers()
	{
		xmlController.Init(this);
		gamePlayController.Init(this);

		Debug.Log("[Loading sequencer] : 3. Controllers Initialized.");

		yield return null;
	}

	IEnumerator InitDataHolders()
	{
		gameDataHolder.Init(this);
		playerDataHolder.Init(this);

		Debug.Log("[Loading sequencer] : 4. Data Holders Initialized.");

		yield return null;
	}
	IEnumerator LoadUpdaters()
	{
		//UIItemsUpdater
		GameObject iu = new GameObject("ItemsUpdater");
		uiUpdater = iu.AddComponent<UIItemsUpdater>();
		iu.transform.parent = transform;
		uiUpdater.Init(this);

		Debug.Log("[Loading sequencer] : 7. Updaters Created and Initialized.");

		yield return null;
	}

	IEnumerator InitUIControls()
	{
		// GetComponents searches only this GameObject, not its children.
		foreach (UIControl uiControl in GetComponents<UIControl>())
		{
			uiControl.Init(this);
		}
		uiUpdater.UpdateLevelsCost(ELevelType.challengeLevel);
		uiUpdater.StartCheckingLocks();

		Debug.Log("[Loading sequencer] : 8. UI Controls Initialized.");

		yield return null;
	}
	#endregion
}
