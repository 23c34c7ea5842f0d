/*
 * Runs one melee enemy as a state machine that chases the player over waypoints. Awake registers
 * for game notifications and finds the waypoint controller and the player. Start launches a
 * coroutine that refreshes the path and waypointPosition every 0.7 s. Each Update picks a state
 * from path length and distance to the player, then moves the enemy with smoothed steering. Damage
 * schedules a delayed Detonate that destroys the enemy and posts EnemyKilled. isGameOver freezes
 * Update entirely.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Enemy : MonoBehaviour {
	
public GameObject playerObj;

public bool sawPlayer;

public bool killThis;

public WaypointController waypointControllerObj;

public System.Collections.Generic.List<Transform> pathToPlayer;

public float aimSpeed;

private Transform thisTrans;

public float randomVal;

public bool isGameOver;

/// <summary>
/// Awake sets this to start, which walks straight forward for moveForwardTime seconds before
/// switching to run.
/// </summary>
public enemyState curState;

public float spawnTime;

public float hitPoints;

public float explosionDelay;

public Transform explosion;

public AudioClip splatterAudio;

public bool isDead;

public float fallingSpeed;

public float fallingVelocity;

public bool isFalling;

public float smoothTime;

private Vector3 velocity;

public float maxVelocity;

public Vector3 playerPosition;

public Vector3 waypointPosition;

public float distanceToWaypoint;

public GameObject curWaypoint;

public bool isBlocked;

public bool isIdleTimeSet;

public Vector3 thisPosition;

public bool played;

/// <summary>
/// This is the flat distance to the player, recomputed only while the path has one node or fewer.
/// </summary>
float distance;

public float moveForwardTime;

public float distanceToPlayerAttack;

public float distanceToPlayerFollow;
	
/// <summary>
/// Awake sets smoothTime again and sets maxVelocity to 1.
/// </summary>
public Enemy() {
	pathToPlayer = new System.Collections.Generic.List<Transform>();
	aimSpeed = 10;
	hitPoints = .5f;
	fallingSpeed = -9.81f;
	smoothTime = 0.7f;
	velocity = Vector3.zero;
	distanceToWaypoint = 4;
	moveForwardTime = 1;
	distanceToPlayerAttack = 3;
	distanceToPlayerFollow = 7;
}

public virtual void  Awake (){
	curState = enemyState.start;
	NotificationCenter.DefaultCenter().AddObserver(this,"GameOver");
	NotificationCenter.DefaultCenter().AddObserver(this,"Pause");
	NotificationCenter.DefaultCenter().AddObserver(this,"Unpause");
	NotificationCenter.DefaultCenter().AddObserver(this,"WonRound");
	NotificationCenter.DefaultCenter().AddObserver(this,"Reset");
	waypointControllerObj = ((WaypointController) GameObject.Find("CTRL_Waypoint").GetComponent(typeof(WaypointController)));
    playerObj = GameObject.FindWithTag("Player");
	smoothTime = 0.7f;
	// The value lies in [0,1] and varies each enemy, e.g. the run turn rate becomes 3.3 plus up to
	// 0.33, and the jump speed becomes 1 to 2.
	randomVal = Random.value;
	maxVelocity = 1;
	thisTrans = transform;


}

public virtual void  Start (){
	// Path refresh runs on its own 0.7 s timer, separate from the frame rate.
	StartCoroutine_Auto(WaitAndUpdate());
	spawnTime = Time.time;
}

public virtual void  Reset (){
	Destroy(gameObject);
}

/// <summary>
/// Hits count only while hitPoints is positive, so the explosion is scheduled once: 0.5 minus 0.3
/// leaves 0.2, and a second 0.3 leaves -0.1 and starts it.
/// </summary>
public virtual void  ApplyDamage ( float damage  ){
	if(hitPoints > 0) {
		audio.PlayOneShot(splatterAudio);
		hitPoints -= damage;
		if(hitPoints <= 0) {
			ParticleEmitter blood = ((ParticleEmitter) GetComponentInChildren(typeof(ParticleEmitter)));
			if(blood)
			blood.emit = true;
			Invoke("DelayedExplosion",explosionDelay);
		}
	}
}

public virtual void  DelayedExplosion (){
	// BroadcastMessage reaches this object and its children, including this component's own
	// Detonate.
	BroadcastMessage("Detonate");
}

public virtual void  Detonate (){
	// Destroy takes effect at frame end, so the lines below still run; the blood emitter is
	// unparented so it outlives the enemy.
	Destroy(gameObject);
	NotificationCenter.DefaultCenter().PostNotification(this,"EnemyKilled");
	if(explosion)
	Instantiate(explosion,transform.position,transform.rotation);
	ParticleEmitter blood = ((ParticleEmitter) GetComponentInChildren(typeof(ParticleEmitter)));
	if(blood) {
		blood.emit = false;
		blood.transform.parent = null;
	}
}

public virtual void  Pause (){
	isGameOver=true;
	foreach ( AnimationState state  in  animation) {
		state.speed = 0.0f;
	}
}

public virtual void  Unpause (){
	isGameOver=false;
	foreach ( AnimationState state  in  animation) {
		state.speed = 1.0f;
	}
}

public virtual void  WonRound (){
Die();
}

public virtual void  GameOver (){
	isGameOver = true;
}

public virtual void  Fall() {
	RaycastHit hit;
	// When ground lies more than 0.1 below within 50 units, the enemy sinks fallingVelocity +
	// fallingSpeed·deltaTime each frame (about -0.196 at 0.02 s) and is clamped at y = 0.
	if(Physics.Raycast(thisTrans.position, -Vector3.up, out hit, 50)) {
		float distance = hit.distance;
		if(distance > 0.1f) {
			isFalling = true;
			thisTrans.position += new Vector3(0,fallingVelocity + fallingSpeed * Time.deltaTime,0);
			if(thisTrans.position.y<0) {
				Vector3 groundPosition = thisTrans.position;
				groundPosition.y = 0;
				thisTrans.position = groundPosition;
			}
		}
		else {
			isFalling = false;
			return;
		}
	}
	else {
		isFalling = false;
		return;
	}
}

public virtual void  updatePositions (){
	// The closest waypoint is looked up only when none is held.
	if(!curWaypoint)
		curWaypoint = waypointControllerObj.FindClosestWaypoint(thisTrans);
	if(curWaypoint){
		pathToPlayer = ((Waypoint) curWaypoint.GetComponent(typeof(Waypoint))).getPlayerLocation();
		playerPosition = playerObj.transform.position;
		Vector3 randomCircle = Random.insideUnitSphere * 2;
		// The enemy advances to the path's last node when the player is flat-closer than the
		// current waypoint or the waypoint is within distanceToWaypoint. The target is jittered up
		// to 4 units, and an empty path would index -1.
		if((Vector3.Distance(thisPosition,new Vector3(playerPosition.x,thisPosition.y,playerPosition.z)) <= Vector3.Distance(thisPosition,new Vector3(curWaypoint.transform.position.x,thisPosition.y,curWaypoint.transform.position.z))) || (Vector3.Distance(thisPosition,curWaypoint.transform.position) <= distanceToWaypoint)){
			waypointPosition = (randomCircle * 2) + pathToPlayer[pathToPlayer.Count - 1].position;
			curWaypoint = pathToPlayer[pathToPlayer.Count - 1].gameObject;
		}
		else {
			waypointPosition =  new Vector3(curWaypoint.transform.position.x,thisPosition.y,curWaypoint.transform.position.z);
		}
		// Height is flattened to the enemy's own so steering stays horizontal.
		waypointPosition = new Vector3(waypointPosition.x,thisPosition.y,waypointPosition.z);
	}
}

public virtual IEnumerator WaitAndUpdate (){
	while(true) {
		updatePositions();
		yield return new WaitForSeconds(0.7f);
	}
}

public virtual void  CheckInFront (){
}

public virtual void  Update (){
	if(!isGameOver) {
		thisPosition = thisTrans.position;
		if(curState != enemyState.start) {
			// A short path means the player is near, e.g. distance 2 gives attack and 5 gives
			// sawPlayer; under 1 it posts PlayerHit every frame.
			if(pathToPlayer.Count <= 1) {
				distance = Vector3.Distance(new Vector3(playerPosition.x,thisPosition.y,playerPosition.z),thisPosition);
				if(distance < 1)
				NotificationCenter.DefaultCenter().PostNotification(this, "PlayerHit",1);
				if(distance < distanceToPlayerAttack)
				curState = enemyState.attack;
				else if(distance < distanceToPlayerFollow)
				curState = enemyState.sawPlayer;
				else if(playerPosition.y > 0)
				curState = enemyState.sawPlayer;
			}
			else {
				curState = enemyState.run;
			}
		}
		// Leaving attack gives back the speed Awake set and lets the next attack play again.
		if(curState != enemyState.attack && played) {
			maxVelocity = 1;
			played = false;
		}
		switch(curState){

		
			case enemyState.start:
				Fall();
				// Walks forward at 2.5 units per second.
				transform.Translate(Vector3.forward * Time.deltaTime * 2.5f);
				if(Time.time - spawnTime > moveForwardTime)
				curState = enemyState.run;
				break;
			case enemyState.run:
				Fall();
				if(!GetComponent<Animation>().IsPlaying("jump") && !GetComponent<Animation>().IsPlaying("run")) {
					GetComponent<Animation>().Play("run");
				}
				// While isBlocked is true the run state plays its clip but does not move.
				if(!isBlocked)
				moveAndRotateToThis(waypointPosition,3.3f + randomVal / 3);
				break;
			case enemyState.sawPlayer:
				Fall();
				if(!GetComponent<Animation>().IsPlaying("jump") && !GetComponent<Animation>().IsPlaying("run")) {
					GetComponent<Animation>().Play("run");
				}
				moveAndRotateToThis(playerPosition,5.3f + randomVal / 3);
				break;
			case enemyState.idle:
				Fall();			
				if(!GetComponent<Animation>().IsPlaying("idle"))
				GetComponent<Animation>().Play("idle");
				break;
			case enemyState.attack:
				if(!played)
				{
				GetComponent<Animation>().Play("attack");
				played = true;
				}
				// Attack caps SmoothDamp speed at 0.09 units/s but turns fast.
				maxVelocity = 0.09f;
				moveAndRotateToThis(playerPosition,9);
				break;
			case enemyState.jump:
				GetComponent<Animation>().Play("jump");
				// Jump raises the speed cap and returns to run in the same frame.
				maxVelocity = 1 + randomVal;
				curState = enemyState.run;
				break;
			case enemyState.gameOver:
				if(!GetComponent<Animation>().IsPlaying("idle"))
				GetComponent<Animation>().Play("idle");
				break;
		}
	}
}

public virtual void moveAndRotateToThis(Vector3 targetPosition, float rotationMultiplier) {
	targetPosition = new Vector3(targetPosition.x,thisPosition.y, targetPosition.z);
	// The velocity field carries SmoothDamp's state between calls; maxVelocity caps the speed.
	thisTrans.position = Vector3.SmoothDamp(thisPosition, targetPosition, ref velocity, smoothTime, maxVelocity);
	Quaternion lookRot = default(Quaternion);
	// This skips LookRotation when the target is at the enemy's own position.
	if(targetPosition-thisPosition != Vector3.zero)
		lookRot = Quaternion.LookRotation(targetPosition-thisPosition,Vector3.up);
	thisTrans.rotation = Quaternion.Slerp(thisTrans.rotation, lookRot,Time.deltaTime * rotationMultiplier);
}

public virtual void Die() {	
	NotificationCenter.DefaultCenter().PostNotification(this, "EnemyDead");
	// Destroying the root removes the whole enemy hierarchy after EnemyDead is posted.
	Destroy(transform.root.gameObject);
}

}
