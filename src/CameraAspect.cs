/*
 * Fits the camera's viewport to a targetAspectWidth:targetAspectHeight ratio by letterboxing or
 * pillarboxing against the current screen size. RefreshCameraAspect starts RefreshAspect, which
 * waits 0.01 s, sets camera.rect, then calls StopAllCoroutines, ending itself and any other
 * coroutine on this component after one pass.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Camera))]
public class CameraAspect : MonoBehaviour 
{
	public float targetAspectWidth = 16;
	public float targetAspectHeight = 9;
	
	public void RefreshCameraAspect()	
	{
		StartCoroutine(RefreshAspect());
	}
	
	public IEnumerator RefreshAspect() 
	{
		while (true)
		{	
			yield return(new WaitForSeconds(0.01f));
			float sw = Screen.width;
			float sh = Screen.height;
			float th = sw * (targetAspectHeight/targetAspectWidth);
			float ptw = 1.0f;
			float pth = 1.0f;
			float tx = 0.0f;
			float ty = 0.0f;
			float half = 0.0f;
			
			// pth is the wanted height as a share of the screen: 16:9 on 1920x1200 gives th 1080
			// and pth 0.9, so the letterbox branch centres it with ty 0.05.
			pth = th / sh;
			if (pth > 1.0f) 
			{
				//Pillarbox
				float tw = sh * (targetAspectWidth/targetAspectHeight);
				// For 16:9 on 2560x1080, tw is 1920, so ptw is 0.75 and tx is 0.125.
				ptw = tw / sw;
				half = (1.0f - (ptw))/2.0f;
				tx = half;
			} 
			else 
			{
				//Letterbox
				half = (1.0f - (pth))/2.0f;
				ty = half;
			}
			camera.rect = new Rect( tx, ty, ptw, pth);
			
			StopAllCoroutines();
			yield return null;
		}
	}
}
