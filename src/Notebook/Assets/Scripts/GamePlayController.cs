using UnityEngine;

public class GamePlayController : MonoBehaviour {
	public static bool inputEnabled = false;

	private MainLoader mainLoader;

	public void Init(MainLoader m) {
		mainLoader = m;
	}

	//the level chosen in the menu starts when its scene has loaded
	void OnLevelWasLoaded(int level) {
		if (level != 7) {
			return;
		}

		LevelControllerChallenge control = LevelControllerChallenge.instance;
		control.mainLoader = mainLoader;
		control.thisLevel = mainLoader.gameDataHolder.GetLevel(mainLoader.gameDataHolder.currentLevelID, mainLoader.gameDataHolder.currentLevelTypePlaying);
		control.Init();

		inputEnabled = true;
	}
}
