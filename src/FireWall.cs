/*
 * Builds a line of fire emission points between two scene markers and moves that line step by step
 * toward two end markers. Start finds the four named markers, measures the span and direction
 * once, and calls GeneratePoints after one second. GeneratePoints places one point per whole unit,
 * dropped onto the ground by a downward raycast, and schedules MoveForward. MoveForward shifts
 * both start markers one unit and calls GeneratePoints again, so the cycle repeats every
 * moveForwardTime seconds.
 */
using UnityEngine;

public class FireWall : MonoBehaviour
{
    private EffectTrackerBehaviour effectBehaviour;

    private Transform firewallLeft;
    private Transform firewallRight;
    private Transform firewallEndLeft;
    private Transform firewallEndRight;

    private float dist;
    private Vector3 dir;

    public float moveForwardTime = 1f;


    void Start()
    {
        effectBehaviour = GetComponent<EffectTrackerBehaviour>();

        /* Retreive the IG points the firewall will advance through */

        firewallLeft = GameObject.Find("Firewall LeftPoint").transform;
        firewallRight = GameObject.Find("Firewall RightPoint").transform;
        firewallEndLeft = GameObject.Find("Firewall LeftEndPoint").transform;
        firewallEndRight = GameObject.Find("Firewall RightEndPoint").transform;

        // These are computed only once, so the number of points and their spacing stay the same as
        // the markers move.
        dist = Vector3.Distance(firewallLeft.position, firewallRight.position);
        dir = (firewallLeft.position - firewallRight.position).normalized;

        Invoke("GeneratePoints", 1f);
    }


    void GeneratePoints()
    {
        // The cast truncates: a span of 7.8 gives 8 points, at offsets 0 to 7 from the right
        // marker.
        for (int i = 0; i < (int)dist; i++)
        {
            Vector3 pos = firewallRight.position + (dir * i);

            RaycastHit hit = new RaycastHit();

            /* check for ground */

            if (Physics.Raycast(pos, -Vector3.up, out hit))
            {
                // Subtracting hit.distance puts the point on the surface below. Points with no
                // ground beneath them use the one-argument overload at the raw position.
                effectBehaviour.AddEmissionPoint(new Vector3(pos.x, pos.y - hit.distance, pos.z), moveForwardTime);
            }
            else
            {
                effectBehaviour.AddEmissionPoint(pos);
            }
        }

        Invoke("MoveForward", moveForwardTime);
    }


    void MoveForward()
    {
        print("moving forward");

        // Each marker moves one unit along its remaining offset to its end marker. Once it reaches
        // the end marker, the offset normalises to zero and the marker stays put.
        firewallLeft.position = firewallLeft.position + (firewallEndLeft.position - firewallLeft.position).normalized;
        firewallRight.position = firewallRight.position + (firewallEndRight.position - firewallRight.position).normalized;

        GeneratePoints();
    }
}
