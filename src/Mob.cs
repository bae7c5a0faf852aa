/*
 * An enemy that faces a target object every frame, chases it within follow range and plays an
 * attack animation within attack range. It deals damage at most once per attack clip, inside a
 * window of the clip's time. A string status moves between idle, chase, attacking and death, and
 * all of these transitions are decided in Update. getHit lowers health, and getStun pauses Update
 * through a counter that drops once per second. At zero health the death clip plays, then the
 * object sinks and is destroyed after 25 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Mob : MonoBehaviour {

	public string mobStatus;
	private Fighter DBPlayerFighterScript;
	public bool death = false;
	public bool inAttackAction = false;
	public Animation anim;
	public float attackSpeed;
	public float waitAfterAttack;
	public float waitAfterAttackAct;
	public AnimationClip attackClip;
	public AnimationClip run;
	public AnimationClip idle;
	public AnimationClip die;
	public float distance;
	public float speed;
	public float rangeAttack;
	public float rangeFollow;
	public CharacterController controller;
	public GameObject DBPlayer;
	public int maxHealth;
	public int health;
	public int damage;
	public bool impacted = false;
	public string Text1 = "-MOB Stats:--------";
	public Rigidbody rb;
	public double impactTime = 0.1;
	public int stunTime = 0;
	private bool deathAnimPlayed = false;
	private bool expGiven = false;

	private bool uzJede = false;
	// Use this for initialization
	void Start () {
		rb = GetComponent<Rigidbody>();
		// Start must run before Update, which calls getHit on this cached component.
		DBPlayerFighterScript = DBPlayer.GetComponent<Fighter> ();
		health = maxHealth;
		anim = GetComponent<Animation> ();
		mobStatus = "idle";
		death = false;
	}

	private void StartWaitingTime () {
		waitAfterAttackAct = waitAfterAttack;
	}
	
	// Update is called once per frame
	void Update () {
	
		if (health <= 0) {
			DieMethod ();
			mobStatus = "death";
			return;
		}

		if (stunTime > 0) {
			return;
		}
		transform.LookAt (DBPlayer.transform.position);
		if (waitAfterAttackAct > 0) {
			waitAfterAttackAct -= Time.deltaTime;
		}
		distance = Vector3.Distance (transform.position, DBPlayer.transform.position);

		// UTOK !
		if (mobStatus == "attacking") {
			// Damage window: with length 1.0 and impactTime 0.1, a hit can land between 0.1 and
			// 0.9 seconds of clip time, and impacted limits it to one per clip.
			if (anim [attackClip.name].time > (anim [attackClip.name].length * impactTime) && impacted == false && anim [attackClip.name].time < ((0.9) * anim [attackClip.name].length)) {
				attack ();
			}
			// Once the window has passed and a hit landed, the cooldown starts and the status goes
			// back to idle, so the checks below can choose the next action in this same frame.
			if (anim [attackClip.name].time > ((0.9) * anim [attackClip.name].length) && impacted == true) {
				StartWaitingTime ();
				impacted = false;
				mobStatus = "idle";
			}
		}

		// zahajeni utoku 2, kdy vieme, ze je stale v rangeAttacku
		if ((mobStatus == "idle" || mobStatus == "chase") && !anim.IsPlaying (attackClip.name) && waitAfterAttackAct >= 0 && distance < rangeAttack) {
			mobStatus = "idle";
			anim.CrossFade (idle.name);
		}

		// zahajeni utoku
		if ((mobStatus == "idle" || mobStatus == "chase") && !anim.IsPlaying (attackClip.name) && waitAfterAttackAct <= 0 && distance < rangeAttack) {
			mobStatus = "attacking";
			anim.CrossFade (attackClip.name);
			anim [attackClip.name].speed = attackSpeed;
		}

		// pronasledovani hrace
		if (((mobStatus == "idle" || mobStatus == "chase") && mobStatus != "attacking")) {
			// Chasing happens only between the two ranges, so rangeFollow must exceed rangeAttack
			// for the mob to move at all.
			if (distance < rangeFollow && distance > rangeAttack) {
				chase ();
			} 
		}
	}

	private void attack() {
		if (anim [attackClip.name].time > (anim [attackClip.name].length * impactTime) && impacted == false && anim [attackClip.name].time < ((0.9) * anim [attackClip.name].length)) {
			Debug.Log ("sem v uvnitsattak metode");
			DBPlayerFighterScript.getHit (damage);
			impacted = true;
		}
	}

	public void getHit (double damage) {
		health -= (int)damage;
		if (health < 0) {
			health = 0;
		}
    }

	public void getStun (int seconds) {
		// Cancelling first keeps a single countdown running when stuns overlap.
		CancelInvoke ("stunCountDown");
		// The repeating call fires at once, so one unit goes immediately: getStun(2) adds 3, the
		// first tick leaves 2, and the pause lasts about two seconds.
		stunTime += (seconds + 1);
		InvokeRepeating ("stunCountDown", 0.0f, 1f);
	}

	private void stunCountDown () {
		stunTime -= 1;
		// An exact zero test, so the counter has to reach zero through whole steps of one.
		if (stunTime == 0) {
			CancelInvoke ("stunCountDown");
		}
	}

	public void WaitAfterAttack () {
		CancelInvoke ("WaitForAttack");
		waitAfterAttackAct = waitAfterAttack;
		InvokeRepeating ("WaitForAttack", 0.0f, 1f);
	}

	private void WaitForAttack () {
		waitAfterAttackAct -= 1;
		if (waitAfterAttackAct <= 0) {
			CancelInvoke ("WaitForAttack");
		}
	}

	private void chase () {
		if (death == true) {
			return;
		}
		mobStatus = "chase";
		transform.LookAt (DBPlayer.transform.position);
		// Velocity is set directly as the unit direction times speed.
		rb.velocity = (((DBPlayer.transform.position - transform.position).normalized)) * speed;
		anim.CrossFade (run.name);
	}

	private void DieMethod () {
		if (deathAnimPlayed == false) {
			anim.CrossFade (die.name);
		}
		// Until 90 percent of the death clip has played, this cross-fade is repeated every frame.
		if (anim [die.name].time > ((anim [die.name].length) * 0.9)) {
			death = true;
			expGiven = true;
			deathAnimPlayed = true;
			JedDolu();
			Destroy (gameObject, 25f);
		}
	}

	private bool isDead () {
		if (health <= 0) {
			return true;
		}
		return false;
	}

	public void JedDolu(){
		// DieMethod keeps calling this each frame after death, so the flag lets the coroutine
		// start only once.
		if(!uzJede){
			StartCoroutine("JedDoluCor");
		}
	}

	IEnumerator JedDoluCor(){
		uzJede = true;
		yield return new WaitForSeconds(5);
		// 140 steps of 0.015 lower the object by 2.1 units over at least 1.4 seconds.
		for (int i = 0; i < 140; i++){
			gameObject.GetComponent<NavMeshAgent>().enabled = false;
			transform.Translate(new Vector3 (0, -0.015f, 0));
			yield return new WaitForSeconds(0.01f);
		}
	}
}
