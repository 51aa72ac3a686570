/*
 * Runs one enemy. It counts shots against its health, and once health falls below zero it plays
 * one of two death sounds, destroys itself and adds score and time. Each frame it also moves
 * toward its assigned destination until it overshoots, and spawned copies remove themselves after
 * a fixed number of frames.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class Ennemy : MonoBehaviour
{
    public int healthbase = 1;
    public int health = 1;
    [Header("Rewards")]
    public int gainScore;
    public float gainTimer;
    public int differencebetweenhealth;

    public AudioSource Shot;
    public AudioSource Death1;
    public AudioSource Death2;

    /// <summary>
    /// Shared by all enemies and assigned in ScoreManagement's Awake.
    /// </summary>
    public static ScoreManagement scoreScript;
    Timer timerScript;

    //deplacement
    public Transform destination;
    public Vector3 direction;
    private bool isinitialise;
    public int distance;
    public bool enable;

    public int delay;
    public bool activate;
    // Start is called before the first frame update
    void Start()
    {
        isinitialise = false;
        timerScript = FindObjectOfType<Timer>();
    }

    // Update is called once per frame
    void Update()
    {
        print(scoreScript == null);
        delay = delay + 1;
        differencebetweenhealth = healthbase - health;
        // With health starting at 1, the first shot leaves 0 and only the second, leaving -1,
        // kills.
        if (health < 0) {
            // Integer Range excludes the upper bound, so rdm is 1 or 2.
            int rdm = UnityEngine.Random.Range(1, 3);
            if (rdm == 1)
            {
                Death1.Play();
                // Destroy takes effect at the end of the frame, so the reward lines below still
                // run.
                Destroy(this.gameObject);
                scoreScript.Score = scoreScript.Score + gainScore;
                timerScript.timeValue = timerScript.timeValue + gainTimer;
            }
            else if (rdm == 2)
            {
                Death2.Play();
                Destroy(this.gameObject);
                scoreScript.Score = scoreScript.Score + gainScore;
                timerScript.timeValue = timerScript.timeValue + gainTimer;
            }
        }

        if (destination != null)
        {
            if (!isinitialise)
            {
                // Moving by the full offset per second reaches the target in about one second.
                direction = destination.transform.position - this.transform.position;
                distance = (int)(destination.transform.position.x - this.transform.position.x);
                if(distance < 0)
                {
                    distance *= -1;
                }
                enable = true;
                isinitialise = true;
            }
            if (this.transform.position != destination.transform.position && enable == true )
            {
                int lastdistance = distance;
                gameObject.transform.Translate(direction * Time.deltaTime, Space.World);
                                distance = (int)(destination.transform.position.x - this.transform.position.x);
                if (distance < 0)
                {
                    distance *= -1;
                }
                // A growing x gap means the enemy has passed the target, so movement stops; for
                // example, a gap of 3 followed by 5 disables it.
                if (lastdistance < distance)
                {
                    enable = false;
                }
            }
            
        }
        // delay counts frames, not seconds; the spawner sets activate on the clones it creates.
        if (delay >= 6000 && activate == true)
        {
            Destroy(this.gameObject);
        }
    }

    public void ShootEnnemy(string text)
    {
        Shot.Play();
        health = health - 1;
    }
}
