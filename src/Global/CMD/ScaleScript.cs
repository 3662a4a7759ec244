/*
 * Crops a texture to an item's world proportions by setting its texture scale and a centring
 * offset.
 */
using UnityEngine;

public class ScaleScript
{
	//recompute texture scale/offset of an item once it sits in its parent (final world scale)
	public void CorectScale(Transform item, TempSclale scaleType)
	{
		switch(scaleType)
		{
		case TempSclale.retainAspectRatioCropToCenter:
			Texture texture = item.renderer.material.mainTexture;
			Vector3 worldScale = GlobalHelper.GetWorldScale(item);
			float scaleX = 1.0f;
			// For a 200x100 texture on a 1x1 item, scaleY is 2, so scaleX becomes 0.5. The clamp
			// cuts scaleY to 1, and the offset is (0.25, 0).
			float scaleY = (float)texture.width/texture.height*(1/worldScale.x)/(1/worldScale.y);
			
			if(scaleY>=1.0f)
			{
				scaleX = 1/scaleY;
			}
			scaleX = Mathf.Clamp(scaleX,-1,1);
			scaleY = Mathf.Clamp(scaleY,-1,1);
			Vector2 textureScale = new Vector2(scaleX,scaleY);
			item.renderer.material.mainTextureScale = textureScale;
			item.renderer.material.mainTextureOffset = new Vector2(0.5f - textureScale.x/2,0.5f - textureScale.y/2);
			break;
		}
	}
}
