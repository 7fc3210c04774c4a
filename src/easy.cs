/*
 * Holds a score, reached through the static me that Awake sets.
 */
using UnityEngine;

public class easy : MonoBehaviour
{
    public static easy me;
    public int score;

    private void Awake()
    {
        me = this;
    }
}
