using UnityEngine;

public class CharCameraController : MonoBehaviour
{
	public GameObject male;
	public GameObject female;

	static CharCameraController _instance;

	void Awake ()
	{
		_instance = this;
	}

	public static void SetGender (Gender gender)
	{
		//buttons may wake up before the preview does; PlayerInfoController.UpdateAll calls again
		if (_instance == null) {
			return;
		}

		_instance.male.SetActive (gender == Gender.Male);
		_instance.female.SetActive (gender == Gender.Female);
	}
}
