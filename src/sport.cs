using UnityEngine;

public class sport : MonoBehaviour
{
    public static sport me;
    public Basic_anim controler, pp;
    public Ballon ballon;

    private void Awake()
    {
        me = this;
    }
    // The ball reached a goal zone: it is sent on into the nearer goal.
    public void but(string name)
    {
        Vector3 P = ballon.transform.position;
        Collider B = (ballon.b1.transform.position - P).magnitude < (ballon.b2.transform.position - P).magnitude ? ballon.b1 : ballon.b2;
        ballon.follow = null;
        ballon.direction = (B.transform.position - P).normalized;
    }
    public void resest()
    {
        ballon.restart();
    }
}
