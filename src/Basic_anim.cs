/*
 * Marks a player with its team number; the console scene gives p1 and p2 team 0 and e1 team 1.
 */
using UnityEngine;

public class Basic_anim : MonoBehaviour
{
    public int team;
}
