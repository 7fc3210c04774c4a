/*
 * Runs the ball of a two-team match. After an initial delay, it sets its Rigidbody velocity every
 * frame, either along a stored direction or toward the player holding it. Trigger contacts score
 * goals, hand possession between players and call into sport.me, while collisions bounce the ball
 * off the ground and bend it toward a goal. Shoot and Pass release the ball with a new direction.
 * Reset and restart return it to its starting pose and keep it idle for wait_for_start seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;

public class Ballon : MonoBehaviour
{
    public float speed = 5;
    public float wait_for_start;
    public GameObject follow;
    public Vector3 off;
    public Vector3 velo;
    public Rigidbody rig;
    public Text T1, T2;
    public int Last_hit;
    public GameObject Image_But;
    public AudioSource Son_Hit, Son_Goal;
    public GameObject bot;
    /// <summary>
    /// Captured once in Start and reused by every restart.
    /// </summary>
    Vector3 start_pos;
    Quaternion start_rot;
    public Vector3 direction;
    public bool ready;
    /// <summary>
    /// Multiplier on the final velocity. It is set to start_boost on shots and player hits, then
    /// eased back toward 1 at 60 units per second, so a start_boost of 3 decays in about 0.033 s.
    /// </summary>
    public float boost;
    public float start_boost;


    /// <summary>
    /// Signed yaw in degrees from the ball's forward to each goal, refreshed in Update and read
    /// here only by the collision logs.
    /// </summary>
    public float angle1, angle2;
    public UnityEvent action_resest;

    public ParticleSystem partile;

    public Collider b1, b2;

    public int scor1, scor2;

    public GameObject instance_When_Goal;

    public Vector3 avgnormal;

    private void Awake()
    {
        rig = gameObject.GetComponent<Rigidbody>();
    }
    /// <summary>
    /// Runs as a coroutine, so the starting pose is recorded before the wait and movement stays off
    /// until ready is set.
    /// </summary>
    IEnumerator Start()
    {
        start_pos = transform.position;
        start_rot = transform.rotation;
        direction = transform.forward;
        yield return new WaitForSeconds(wait_for_start);
        ready = true;
    }
    public void Shoot()
    {
        if (follow != null)
        {
            // Team 0 shoots toward b1 and any other team toward b2.
            Collider B = follow.GetComponent<Basic_anim>().team == 0 ? b1 : b2;
            direction = (B.transform.position - transform.position).normalized;
            follow = null;
            boost = start_boost;
        }
    }

    public void Pass()
    {
        if (follow == null)
        {
            return;
        }
        int team = follow.GetComponent<Basic_anim>().team;
        Basic_anim P = null;
        // Picks the teammate nearest the ball, excluding the carrier. If there is none, the ball
        // stays attached.
        foreach (Basic_anim A in FindObjectsOfType<Basic_anim>())
        {
            if (A.gameObject != follow && A.team == team && (P == null || (A.transform.position - transform.position).magnitude < (P.transform.position - transform.position).magnitude))
            {
                P = A;
            }
        }
        if (P != null)
        {
            direction = (P.transform.position - transform.position).normalized;
            follow = null;
        }
    }

    void Update()
    {
        if (!ready)
        {
            return;
        }
        // Atan2(x, z) in local space gives 0 for a goal straight ahead and 90 for one directly to
        // the right.
        Vector3 Y = transform.InverseTransformPoint(b1.transform.position);
        angle1 = Mathf.Atan2(Y.x, Y.z) * Mathf.Rad2Deg;
        Y = transform.InverseTransformPoint(b2.transform.position);
        angle2 = Mathf.Atan2(Y.x, Y.z) * Mathf.Rad2Deg;
        boost = Mathf.MoveTowards(boost, 1, Time.deltaTime * 60);
        if (follow == null)
        {
            // A free ball moves at speed along direction, while a held ball chases its carrier at
            // a fixed 50 before boost.
            rig.velocity = direction * speed;
        } else
        {
            rig.velocity = (follow.transform.position - transform.position).normalized * 50;
        }
        // Applied after both branches, so shots and hits speed up both free and held movement.
        rig.velocity *= boost;
    }

    public void Reset()
    {
        action_resest.Invoke();
        Son_Goal.Play();
        Image_But.SetActive(true);
        Invoke("after", 0.5f);
        T1.text = scor1.ToString();
        T2.text = scor2.ToString();
        restart();
        // Undoes the mass added by each ground hit in OnCollisionEnter.
        rig.mass = 1;
        // Every Fast_Replace in the scene is asked to reposition alongside the ball.
        foreach (Fast_Replace A in FindObjectsOfType<Fast_Replace>())
        {
            A.Replace();
        }
    }

    public void after()
    {
        Image_But.SetActive(false);
    }

    public void restart()
    {
        transform.position = start_pos;
        transform.rotation = start_rot;
        rig.velocity = Vector3.zero;
        rig.angularVelocity = Vector3.zero;
        follow = null;
        direction = transform.forward;
        ready = false;
        // Invoke looks the method up by name, so renaming goreadytrue would leave the ball stuck
        // unready.
        Invoke("goreadytrue", wait_for_start);
    }
    public void goreadytrue()
    {
        ready = true;
    }
    /// <summary>
    /// Определяет куда отправлять мяч
    /// </summary>
    public void OnTriggerEnter(Collider Other)
    {
        Debug.Log("BALL OnTriggerEnter");
        // Entering b1 credits scor2, and entering b2 credits scor1. Reset then shows the new
        // totals.
        if (Other.transform == b1.transform)
        {
            if (instance_When_Goal != null)
            {
                Instantiate(instance_When_Goal, transform.position, transform.rotation);
            }


            scor2++;
            Reset();
            
            easy.me.score += Random.Range(1000, 2500);
        }
        if (Other.transform == b2.transform)
        {
            if (instance_When_Goal != null)
            {
                Instantiate(instance_When_Goal, transform.position, transform.rotation);
            }


            scor1++;
            Reset();
            
            easy.me.score += Random.Range(1000, 2500);
        }
        if (Other.tag == "but")
        {
            if (follow == null)
            {
                sport.me.but(Other.name);
            }
            if (follow != null)
            {
                //Проверяем на игрока
                if (follow.transform.position.z <2)
                {
                    if (follow.transform.position.z > -2)
                    {
                        sport.me.but(Other.name);
                    }
                }
            }
            
        }
        if (Other.tag == "out")
        {
            sport.me.resest();
        }
        // Any player takes a free ball, but a held ball changes hands only to a player of the
        // other team. A team-0 steal also updates sport.me.pp.
        if (Other.transform.gameObject.GetComponent<Basic_anim>() != null)
        {
            if (follow == null)
            {
                follow = Other.gameObject;
                sport.me.controler = Other.transform.gameObject.GetComponent<Basic_anim>();
            } else
            {
                if (follow.gameObject.GetComponent<Basic_anim>().team != Other.transform.gameObject.GetComponent<Basic_anim>().team)
                {
                    follow = Other.gameObject;
                    sport.me.controler = Other.transform.gameObject.GetComponent<Basic_anim>();
                    if (follow.gameObject.GetComponent<Basic_anim>().team == 0)
                    {
                        sport.me.pp = follow.gameObject.GetComponent<Basic_anim>();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Отражает мяч от стен
    /// </summary>
    public void OnCollisionEnter(Collision Other)
    {
        if (Son_Hit != null)
        {
            Son_Hit.pitch = Random.Range(0.9f, 1.1f);
            Son_Hit.volume = Random.Range(0.6f, 0.8f);
            Son_Hit.Play();
        }
        if (Other.transform.root.tag == "Ground")
        {
            // Mass rises by one per ground hit until the next Reset.
            rig.mass++;
            avgnormal = Vector3.zero;
            for (int contactIndex = 0; contactIndex <
                                      Other.contacts.Length; contactIndex++)
            {
                avgnormal += Other.contacts[contactIndex].normal;
            }

            avgnormal /= Other.contacts.Length;
            // The bounce uses only the first contact's normal. The averaged normal is stored in
            // avgnormal but not used for the bounce.
            direction = Vector3.Reflect(direction, Other.contacts[0].normal);
            partile.Emit(20);
        }
        if (Other.transform.root.tag == "Player" || Other.transform.root.tag == "GameController")
        {
            Debug.Log("BALL OnCollisionEnter " + Other.gameObject.name);
            Debug.Log("BALL OnCollisionEnter " + angle1);
            Debug.Log("BALL OnCollisionEnter " + angle2);
        
            Vector3 P = rig.velocity;
            // Dividing by 2.5 damps vertical speed after a player hit. For example, a y of 5
            // becomes 2.
            P.y /= 2.5f;
            rig.velocity = P;
            boost = start_boost;
            partile.Emit(20);
            
        }
        if (Other.transform.root.tag == "Player")
        {
            transform.LookAt(b1.transform);
            // Blends halfway between the current velocity and a same-speed velocity toward the
            // goal. With (10,0,0) and the goal along +z, the result is (5,0,5), a speed of about
            // 7.07.
            rig.velocity = Vector3.Lerp(rig.velocity, transform.forward * rig.velocity.magnitude, 0.5f);
            direction = rig.velocity.normalized;
            // Player-rooted hits aim at b1 and record 1, while GameController-rooted hits aim at
            // b2 and record 2.
            Last_hit = 1;
        }
        if (Other.transform.root.tag == "GameController")
        {
            transform.LookAt(b2.transform);
            rig.velocity = Vector3.Lerp(rig.velocity, transform.forward * rig.velocity.magnitude, 0.5f);
            direction = rig.velocity.normalized;
            Last_hit = 2;
        }
    }
}
