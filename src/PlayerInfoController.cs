/*
 * Keeps a static list of IUIUpdatable objects so that UpdateAll can refresh every registered
 * display at once. Each instance of this class registers itself in Awake, unregisters in
 * OnDestroy, and shows three counters from PlayerDataHolder.instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerInfoController : MonoBehaviour, IUIUpdatable {
	
	public TextMesh vipCountText;
	public TextMesh waterCountText;
	public TextMesh cupCountText;
	
	/// <summary>
	/// Created on first registration. Duplicates are not filtered, so registering an object twice
	/// makes UpdateAll refresh it twice.
	/// </summary>
	private static List<IUIUpdatable> updatables;

	public static void RegisterUpdatable(IUIUpdatable updatable)
	{
		if(updatables == null)
			updatables = new List<IUIUpdatable>();
		updatables.Add(updatable);
	}
	
	public static void UnregisterUpdatable(IUIUpdatable updatable)
	{
		if(updatables != null)
			updatables.Remove(updatable);
	}
	
	// Use this for initialization
	void Awake () {
		RegisterUpdatable(this);
		UpdateUI();
	}
	
	void OnDestroy()
	{
		// Removing the entry here keeps UpdateAll from calling a destroyed object.
		UnregisterUpdatable(this);
	}
	
	public void UpdateUI ()
	{
		// Each label is optional, so a prefab can show any subset of the three counters.
		if(vipCountText != null)
			vipCountText.text = PlayerDataHolder.instance.premiumPoints.ToString();
		if(waterCountText != null)
			waterCountText.text = PlayerDataHolder.instance.waterBottles.ToString();
		if(cupCountText != null)
			cupCountText.text = PlayerDataHolder.instance.globalScore.ToString();
	}
	
	public static void UpdateAll()
	{
		if(updatables == null) return;
		
		for(int i=0; i<updatables.Count; i++)
		{
			updatables[i].UpdateUI();
		}
	}
}
