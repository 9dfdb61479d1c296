using UnityEngine;

/// <summary>
/// Steps through a sprite sheet of uvAnimationTileX by uvAnimationTileY tiles, driven by Time.time
/// rather than a counter, so the frame rate doesn't depend on the render rate.
/// </summary>
public class AnimatedTexture : MonoBehaviour {

	public int uvAnimationTileX = 24;  // tiles in x-direction
	public int uvAnimationTileY = 1;    // tiles in y-direction
	
	public float framesPerSecond = 10.0f;

	// Update is called once per frame
	public void Update () {
	    // current frame to draw
	    int index = (int)(Time.time * framesPerSecond);
	    // wrap around array
	    index %= uvAnimationTileX * uvAnimationTileY;
	    
	    // Size of every tile
	    Vector2 size = new Vector2 (1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);
	   
	    // Change which texture to render
	    int uIndex = index % uvAnimationTileX;
	    // Tiles are counted row by row: with 24 by 1 tiles at 10 fps, at 3.0 s index is 30 % 24 =
	    // 6, so uIndex is 6, vIndex is 0 and offset x is 6/24 = 0.25.
	    int vIndex = index / uvAnimationTileX;
	    
	    // build offset
	    // v coordinate is the bottom of the image in opengl so we need to invert.
	    Vector2 offset = new Vector2 (uIndex * size.x, 1.0f - size.y - vIndex * size.y);
	    
	    // The offset and the scale below together show exactly one tile; reading renderer.material
	    // gives this object its own material instance.
	    renderer.material.SetTextureOffset ("_MainTex", offset);
	    renderer.material.SetTextureScale  ("_MainTex", size);
	}
}
