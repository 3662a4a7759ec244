using UnityEngine;

public class GamePlayController : MonoBehaviour {
	public static bool inputEnabled = false;

	private MainLoader mainLoader;

	public void Init(MainLoader m) {
		mainLoader = m;
	}

	//the level chosen in the menu starts when its scene has loaded
	void OnLevelWasLoaded(int level) {
		//the menu's panels, kept across loads, give way to the level's and come back up to date
		UIItemsController.Instance.GetUIItem(0).GetTransform().gameObject.SetActive(level != 7);
		if (level != 7) {
			mainLoader.uiUpdater.UpdateScores();
			return;
		}

		LevelControllerChallenge control = LevelControllerChallenge.instance;
		control.mainLoader = mainLoader;
		control.thisLevel = mainLoader.gameDataHolder.GetLevel(mainLoader.gameDataHolder.currentLevelID, mainLoader.gameDataHolder.currentLevelTypePlaying);
		control.Init();

		inputEnabled = true;
	}

	//in a level a tap reaches the buttons on the panels, as MainMenuController's does in the menu
	void Update() {
		if (Application.loadedLevel != 7 || !inputEnabled || !Input.GetMouseButtonUp(0)) {
			return;
		}
		Camera uiCamera = UIItemsController.Instance.uiCamera;
		foreach (RaycastHit hit in Physics.RaycastAll(uiCamera.ScreenPointToRay(Input.mousePosition), uiCamera.farClipPlane, 16384)) {
			IClickable cl = hit.collider.GetComponent<MonoBehaviour>() as IClickable;
			if (cl != null) {
				cl.OnClick();
			}
		}
	}
}
