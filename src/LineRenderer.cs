/*
 * Each frame it moves to the pit's local position and spins its first child around itself at 400
 * degrees per second.
 */
using UnityEngine;

public class LineRenderer : MonoBehaviour
{
    public GameObject pitForRotateAround;
    private Vector3 newPos;

    private void Update()
    {
        if (pitForRotateAround != null)
        {
            transform.localPosition = pitForRotateAround.transform.localPosition;
        }
        transform.GetChild(0).transform.RotateAround(transform.position, Vector3.up, 400 * Time.deltaTime);
    }
}
