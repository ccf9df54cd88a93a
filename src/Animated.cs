/*
 * Plays a sprite-sheet animation by moving the material's texture offset each frame across a
 * uvAnimationTileX by uvAnimationTileY grid, starting at a random time when startRandom is set.
 */
using UnityEngine;

public class Animated : MonoBehaviour
{
	
	public int uvAnimationTileX = 24;
	public int uvAnimationTileY = 1;
	public float framesPerSecond = 10.0f;
	
	float uTime;
	
	public bool startRandom;

	
	// Use this for initialization
	void Start ()
	{
		if(startRandom){
			uTime = Random.value * 10f;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		uTime +=Time.deltaTime;
		
		// Frame number wraps over the tile count; e.g. 10 fps at 2.46 s rounds to 25, wraps to
		// tile 1 of 24, giving offset (1/24, 0).
		int index = Mathf.RoundToInt(uTime * framesPerSecond);
		index = index % ( uvAnimationTileX * uvAnimationTileY);
		
		Vector2 size = new Vector2 (1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);
		
		int uIndex = index%uvAnimationTileX;
		int vIndex = index/uvAnimationTileX;  
		
		// Rows are counted down from the top of the texture.
		Vector2 offset = new Vector2 (uIndex * size.x, 1.0f - size.y - vIndex*size.y);
			
		renderer.material.SetTextureOffset("_MainTex", offset);
		renderer.material.SetTextureScale ("_MainTex", size);
		
	}
}
