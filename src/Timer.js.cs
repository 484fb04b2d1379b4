/*
 * Shows an in-game camcorder clock: once a second UpdateTime advances the count, carries seconds
 * into minutes and minutes into hours, prints HH:MM:SS and blinks the recording marker. Start also
 * shortens the battery bar according to the level.
 */
using UnityEngine;

public class Timer : MonoBehaviour
{
	public int startingseconds;
	private TextMesh text;
	private Transform batlife;
	private Material batlifemat;
	private Material rec;
	private int hours;
	private int minutes;
	private int seconds;
	private void Start()
	{
		batlife = transform.FindChild("GUICam/GUI_BatLife");
		batlifemat = batlife.FindChild("Mesh").renderer.material;
		text = transform.FindChild("GUICam").GetComponentInChildren<TextMesh>();
		rec = transform.FindChild("GUICam/GUI_Rec").renderer.material;
		InvokeRepeating("UpdateTime", 0f, 1f);
		text.renderer.material.color = new Color(text.renderer.material.color.r, text.renderer.material.color.g, text.renderer.material.color.b, 0.6f);
		// The count starts from the saved total plus this scene's offset, and the carry loops
		// accept totals far above 60, so 3725 becomes 01:02:06 at the first tick.
		seconds = GameManager.totalseconds + startingseconds;
		// Takes the level index minus 4, clamped to 1..5: levels up to 5 keep the full bar, level
		// 7 gives a third and level 9 or later a fifth.
		float batteryScale = 1f / Mathf.Clamp(Application.loadedLevel - 4, 1f, 5f);
		batlife.localScale = new Vector3(batlife.localScale.x * batteryScale, batlife.localScale.y, batlife.localScale.z);
		batlifemat.SetTextureScale("_MainTex", new Vector2(batteryScale, 1f));
	}
	private void UpdateTime()
	{
		processSeconds();
		processMinutes();
		text.text = LeadingZeros(hours) + ":" + LeadingZeros(minutes) + ":" + LeadingZeros(seconds);
		// The marker is hidden on even seconds and shown at 0.65 alpha on odd ones, so it blinks
		// every second.
		if (seconds % 2 == 0)
		{
			rec.color = new Color(rec.color.r, rec.color.g, rec.color.b, 0f);
		}
		else
		{
			rec.color = new Color(rec.color.r, rec.color.g, rec.color.b, 0.65f);
		}
	}
	private void processMinutes()
	{
		while (minutes >= 60)
		{
			hours++;
			minutes -= 60;
		}
	}
	private void processSeconds()
	{
		seconds++;
		GameManager.AddTime();
		while (seconds >= 60)
		{
			minutes++;
			seconds -= 60;
		}
	}
	private string LeadingZeros(int i)
	{
		if (i < 10)
		{
			return "0" + i;
		}
		return i.ToString();
	}
}
