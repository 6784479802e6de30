/*
 * Runs one NavMesh zombie that scales its health by the stored difficulty and walks to the nearer
 * of the first two "TargetPoint" objects. While the inherited Attcking flag is set, it faces the
 * player and drains player health. Start launches two endless coroutines: navigation picks a
 * destination once a second, and checkAttack handles facing, animation and damage every 0.1 s.
 * Hits arrive through HealthReduce, and Update turns zero health into a single EnemyDead call. The
 * Animator integer "Anim" is shared state: 1 is set while attacking, 0 when not, and 2 on hits and
 * death, which neither loop overwrites.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;

public class EnemyZombie : Enemy {

    Transform Goal;

    NavMeshAgent agent;
    Animator ZombieAnim;
    public bool isfollowpath;

    Transform Player;

    GameObject[] targetpoints;


    public GameObject health;



    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        ZombieAnim = GetComponent<Animator>();

        // At least one tagged object is needed for the random pick below. navigation later reads
        // indices 0 and 1, so it needs two.
        targetpoints = GameObject.FindGameObjectsWithTag("TargetPoint");
        Player = targetpoints[Random.Range(0, targetpoints.Length)].transform;
        StartCoroutine(checkAttack());
        StartCoroutine(navigation());
        // Difficulty multiplies maxHealth: level 0 keeps it, 1 doubles it, 2 and 3 give ×3 and ×4,
        // and any other value gives ×5. For example, maxHealth 10 at level 2 becomes 30, and
        // healthValue starts full.
        if (PlayerPrefs.GetInt("DiffLevel") == 0)
        {
            maxHealth = maxHealth;
        }
        else if (PlayerPrefs.GetInt("DiffLevel") == 1)
        {
            maxHealth = (maxHealth * 2);
        }
        else if (PlayerPrefs.GetInt("DiffLevel") == 2)
        {
            maxHealth = (maxHealth * 3);
        }
        else if (PlayerPrefs.GetInt("DiffLevel") == 3)
        {
            maxHealth = (maxHealth * 4);
        }
        else
        {
            maxHealth = (maxHealth * 5);
        }
        healthValue = maxHealth;
    }

    // Update is called once per frame
    void Update()
    {
        // The isdead check makes EnemyDead run only once, even though health stays at or below
        // zero on later frames.
        if (healthValue <= 0 && !isdead)
        {
            print("playerDied");
            EnemyDead();

        }



    }

    IEnumerator navigation()
    {
        while (true)
        {


            if (isfollowpath == false)
            {
                // Only the first two target points are compared. A tie picks index 0.
                if (Vector3.Distance(transform.position, targetpoints[0].transform.position) > Vector3.Distance(transform.position, targetpoints[1].transform.position))
                {
                    Player = targetpoints[1].transform;
                }
                else {
                    Player = targetpoints[0].transform;
                }


                agent.destination = Player.position;



            }

            yield return new WaitForSeconds(1);
        }
    }

    IEnumerator checkAttack()
    {
        while (true)
        {

            if (!isdead)
            {
                if (Attcking)
                {
                    // The player position is flattened to the zombie's own height, so LookAt turns
                    // it only about the vertical axis.
                    Vector3 targetPostition = new Vector3(GameObject.FindGameObjectWithTag("Player").transform.position.x,
                                                              this.transform.position.y,
                                                              GameObject.FindGameObjectWithTag("Player").transform.position.z);


                    this.transform.LookAt(targetPostition);
                    // Anim is set to 1 only if it is not already 1 or 2 and the level is still
                    // running, so the animator is not reset every tick.
                    if (ZombieAnim.GetInteger("Anim") != 1 && !GameManager.instance.islevelFail && !GameManager.instance.islevelCompleted && ZombieAnim.GetInteger("Anim") != 2)
                    {
                        ZombieAnim.SetInteger("Anim", 1);

                    }
                    // Damage is one point per 0.1 s tick, up to 10 per second. It applies only
                    // while the car is under speed 5, no shield is on and no help popup is open.
                    if (PlayerController.instance.health > 0 &&RCC_CarControllerV3.instance.speed<5&& !PlayerController.instance.isShieldEnabled && !GameManager.instance.popUpEnabled)
                    {
                        PlayerController.instance.health--;
                        if (Ztype == ZombieType.DeformZ)
                        {
                            // The deform point passed to the car is 2 units above the zombie.
                            Vector3 pos = new Vector3(this.transform.position.x, this.transform.position.y + 2f, this.transform.position.z);
                            RCC_CarControllerV3.instance.DeformtEST(pos, this.transform);
                        }
                    }






                }
                else
                {
                    // When not attacking, the animation returns to 0 unless the zombie is in state
                    // 2.
                    if (ZombieAnim.GetInteger("Anim") != 0 && ZombieAnim.GetInteger("Anim") != 2)
                    {
                        ZombieAnim.SetInteger("Anim", 0);

                    }
                }
            }

            yield return new WaitForSeconds(0.1f);
        }
    }



    public void AttackAnim()
    {
		


    }
    /// <summary>
    /// Death freezes the agent and sets Anim to 2. It awards 500 coins on a new level or 50 on a
    /// replayed one. It increments TargetCompleted, which GameManager compares with levelTarget.
    /// </summary>
    public void EnemyDead()
    {
        isdead = true;
        agent.speed = 0;
        ZombieAnim.SetInteger("Anim", 2);
        if (PlayerController.instance.isDiffuseEnable)
        {
            PlayerController.instance.isDiffuseEnable = false;
        }
        if (!GameManager.instance.levelAlreadyPlayed)
        {
            GameManager.instance.Coins += 500;
        }
        else
        {
            GameManager.instance.Coins += 50;
        }
        GameManager.instance.TargetCompleted++;
        // Destruction is delayed 5 seconds, and the coroutines end with the object.
        Destroy(this.gameObject, 5);


    }

    /// <summary>
    /// Every hit stops the agent and plays state 2. Health drops only if the car is faster than 10.
    /// The loss equals the SelectedCar number, plus one when upgraded. For example, health 30 with
    /// car 3 upgraded becomes 26, while health 3 with car 3 goes straight to 0.
    /// </summary>
    public override void HealthReduce()

    {
        print("collision");
        agent.speed = 0;
        ZombieAnim.SetInteger("Anim", 2);
        if (healthValue > 0 && RCC_CarControllerV3.instance.speed > 10)
        {
            if (healthValue > PlayerPrefs.GetInt("SelectedCar"))
            {
                if (!PlayerController.instance.isUpgraded)
                {
                    healthValue -= PlayerPrefs.GetInt("SelectedCar");
                }
                else
                {
                    healthValue -= (PlayerPrefs.GetInt("SelectedCar")+1);
                }
            }
            else {
                healthValue = 0;
            }
            // The bar's x scale is the remaining fraction of maxHealth.
            health.transform.localScale = new Vector3(healthValue / maxHealth, 1, 1);
        }
        // A surviving zombie resumes after one second. A dead one is left for Update to finish on
        // the next frame.
        if ((healthValue > 0))
        {
            Invoke("Rebirth", 1);
            

        }
    }
    public void Rebirth()
    {
        agent.speed = 2f;
        ZombieAnim.SetInteger("Anim", 0);
    }
}
