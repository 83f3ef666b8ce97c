/*
 * Drives the enemy's NavMesh movement and animation each frame from flags other scripts set.
 * Without a watched player it loops through waypoints at speed 5, and with one it chases at speed
 * 10. isAttacking pauses a living enemy for a two-second attack until StopNav resumes it. When
 * health reaches zero, the death runs once and ZombieDestroy later releases the bonus.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityEngine.Events;

public class ZombieCtrl : MonoBehaviour {

	private Animator Z_Animator;

	public float health;
	public bool death;
	private bool isNowAttacking;
	public ParticleSystem blood;
	public bool isWatchingPlayer;
	public bool isAttacking;
	public GameObject player;
	[HideInInspector]
	public NavMeshAgent navMeshAgent;

	public Transform[] wayPoints;
	private int nextWayPoint = 0;

	// bool of boss or not
	public bool isBoss;
	// obj of bonus when the zombie die
	public GameObject BonusObj;

	bool isAlive = true;

	void Start()
	{
		Z_Animator = GetComponent<Animator> ();
		navMeshAgent = GetComponent <NavMeshAgent> ();

		BonusObj.SetActive (false);

		player = GameObject.FindWithTag ("Player1");

		if (!isBoss) {
			// Non-boss enemies start at a random waypoint, while a boss starts at index 0.
			nextWayPoint = Random.Range (0, wayPoints.Length);
		}
	}

	void Update()
	{
		if (health <= 0)
		{
			death = true;
		}
			
		// isAlive makes the death trigger, blood and delayed destroy run once, although death
		// stays true.
		if (death && isAlive == true) 
		{
			Z_Animator.SetTrigger ("Death");
			blood.Play ();
			navMeshAgent.isStopped = true;
			Invoke ("ZombieDestroy", 2f);

			isAlive = false;
		}

		if (player == null) {

			isWatchingPlayer = false;
			isNowAttacking = false;
			isAttacking = false;
			navMeshAgent.isStopped = !isAlive;

		}

		//아무도보지않으면
		if (!isWatchingPlayer) {

			navMeshAgent.speed = 5f; 
			Z_Animator.SetFloat ("Speed", 1f); 

			navMeshAgent.destination = wayPoints [nextWayPoint].position; //매 프레임 마다 대상이 되는 위치 transform으로 설정

		} 
		//만약 누군가를 보는거라면
		else if (player != null) { 

			navMeshAgent.destination = player.transform.position;  
			navMeshAgent.speed = 10f; 
			Z_Animator.SetFloat ("Speed", 2f);
		} 

		else { 
			navMeshAgent.speed = 5f; 
			Z_Animator.SetFloat ("Speed", 1f); 

			navMeshAgent.destination = wayPoints [nextWayPoint].position; //매 프레임 마다 대상이 되는 위치 transform으로 설정
		}

		// isNowAttacking blocks a new attack until StopNav clears it two seconds later.
		if (isAttacking && !isNowAttacking && isAlive) 
		{
			isNowAttacking = true;

			navMeshAgent.isStopped = true;
			Invoke ("StopNav", 2f);

			Z_Animator.SetTrigger ("Attack");
		}

		if (navMeshAgent.remainingDistance <= navMeshAgent.stoppingDistance) 
		{ 
			// This also runs while chasing. With 4 waypoints, index 3 wraps to (3+1)%4 = 0.
			nextWayPoint = (nextWayPoint + 1) % wayPoints.Length;
		}
	}

	public void ZombieHitted(float damage)
	{
		Z_Animator.SetTrigger ("Hitted");

		health -= damage;
	}

	void ZombieDestroy()
	{
		// Unparenting keeps the bonus object from being destroyed along with this enemy.
		BonusObj.transform.parent = null;
		BonusObj.SetActive (true);
		Destroy (this.gameObject);

	}

	void StopNav()
	{
		isNowAttacking = false;
		navMeshAgent.isStopped = !isAlive;
	}
}
