/*
 * Uses the object's own renderer as model after base Awake.
 */
using UnityEngine;

public class TestingObject : AIBaseScript {
	protected void Awake() {
		base.Awake();
		model = transform.renderer;
	}
}
