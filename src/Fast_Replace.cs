/*
 * Saves the object's position and rotation in Start, and Replace puts both back; before Start has
 * run, Replace moves the object to zero.
 */
using UnityEngine;

public class Fast_Replace : MonoBehaviour
{
    Vector3 pos;
    Quaternion rot;

    void Start()
    {
        pos = transform.position;
        rot = transform.rotation;
    }
    public void Replace()
    {
        transform.position = pos;
        transform.rotation = rot;
    }
}
