/*
 * Starts fires where a tree lands. Start looks up three named emitters. The first collision of any
 * tree piece under the same parent plays the collapse sound and registers each fire child, matched
 * by exact name, with the emitter of matching size, passing 10f. Collided checks all sibling
 * pieces so that this happens only once per parent.
 */
using UnityEngine;

public class TreeHitGround : MonoBehaviour
{
    public bool collided = false;

    private EffectTrackerBehaviour lgfire;
    private EffectTrackerBehaviour mdfire;
    private EffectTrackerBehaviour smfire;

	void Start () 
    {
        lgfire = GameObject.Find("Fire Emitter Large").GetComponent<EffectTrackerBehaviour>();
        mdfire = GameObject.Find("Fire Emitter Medium").GetComponent<EffectTrackerBehaviour>();
        smfire = GameObject.Find("Fire Emitter Small").GetComponent<EffectTrackerBehaviour>();
	}


    void OnCollisionEnter()
    {
        // Both checks are needed: the own flag and the sibling flags, so only the first piece
        // under this parent to hit starts the fires.
        if (collided == false &&  Collided() == false)
        {
            collided = true;

            Game.values.audioEngine.treecollapse.Play(1, gameObject);
            // Children whose names match none of the three fire names are ignored.
            foreach (Transform child in transform.parent)
            {
                if (child.name == "Fire Small")
                {
                    smfire.AddEmissionPoint(child.position, 10f);
                }
                else if (child.name == "Fire Medium")
                {
                    mdfire.AddEmissionPoint(child.position, 10f);
                }
                else if (child.name == "Fire Large")
                {
                    lgfire.AddEmissionPoint(child.position, 10f);
                }
            }
        }
	}


    /// <summary>
    /// Returns true as soon as any child under the same parent, this one included, has a
    /// TreeHitGround with collided set. Children without the component are skipped.
    /// </summary>
    bool Collided()
    {
        foreach (Transform child in transform.parent)
        {
            TreeHitGround treehit = child.gameObject.GetComponent<TreeHitGround>();

            if (treehit == null)
            {
                continue;
            }

            if (treehit.collided)
            {
                return true;
            }
        }

        return false;
    }
}
