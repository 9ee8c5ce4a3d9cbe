using UnityEngine;

public class Map : MonoBehaviour
{
    // Exit direction in grid units; on the prefab, for a tile entered heading +z (0,1).
    public Vector2 outMapVec = new Vector2(0, 1);
    public bool easy;
    public bool medium;
    public bool hard;

    // Turns the tile so that it is entered heading forwardVector; at random it is driven the
    // other way round (in through its exit, out through its back). outMapVec becomes the world exit.
    public void ChooseRotateRandom(Vector2 forwardVector)
    {
        Vector2 inVec = new Vector2(0, 1);
        Vector2 outVec = outMapVec;
        if (Random.Range(0, 2) == 1)
        {
            inVec = -outMapVec;
            outVec = new Vector2(0, -1);
        }
        float angle = Yaw(forwardVector) - Yaw(inVec);
        transform.eulerAngles = new Vector3(0, angle, 0);
        Vector3 o = Quaternion.Euler(0, angle, 0) * new Vector3(outVec.x, 0, outVec.y);
        outMapVec = new Vector2(Mathf.Round(o.x), Mathf.Round(o.z));
    }

    static float Yaw(Vector2 v)
    {
        return Mathf.Atan2(v.x, v.y) * Mathf.Rad2Deg;
    }
}
