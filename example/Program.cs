// Plays the engine's part: the scene, then per input line frames, physics events or buttons.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Program
{
    /// <summary>
    /// Creates a GameObject with the given name and tag at (x, 0, z) and returns its new Collider,
    /// which is the handle that touch commands and the goals use.
    /// </summary>
    static Collider Make(string name, string tag, float x, float z) => new GameObject(name) { tag = tag, transform = { position = new Vector3(x, 0, z) } }.AddComponent<Collider>();
    static void Player(string name, int team, string tag, float x, float z)
    {
        GameObject g = Make(name, tag, x, z).gameObject;
        g.AddComponent<Basic_anim>().team = team;
        g.AddComponent<Fast_Replace>();
    }
    /// <summary>
    /// Must run before Run. It clears the static scene list so that Find and Step see only these
    /// objects, and it wires the ball into sport.me, which Run reads.
    /// </summary>
    public static Ballon Scene()
    {
        GameObject.scene.Clear();
        // AddComponent calls Awake at once, so easy.me and sport.me are set here.
        new GameObject("easy").AddComponent<easy>();
        new GameObject("sport").AddComponent<sport>();
        Make("ground", "Ground", 0, 0);
        Make("zone", "but", 0, 18);
        Make("out", "out", 15, 0);
        Player("p1", 0, "Player", 2, 5);
        Player("p2", 0, "Player", -4, -6);
        Player("e1", 1, "GameController", 0, 10);
        GameObject g = new GameObject("ball");
        g.AddComponent<Rigidbody>();
        Ballon b = g.AddComponent<Ballon>();
        b.wait_for_start = 1;
        b.start_boost = 3;
        // b1 and b2 are the goals, 20 units each way along z; sport.but sends the ball toward
        // whichever one is nearer.
        b.b1 = Make("b1", null, 0, 20);
        b.b2 = Make("b2", null, 0, -20);
        b.T1 = new GameObject("T1").AddComponent<Text>();
        b.T2 = new GameObject("T2").AddComponent<Text>();
        b.Image_But = new GameObject("Image_But") { activeSelf = false };
        b.Son_Hit = g.AddComponent<AudioSource>();
        b.Son_Goal = g.AddComponent<AudioSource>();
        b.partile = g.AddComponent<ParticleSystem>();
        b.action_resest = new UnityEvent();
        sport.me.ballon = b;
        return b;
    }
    public static void Run(string line)
    {
        string[] w = line.Split(' ');
        Ballon b = sport.me.ballon;
        if (w[0] == "wait")
        {
            // Each second is fifty frames of 0.02 s, so wait 0.9 gives 45 Step calls and wait 1.5
            // gives 75.
            for (int i = (int)Math.Round(float.Parse(w[1]) * 50); i > 0; i--)
            {
                MonoBehaviour.Step(0.02f);
            }
        }
        if (w[0] == "touch")
        {
            // An unknown name makes Find return null, and GetComponent then throws.
            b.OnTriggerEnter(GameObject.Find(w[1]).GetComponent<Collider>());
        }
        if (w[0] == "hit")
        {
            Vector3 n = new Vector3(float.Parse(w[2]), float.Parse(w[3]), float.Parse(w[4]));
            b.OnCollisionEnter(new Collision { transform = GameObject.Find(w[1]).transform, contacts = new[] { new ContactPoint { normal = n } } });
        }
        if (w[0] == "shoot")
        {
            b.Shoot();
        }
        if (w[0] == "pass")
        {
            b.Pass();
        }
    }
    public static void Main()
    {
        Ballon b = Scene();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
            // After every command, prints the position, the direction, the followed object or '-',
            // the T1:T2 texts, the score and whether Image_But shows.
            Console.WriteLine(b.transform.position + " " + b.direction + " " + (b.follow == null ? "-" : b.follow.name) + " " + b.T1.text + ":" + b.T2.text + " " + easy.me.score + " " + b.Image_But.activeSelf);
        }
    }
}
