/*
 * Component that holds a reference to a previous page object.
 */
using UnityEngine;

public class PageController : MonoBehaviour {
	
	public GameObject prevPage;
}
