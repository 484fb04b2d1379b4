/*
 * Runs the final fall. On the first collision it blacks out the screen, plays the death sound and
 * knocks the body aside. It then steps through timed glitch stages and loads the credits level
 * about 5.7 seconds later.
 */
using UnityEngine;

public class EndHitGround : MonoBehaviour 
{
	private Texture2D texture;
	private bool collided;

	void Start()
    {
		// Here the enabled flag only gates OnGUI, so starting disabled keeps the full-screen black
		// texture hidden until impact.
		enabled = false;
		texture = new Texture2D(2,2, TextureFormat.ARGB32, false);
		texture.SetPixel(0, 0, new Color(0f, 0f, 0f, 1));
		texture.SetPixel(1, 0, new Color(0f, 0f, 0f, 1));
		texture.SetPixel(0, 1, new Color(0f, 0f, 0f, 1));
		texture.SetPixel(1, 1, new Color(0f, 0f, 0f, 1));
		texture.Apply();
	}
	
	void OnCollisionEnter()
	{
		if(!collided)
		{
			enabled = true;
			Game.values.audioEngine.death.Play(1f, gameObject);
			collided = true;
			Game.values.glitch.GlitchEffect(0f, 0f);
			Game.values.glitch.scaredsound = false;
			rigidbody.velocity = new Vector3(0, 0f, 0f);
			rigidbody.AddExplosionForce(175, transform.position + new Vector3(-1f, -1f, 0), 5);
			Invoke("Glitch1", 0.5f);
		}
	}
	
	void Glitch1()
	{
		// Turning the component off lifts the black screen half a second after impact, so the
		// glitch stages can be seen.
		enabled = false;
		Game.values.audioEngine.fallImpact.Play();
		Game.values.glitch.GlitchEffect(0.5f, 5f);
		Invoke("Glitch2", 1);
	}
	
	void Glitch2()
	{
		Game.values.audioEngine.fallImpact.Play();
		Game.values.glitch.GlitchEffect(1f, 10f);
		Invoke("Finale", 4);
	}
	
	void Finale()
	{
		Game.values.glitch.GlitchEffect(0.16f, 500);
		Invoke("Credits", 0.2f);
	}
	
	void Credits()
	{
		enabled = true;
		Application.LoadLevel(GameManager.lvl_credits);
	}
	
	void OnGUI()
	{
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), texture, ScaleMode.StretchToFill);
	}
}
