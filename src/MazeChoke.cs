using UnityEngine;

public class MazeChoke : MonoBehaviour
{
    public bool dynamic;

    /// <summary>
    /// The length sets how many paths exist; true means this choke point is removed on that path.
    /// </summary>
    public bool[] DisabledForPath; //The number of bools is how many different paths you can possibly take

}
