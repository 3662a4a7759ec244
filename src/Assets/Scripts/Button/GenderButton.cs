/*
 * Selects the player's gender on click and shows which gender button is active. It registers with
 * PlayerInfoController, so every UpdateAll call repaints each gender button and updates the
 * character camera.
 */
using UnityEngine;

public class GenderButton : AbstractButton, IClickable, IUIUpdatable
{
	public Gender gender;
	public Renderer textBackground;
	public Material inactiveMat;
	public Material activeMat;

	void Awake ()
	{
		// Registered here and unregistered in OnDestroy, so UpdateAll never reaches a destroyed
		// button.
		PlayerInfoController.RegisterUpdatable (this);
		
		UpdateUI ();
	}

	void OnDestroy ()
	{
		PlayerInfoController.UnregisterUpdatable (this);
	}

	#region IUIUpdatable implementation
	public void UpdateUI ()
	{
		// The stored sex is an int and is compared with this button's Gender cast to int.
		if (PlayerDataHolder.instance.player.sex == (int)gender) {
			//set active tex
			if (activeMat != null && textBackground != null) {
				textBackground.material = activeMat;
			}
		} else {
			//set inactive
			if (inactiveMat != null && textBackground != null) {
				textBackground.material = inactiveMat;
			}
		}
		
		// The camera follows the player's stored gender, not this button's, so every registered
		// button sets the same value.
		CharCameraController.SetGender ((Gender)PlayerDataHolder.instance.player.sex);
	}
	#endregion

	#region implemented abstract members of AbstractButton

	public override void OnClick ()
	{
		// Only the stored value changes here; UpdateAll then repaints all registered buttons, so
		// the other gender button switches to its inactive material.
		PlayerDataHolder.instance.player.sex = (int)gender;
		
		PlayerInfoController.UpdateAll ();
	}

	#endregion
}
