/*
 * Enemy behaviour that runs each frame in Update and branches on enemyType. A Sniper aims and
 * fires while the player is within alertRangeSniper. A Patrolling enemy walks its waypoints with
 * the NavMeshAgent, halts and fires when the player comes within alertRange, and resumes three
 * seconds after the player leaves. A Static enemy fires while the player is in range and heads for
 * coverPoint once the player leaves. Firing is the ShootPlayer coroutine, which restarts itself
 * after each shot, so only StopAllCoroutines ends it; the shoot flag keeps a second chain from
 * starting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class NewEnemy : MonoBehaviour
{
    public enum EnemyCurrentState
    {
        Idle,
        Moving,
        Alert
    }

    /// <summary>
    /// Selects which branch of Update runs and what InitEnemy sets up.
    /// </summary>
    [SerializeField] EnemyType enemyType;

    /// <summary>
    /// Written to the animator's "MoveVelocity" float at start and when a Static enemy reaches
    /// cover; other states write 2 (shooting), 3 (patrolling) or 4 (moving to cover).
    /// </summary>
    [SerializeField] int idleAnimIndex;
    [SerializeField] WayPointsContainer wayPoints;

    /// <summary>
    /// Bounds in seconds for the random delay between shots; the int Random.Range excludes the
    /// maximum, so 2 and 5 give a delay of 2, 3 or 4.
    /// </summary>
    [SerializeField] int minOffset;
    [SerializeField] int maxOffset;
    [SerializeField] int clipSize;
    [SerializeField] int weaponDamage;

    [SerializeField] float shootForce = 3000;
    /// <summary>
    /// Engage distance for Patrolling and Static enemies, also checked by AlertedBySurrounding;
    /// Snipers use alertRangeSniper instead.
    /// </summary>
    float alertRange = 25;
    /// <summary>
    /// Each axis of the aim offset is drawn from ±5 and divided by 100, so a shot strays at most
    /// 0.05 units per axis.
    /// </summary>
    float shootSpread = 5;
    float alertRangeSniper = 35;

    [SerializeField] GameObject projectile;
    [SerializeField] GameObject shootFX;
    [SerializeField] AudioClip soundShoot;
    /// <summary>
    /// Destination a Static enemy runs to once alerted by its surroundings; when unset, the enemy
    /// stays put.
    /// </summary>
    [SerializeField] Transform coverPoint;

    AudioSource audio;

    /// <summary>
    /// Projectile spawn point; without it, shots start one unit above the enemy's origin.
    /// </summary>
    public Transform MuzzlePoint;
    float lastShotTime = 0;
    Transform Target;
    Vector3 moveDirection = Vector3.zero;
    Vector3 movePosition;
    Animator anim;

    NavMeshAgent agent;
    [SerializeField] bool isAlerted;

    /// <summary>
    /// True while a ShootPlayer chain is meant to be running; every branch checks it before
    /// starting another.
    /// </summary>
    bool shoot;
    /// <summary>
    /// Once set, a Sniper keeps aiming and firing even out of range, because the out-of-range check
    /// only clears isAlerted.
    /// </summary>
    bool isAlertedBySurrounding;
    /// <summary>
    /// Set when a Static enemy heads for cover; it blocks that enemy's in-range and out-of-range
    /// shooting checks.
    /// </summary>
    bool isMoving;

    Transform targetPoint;
    int wayPointIndex;

    Quaternion _lookRotation;
    Vector3 _direction;

    void Start()
    {
        anim = GetComponent<Animator>();
        anim.SetFloat("MoveVelocity", idleAnimIndex);
        agent = GetComponent<NavMeshAgent>();
        audio = GetComponent<AudioSource>();
        InitEnemy();
        // The player must carry the "Player" tag before Start runs, since every Update branch
        // reads Target.
        Target = GameObject.FindWithTag("Player").transform;
    }

    void Update()
    {
        if (enemyType.Equals(EnemyType.Sniper))
        {
            if (GetDistanceFromPoint(Target.position) <= alertRangeSniper && !isAlerted && !isAlertedBySurrounding)
            {
                isAlerted = true;
            }

            // Leaving range stops the self-rescheduling ShootPlayer loop and clears shoot, so firing
            // resumes once the player is back in range.
            if (GetDistanceFromPoint(Target.position) >= alertRangeSniper && isAlerted)
            {
                StopAllCoroutines();
                isAlerted = false;
                shoot = false;
            }
            if (isAlerted || isAlertedBySurrounding)
            {
                _direction = (Target.position - transform.position).normalized;
                _lookRotation = Quaternion.LookRotation(_direction);
                // Slerp by deltaTime × 10 closes part of the remaining angle each frame; at 60 fps
                // that is about a sixth.
                transform.rotation = Quaternion.Slerp(transform.rotation, _lookRotation, Time.deltaTime * 10);
                if (!shoot)
                {
                    shoot = true;
                    StartCoroutine(ShootPlayer(Random.Range(minOffset, maxOffset)));
                }
            }
        }
        if (enemyType.Equals(EnemyType.Patrolling))
        {
            if (!isAlerted)
            {
                if (targetPoint)
                {
                    anim.SetFloat("MoveVelocity", 3);
                    agent.SetDestination(targetPoint.position);
                }
                // Within 0.4 units of the current waypoint, the patrol advances to the next one.
                if (agent.remainingDistance <= .4f)
                {
                    SetTargetPoint(GetNextWayPoint());
                }
            }
            else
            {
                _direction = (Target.position - transform.position).normalized;
                _lookRotation = Quaternion.LookRotation(_direction);
                transform.rotation = Quaternion.Slerp(transform.rotation, _lookRotation, Time.deltaTime * 10);
            }
            // Entering range cancels a pending return to patrol, stops the agent and begins shooting
            // after one second; shoot keeps this from firing again each frame.
            if (GetDistanceFromPoint(Target.position) <= alertRange && !shoot)
            {
                StopAllCoroutines();
                shoot = true;
                isAlerted = true;
                agent.isStopped = true;
                StartCoroutine(ShootPlayer(1));
            }

            // The three-second timer in AgainInPatrollingForm is cancelled by the
            // StopAllCoroutines above if the player re-enters first.
            if (GetDistanceFromPoint(Target.position) > alertRange && shoot)
            {
                shoot = false;
                StopAllCoroutines();
                StartCoroutine(AgainInPatrollingForm(3));
            }
        }
        else if (enemyType.Equals(EnemyType.Static))
        {
            if (isAlerted && shoot)
            {
                _direction = (Target.position - transform.position).normalized;
                _lookRotation = Quaternion.LookRotation(_direction);
                transform.rotation = Quaternion.Slerp(transform.rotation, _lookRotation, Time.deltaTime * 10);
            }
            // isMoving stops a Static enemy that is heading for cover from re-engaging.
            if (GetDistanceFromPoint(Target.position) <= alertRange && !shoot && !isMoving)
            {
                isAlerted = true;
                shoot = true;
                StartCoroutine(ShootPlayer(1));
            }
            if (GetDistanceFromPoint(Target.position) > alertRange && shoot && !isMoving)
            {
                StopAllCoroutines();
                isAlerted = false;
                shoot = false;
                // The player is beyond alertRange here, so AlertedBySurrounding's distance check
                // passes and the enemy starts moving to cover.
                AlertedBySurrounding();
            }
            // Runs every frame while the Static enemy is moving, re-issuing the destination at
            // speed 2.5 until IsDestinationReached reports arrival.
            if (coverPoint && isAlertedBySurrounding && isMoving)
            {
                anim.SetFloat("MoveVelocity", 4);
                agent.speed = 2.5f;
                agent.SetDestination(coverPoint.position);
                if (IsDestinationReached())
                {
                    anim.SetFloat("MoveVelocity", idleAnimIndex);
                    agent.isStopped = true;
                }
            }
        }
    }

    /// <summary>
    /// Ends a Patrolling enemy's alert after the delay, which lets the waypoint branch of Update
    /// run again.
    /// </summary>
    IEnumerator AgainInPatrollingForm(int sec)
    {
        yield return new WaitForSeconds(sec);
        isAlerted = false;
        agent.isStopped = false;
    }

    float GetDistanceFromPoint(Vector3 pos)
    {
        return Vector3.Distance(transform.position, pos);
    }

    int count = 0;

    /// <summary>
    /// count is kept across calls, so arrival within one unit is reported from the third call on.
    /// </summary>
    bool IsDestinationReached()
    {
        bool b = false;
        if (agent.remainingDistance <= 1f && count > 1)
        {
            b = true;
        }
        else
        {
            b = false;
        }
        count++;
        return b;
    }

    /// <summary>
    /// A Patrolling enemy needs wayPoints with at least one entry; the other types need no setup.
    /// </summary>
    void InitEnemy()
    {
        switch (enemyType)
        {
            case EnemyType.Static:
                break;
            case EnemyType.Patrolling:
                wayPointIndex = 0;
                SetTargetPoint(wayPoints.waypoints[wayPointIndex]);
                break;
            case EnemyType.Sniper:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Only sets the flag; Update then reacts, so a Sniper starts firing and a Patrolling enemy
    /// stops walking and turns to the player.
    /// </summary>
    public void SetIsAlertedStatus(bool val)
    {
        isAlerted = val;
    }

    /// <summary>
    /// Each run sets the shooting animation, waits, fires once, then starts a fresh copy with a
    /// random delay.
    /// </summary>
    IEnumerator ShootPlayer(int sec)
    {
        anim.SetFloat("MoveVelocity", 2);
        yield return new WaitForSeconds(sec);

        anim.SetTrigger("Shoot");

        Vector3 spread = new Vector3(Random.Range(-shootSpread, shootSpread),
                            Random.Range(-shootSpread, shootSpread),
                            Random.Range(-shootSpread, shootSpread)) / 100.0f;
        // Aims one unit below the player's position plus spread, measured from the enemy's origin
        // rather than from the muzzle.
        Vector3 dir = Target.position + spread - Vector3.up * 1 - transform.position;
        Vector3 posShot = transform.position + Vector3.up;

        if (MuzzlePoint)
        {
            posShot = MuzzlePoint.transform.position;
        } 
        shootTarget(posShot, dir.normalized);
        movePosition = transform.position;
        moveDirection = Vector3.zero;
        lastShotTime = Time.time;
        StartCoroutine(ShootPlayer(Random.Range(minOffset, maxOffset)));
    }

    /// <summary>
    /// The projectile prefab must carry an EnemyBullet component; bullets are destroyed after 3 s
    /// and muzzle effects after 2 s, and the sound only plays when a projectile spawns.
    /// </summary>
    void shootTarget(Vector3 position, Vector3 direction)
    {
        if (projectile)
        {
            GameObject clone = Instantiate(projectile, position, transform.rotation);
            clone.GetComponent<EnemyBullet>().SetDamageBullet(weaponDamage);
            clone.transform.forward = direction;
            Rigidbody rig = clone.GetComponent<Rigidbody>();
            if (rig)
            {
                rig.AddForce(direction * shootForce, ForceMode.Impulse);
            }
            Destroy(clone, 3);

            if (audio && soundShoot)
            {
                audio.PlayOneShot(soundShoot);
            }
        }
        if (shootFX)
        {
            GameObject clone = Instantiate(shootFX, position, Quaternion.identity);
            clone.transform.forward = direction;
            Destroy(clone, 2);
        }
    }

    void SetTargetPoint(Transform point)
    {
        targetPoint = point;
    }

    /// <summary>
    /// Steps through the list and wraps; with three waypoints the order is 0, 1, 2, 0.
    /// </summary>
    Transform GetNextWayPoint()
    {
        if (wayPointIndex < wayPoints.waypoints.Count - 1)
        {
            wayPointIndex++;
        }
        else
        {
            wayPointIndex = 0;
        }
        return wayPoints.waypoints[wayPointIndex];
    }

    /// <summary>
    /// Sends the enemy to cover only when the player is at least alertRange away; a Sniper is
    /// flagged as alerted whatever the distance.
    /// </summary>
    public void AlertedBySurrounding()
    {
        if (GetDistanceFromPoint(Target.position) >= alertRange)
        {
            StopAllCoroutines();
            shoot = false;
            isAlertedBySurrounding = true;
            isMoving = true;
            SetTargetPoint(coverPoint);
        }

        if (enemyType.Equals(EnemyType.Sniper))
        {
            isAlertedBySurrounding = true;
        }
    }
}
