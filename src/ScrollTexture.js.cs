/*
 * Scrolls the material's main texture by a fixed 0.01 per physics step on the chosen axes.
 */
using UnityEngine;

public class ScrollTexture : MonoBehaviour
{
	public float fScrollSpeed = 0.3f;
	public bool bScrollY = true;
	public bool bScrollX;
	private float fScrollY;
	private float fScrollX;
	private float fScrollOffset;
	private void FixedUpdate()
	{
		fScrollOffset += 0.01f;
		// The offset wraps to 0 once it passes 1, which gives about 101 steps per cycle.
		if (fScrollOffset > 1f)
		{
			fScrollOffset = 0f;
		}
		if (bScrollY)
		{
			fScrollY = fScrollOffset;
		}
		if (bScrollX)
		{
			fScrollX = fScrollOffset;
		}
		renderer.material.SetTextureOffset("_MainTex", new Vector2(fScrollX, fScrollY));
	}
}
