/*
 * Modal popup with one to three buttons. Setup fills the text, image and button labels, stores one
 * callback per button, shows the object and finds the popup camera. Update then raycasts each
 * mouse release through that camera and calls the callback of the button hit, identified by
 * collider tag.
 */
using UnityEngine;

public class PopupController : MonoBehaviour {

	public Renderer image;
	public TextMesh popupText;
	public TextMesh button1text;
	public TextMesh button2text;
	public TextMesh button3text;
	public Shader replacementShader;
	

	private ButtonAction button1action;
	private ButtonAction button2action;
	private ButtonAction button3action;
	private Camera popupCam;
	private Camera mainCam;
	
	/// <summary>
	/// The shorter overloads forward to the three-button version with null for the unused labels
	/// and actions.
	/// </summary>
	public void Setup(string text, string btn1text, ButtonAction button1action, Texture imageTex = null)
	{
		Setup( text,  btn1text,  null, null,  button1action,  null, null,  imageTex);
	}
	
	public void Setup(string text, string btn1text, string btn2text, ButtonAction button1action, ButtonAction button2action, Texture imageTex = null)
	{
		Setup( text,  btn1text,  btn2text, null,  button1action,  button2action, null,  imageTex);
	}

	public void Setup(string text, string btn1text, string btn2text, string btn3text, ButtonAction button1action, ButtonAction button2action, ButtonAction button3action, Texture imageTex = null)
	{
		//assigning the material instead of shader property will allow us to use this image with the main camera.
		if(image != null)
			image.material.mainTexture = imageTex;
		popupText.text = text;
		// A TextMesh reference converts to false when it is unassigned or destroyed, so a layout
		// with fewer buttons can leave these fields empty.
		if(button1text)
			button1text.text = btn1text;
		if(button2text)
			button2text.text = btn2text;
		if(button3text)
			button3text.text = btn3text;
		
		this.button1action = button1action;
		this.button2action = button2action;
		this.button3action = button3action;
		
		this.gameObject.SetActive(true);
		// Update depends on this camera, so Setup must run before the first click is handled.
		popupCam = GameObject.FindWithTag("PopupCamera").GetComponent<Camera>();
	}
	
	void Update()
	{
		if (Input.GetMouseButtonUp(0))
		{
			RaycastHit hit;
			// Only the first collider along the ray counts, tested against the three button tags
			// in order.
			if(Physics.Raycast(popupCam.ScreenPointToRay(Input.mousePosition), out hit, 65536f))
			{
				if(hit.collider.CompareTag("popupBtn1"))
				{
					button1action(this.transform);
				}
				else if(hit.collider.CompareTag("popupBtn2"))
				{
					button2action(this.transform);
				}
				else if(hit.collider.CompareTag("popupBtn3"))
				{
					button3action(this.transform);
				}
			}
			// When the raycast misses, hit has no collider, so this logging throws. The empty
			// catch swallows that exception.
			try{
			Debug.Log(" clicked: " + hit.collider.tag + " " + hit.collider.name);}
			catch(System.Exception){}
		}
	}
	
	/// <summary>
	/// Each button callback receives the popup's own transform.
	/// </summary>
	public delegate void ButtonAction(Transform tr);
}
