using UnityEngine;

public class MazeScript : MonoBehaviour
{
    private int path = -1;

	/// <summary>
	/// The path is picked from the first child's array length, so every child must have a MazeChoke
	/// with an array at least that long.
	/// </summary>
	void Start () 
    {
        foreach (Transform choke in transform) //Which choke point are we toying with
        {
            MazeChoke mazechoke = choke.GetComponent<MazeChoke>();

            if (path == -1)
            {
                path = Random.Range(0, mazechoke.DisabledForPath.Length); //Pick a path for this playthrough
            }

            /***** This is the shit that gets rid of the firest ******/

            if (mazechoke.DisabledForPath[path])
            {
                Destroy(mazechoke.gameObject);
            }
            else
            {
                RemoveFires(choke);
            }

        }
    }

    /// <summary>
    /// Only direct children named exactly "Fire Medium" or "Fire Small" are hidden.
    /// </summary>
    void RemoveFires(Transform choke) //Pill out the fires that aren't on our path
    {
        foreach (Transform child in choke) 
        {
            if (child.name == "Fire Medium" || child.name == "Fire Small")
            {
                child.gameObject.SetActive(false);
            }
        }
    }
}
