/*
 * Animates a sprite sheet by stepping the main texture's offset through a grid of tiles at a fixed
 * frame rate, using a coroutine that runs as long as the object does.
 */
using UnityEngine;
using System.Collections;
 
[AddComponentMenu("Scripts/ALLAVIO/Animation/UV/Animated Tiled Texture")]
class AnimateTiledTexture : MonoBehaviour 
{
    int index;
    // Tiles per column & row of a sprite sheet
    public int columns = 2;
    public int rows = 2;
    public float framesPerSecond = 10f;
 
    void Start () 
	{
        // The loop increments before use, so the first frame shown is tile 1, not tile 0.
        StartCoroutine(updateTiling());
        // Size of every tile
        Vector2 size = new Vector2(1f / columns, 1f / rows);
        // The shared material is changed, so every object using it animates together.
        renderer.sharedMaterial.SetTextureScale("_MainTex", size);
    }
 
    System.Collections.IEnumerator updateTiling() 
	{
        while (true) 
		{
            // Move to the next index
            index++;
            if (index >= rows * columns) 
			{
                index = 0;
            }
 
            // build offset
            Vector2 offset = new Vector2( (float)index / columns - index / columns, (float)(index / columns) / rows );
 
            // Example with two columns and two rows: index 3 gives an x offset of 1.5 minus 1, so
            // 0.5, and a y offset of 1 divided by 2, so 0.5.
            renderer.sharedMaterial.SetTextureOffset("_MainTex", offset);
             
            yield return new WaitForSeconds(1f / framesPerSecond);
         }
     }
}
