/*
 * Holds a border's size and texture name, readable through getters.
 */
using UnityEngine;

public class UIBorder
{
	public int size;
	public string texture;
	
	public int GetSize()
	{
		return size;
	}
	
	public string GetTexture()
	{
		return texture;
	}
}
