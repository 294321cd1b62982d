/*
 * Drives one character, player or bot, in a Unity scene: it moves a CharacterController, feeds an
 * Animator, and resolves attacks and damage between characters. Start fetches components, sets
 * life and attack strength through GameManager.me, and schedules repeating timers. Each LateUpdate
 * picks a target if none is set, runs the delegate currently chosen in Enum, reads either input or
 * bot steering into bh and bv, raycasts forward and down, then builds the per-frame displacement
 * from speed, impact push, jump curve and gravity. Every_Start and Every_End bracket one attack,
 * guarded by onetime. Damage arrives through takedmg, dmg_explo and takedmg_direct, and each of
 * them ends in check_if_life.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

public class Basic_anim : MonoBehaviour {
	public delegate void AnimationHandle();
	public int iam;
	public int team;
	public string choice;
	public static string[] choix;
	public AnimationHandle animationState;
	public string info;
	public string make;
	public delegate void GUIMethod ();
	/// <summary>
	/// Filled in Awake. LateUpdate calls Enum.CurrentFunction every frame while alive, and
	/// change_action selects the entry by name.
	/// </summary>
	[SerializeField] public EnumeratedDelegate<EMenuMode, GUIMethod> Enum;
	
	[SerializeField]
	public enum EMenuMode  {no, Atk, Jump_Start, Jump, Jump_end};

	void Awake(){
		// The method array lists the methods in the same order as the members of EMenuMode. Keep
		// both in step when adding a mode. Awake runs before the first LateUpdate, so Enum exists
		// before it is used.
		Enum = new EnumeratedDelegate<EMenuMode, GUIMethod> (
			new GUIMethod[]{no, Atk, Jump_Start, Jump, Jump_end}
		);
	}

	public void no(){
	}

	/// <summary>
	/// Replaces life and pow_atk with the boss values and raises the boss flag. If this runs before
	/// Start, Start's bot branch keeps these values instead of loading the regular bot ones.
	/// </summary>
	public void setup_boss(){
		life = GameManager.me.Calcul (cc.Boss_Life);
		pow_atk = GameManager.me.Calcul (cc.Boss_atk);
		int[] sizes = new int[]{2, 2, 2};
		// The modulo keeps the index in 0..2. For example, inlevel 7 gives 7 % 3 = 1. Every entry
		// is 2, so the scale is 2 at every level.
		int size = sizes[GameManager.me.inlevel % sizes.Length];
		transform.localScale = new Vector3(size, size, size);
		boss = true;
		Debug.Log("Boss life " + life);
		Debug.Log("Boss life " + atk);
	}
	
	public MoveStyle move_style;
	public EMenuMode change;
	
	
	
	[SerializeField]
	public enum MoveStyle {nothing, Nav, Car, Rig};
	[SerializeField]
	public enum Imake {
		no, jump, atk, shoot, hit, bighit, dash, Explosion, atk2, atk3, atk4
	};
	[SerializeField]
	public enum Direction_vector {
		nothing, forward, backward, left, right, up, down, hit
	};
	
	[System.Serializable]
	public class Anim{
		public Imake mode;
		public AnimationClip animation;
		public float speedAnimation = 1.0f;
		public float flichValue;
		public bool speedTuning;
		public GameObject attackFX;
		public AudioClip soundFX;
		public Direction_vector direct;
		public float boost;
		public bool ready;
		public GameObject shoot;
		public GameObject Explosion;
		public float Dmg_on_dash;
		public float Velo_on_dash;
		public bool stop_move;
		public float atk_power;
		public AnimationCurve curve;
		public float attackTimer = 0.5f;
		public float multipleDamage = 1.0f;
		public int Energie_cost;
	};

	[SerializeField]
	public Dictionary<string, Anim> diction = new Dictionary<string, Anim>();
	public List<string> _keys = new List<string>();
	public List<Anim> _values = new List<Anim>();

	/// <summary>
	/// Searched in order by select_action. The first entry whose mode matches wins.
	/// </summary>
	public List<Anim>  Action;
	[SerializeField] public List<MethodInfo>  newww;
	[SerializeField]
	public enum TargetType {
		nothing, 
		Player,
		Zone,
		RandTag
	};

	public Collider boud;
	public bool get_stuff;
	public Weapon weapon;
	public GameObject[] stuff_obj;
	public GameObject stuffpos;
	public GameObject skill;

	public float move_speed;
	[Header("GLOBAL OPTION")]
	public float max_speed = 5f;
	public float max_base_speed = 5f;
	public float max_mount_speed = 15f;
	public float move_rotation;
	public float boost;
	public bool can_move = true;
	public bool can_atk = true;
	public bool strafe;
	public bool invu;

	[Header("Statistique")]
	public float life = 5;	
	public float pow_atk = 5;
	/// <summary>
	/// Used only as the upper clamp in takedmg_direct.
	/// </summary>
	public int max_life = 5;

	[Header("GLOBAL INFO")]
	public bool bot;
	public GameObject Target;

	public GameObject Mount;

	public bool dead;
	public GameObject pos_grenade;
	public Transform hand;
	public bool OnGroud;
	// Get References
	[Header("Script")]
	public Animator meca;
	public CharacterController car;
	public NavMeshAgent nav;
	public Rigidbody rig;
	public GameObject cam;
	public GameObject hit_forward_obj;
	public float Distance;
	public Vector3 calcul_velocity;
	public float Magnitude;
	/// <summary>
	/// Kept in 0..100 by the Clamp calls. It rises by 1 on each Gold tick and by 10 on each
	/// damaging hit, and Food ends the run when it is exactly 0.
	/// </summary>
	public int Energie;
	
	[Header("JUMP")]
	public float jump_power;
	public AnimationCurve Jump_curve;
	/// <summary>
	/// Set by Every_Start so an attack's setup runs once. Every_End, Jump, Jump_end and
	/// Check_animtion clear it.
	/// </summary>
	public bool onetime;
	public float jump_fake;
	
	
	[Header("Vector list")]
	public Vector3 last_pos;
	/// <summary>
	/// Captured in Start. bot_now uses it as the steering point, and jitters or resets it each
	/// frame.
	/// </summary>
	private Vector3 Startpos;
	public Vector3 velocity;
	public Vector3 velocity_jump;
	public Vector3 new_velocity;
	public Vector3 directionVector;
	/// <summary>
	/// LateUpdate adds this to the displacement without scaling by deltaTime, then moves it toward
	/// zero by deltaTime. A push of length 3 therefore fades out over about 3 seconds.
	/// </summary>
	public Vector3 velocity_boost_on_impact;
	
	public List<GameObject> Player;
	public bool atk;
	public float makedmg;
	public Vector3 shootpos;
	public float Dmg_on_dash;
	public float Velo_on_dash;
	public AnimationClip animClip;
	public bool one_grenade;

	[Header("CONTROL")]
	public bool bta;
	public bool btb;
	public bool btx;
	public bool bty;
	/// <summary>
	/// Axis values that drive both the Animator floats and the movement. can_move false forces them
	/// to 0 each LateUpdate.
	/// </summary>
	public float bh;
	public float bv;
	public bool gravity;
	public float jump_start;
	public int combo;

	[Header("MOUNT")]
	public Vector3 mount_offset_rotation;
	public Vector3 mount_offset;
	public bool isMount;
	public GameObject Explosion_obj;
	public Collider Colliderhit;
	// BOOT
	public float target_distance;

	public Vector3 surfaceNormal; // Normaals qui pourait servir pour corriger le point de control
	public float last_hit;
	public float lerpSpeed;

	public bool boss;
	public Vector3 last_gold;
	
	/// <summary>
	/// A coroutine so Unity can run it as Start. All of the setup happens before the final
	/// half-second wait.
	/// </summary>
	IEnumerator Start () {
		Startpos = transform.position;
		
		// The placeholder target gets this object's tag and layer. check_target uses it when
		// auto_target is off.
		if(fake_target == null){
			fake_target = new GameObject().transform;
			fake_target.name = "fake_target" + gameObject.name;
			fake_target.tag = this.gameObject.tag;
			fake_target.gameObject.layer = this.gameObject.layer;
		}

		// Petit patch pour attaque fx
		if(skill != null){
			GameObject obj = Instantiate (skill, this.transform.position, this.transform.rotation) as GameObject;
			obj.transform.parent = this.transform;
			obj.SetActive(true);
		}
		// Patch pour update animation
		if (gameObject.GetComponentInChildren<Animator> () != null) {
			meca = gameObject.GetComponentInChildren<Animator> ();
		}
		if (gameObject.GetComponent<Rigidbody> () != null) {
			rig = gameObject.GetComponent<Rigidbody> ();
		}
		if (gameObject.GetComponent<AudioSource> () != null) {
			odio = gameObject.GetComponent<AudioSource>();
		}
		
		// Le Character Controller si disponible
		if (gameObject.GetComponent<CharacterController> () != null) {
			car = gameObject.GetComponent<CharacterController> ();
		}		
		if (gameObject.GetComponent<NavMeshAgent> () != null) {
			nav = gameObject.GetComponent<NavMeshAgent> ();
		}
		// A bot loads bot stats unless it is already a boss. It then starts the repeating timers;
		// of these, bottwo has a body here and botone, bottree and botzero are empty.
		if(bot){
			if (boss == false) {
				life = GameManager.me.Calcul (cc.Bot_life);
				pow_atk = GameManager.me.Calcul (cc.Bot_atk);
			} 
			// I think we need a timer for some meca
			InvokeRepeating ("botone", 1f, 1f);
			InvokeRepeating ("bottwo", 3f, 3f);
			InvokeRepeating ("bottree", 5f, 5f);
			InvokeRepeating ("botzero", 0.3f, 0.3f);
			// An x of 0 leaves the random trigger loop off. Otherwise bot_meca keeps rescheduling
			// itself.
			if (this.bot_time.x != 0) {
				Invoke ("bot_meca", Random.Range (this.bot_time.x, this.bot_time.y));
			}
		} else {
			// Pas de Patch pour les body
			pow_atk = easy.me.Calcul_dmg ();
			// The shared GameManager.me.life is raised to at least the Player_life value and
			// copied here. takedmg writes it back, so a player's life is carried in
			// GameManager.me.
			if (GameManager.me.life < GameManager.me.Calcul (cc.Player_life)) {
				GameManager.me.life = GameManager.me.Calcul (cc.Player_life);
			}
			life = GameManager.me.life;

			// Gold runs about three times a second, Food every 9 seconds.
			InvokeRepeating ("Gold", 0.33f, 0.33f);
			InvokeRepeating ("Food", 9f, 9f);
			InvokeRepeating ("evry3s", 3f, 3f);

		}

		if(get_stuff){
			if(bot){
				// A bot gets a random prefab from stuff_obj, and a player gets the current
				// weapon's prefab. Either way the instance ends up parented to stuffpos with
				// zeroed local position and rotation.
				GameObject prefab = stuff_obj [Random.Range (0, stuff_obj.Length)];
				GameObject obj = Instantiate (prefab, stuffpos.transform.position, prefab.transform.rotation) as GameObject;
				obj.transform.parent = stuffpos.transform;
				obj.transform.localEulerAngles = Vector3.zero;
				obj.transform.localPosition = Vector3.zero;
				
			}else{
				GameObject prefab = GameManager.me.weapon[GameManager.me.inweapon].iam;
				GameObject obj = Instantiate (prefab, stuffpos.transform.localPosition, Quaternion.identity) as GameObject;
				obj.transform.parent = stuffpos.transform;
				obj.transform.localEulerAngles = Vector3.zero;
				obj.transform.localPosition = Vector3.zero;
			}
		}
		yield return new WaitForSeconds (0.5f);
	}

	public void evry3s(){
	}

	public void Food(){
		// Only an exact 0 ends the run. Energie is clamped at 0 and never negative.
		if(Energie == 0){
			easy.me.finish();
		}
	}	

	public void Gold(){
		Energie = Mathf.Clamp (Energie + 1, 0, 100);
		// Adds the distance moved since the previous tick, truncated to an int per tick. At 0.9
		// units per tick, the int cast adds 0 every time. The first tick measures from the world
		// origin, because last_gold starts at zero.
		Vector3 moved = transform.position - last_gold;
		last_gold = transform.position;
		if(add_score_by_distance){
		easy.me.score_distance += (int)moved.magnitude;
		}
		}


	public void check_target(){
		if(auto_target){
			// Takes every Player-tagged object except this one that carries a Basic_anim, then
			// picks one at random. If none qualify, Target stays null and LateUpdate retries next
			// frame.
			Player = new List<GameObject>(GameObject.FindGameObjectsWithTag("Player"));
			Player =  Player.Where(EnemyChar => EnemyChar != this.gameObject && EnemyChar.GetComponent<Basic_anim>() != null).ToList();
			if(Player.Count != 0){
				Target = Player[Random.Range(0, Player.Count)];
			}
		}else{
			// The point is taken within 1 unit of the world origin on the XZ plane, not around
			// this character. It is then replaced by the position returned from
			// easy.me.hit_the_ground.
			Vector3 currfake = Random.insideUnitSphere * 1f;
			currfake.y = 0.0f;
			fake_target.position = currfake;
			currfake = easy.me.hit_the_ground(fake_target.gameObject);
			fake_target.position = currfake;
			Target = fake_target.gameObject;
		}
	}

	public void bot_do(){
		
	}

	public void Move(){
	}
	
	public GameObject hit_forward(){
		RaycastHit hit;
		// The inverted mask ignores colliders on this object's own layer.
		int layerMask = 1 << gameObject.layer;
		layerMask = ~layerMask;
		
		Vector3 here = transform.position;
		// The ray starts 0.35 above the pivot and reaches 0.5 units ahead. A hit also smooths
		// surfaceNormal toward the hit normal.
		here.y += 0.35f;
		Debug.DrawLine(here, here + transform.forward * 0.5f,Color.red, 1f);
		
		if (Physics.Raycast(here, transform.forward, out hit, 0.5f ,layerMask) ) {
			surfaceNormal = Vector3.Lerp(surfaceNormal, hit.normal, lerpSpeed * Time.deltaTime);
			return hit.collider.gameObject;
		}else{
			return null;
		}
	}

	public void Atk(){
		Debug.Log("ONTAKT");
	}

	public void OnDestroy() {
	}

	public void Every_Start(){
		// The onetime guard makes the body run once per attack even though it can be called
		// repeatedly. The setup stays in effect until Every_End.
		if(!onetime){
			onetime = true;
			Anim m = toutletemps;
			Debug.Log(gameObject.name + "ATK" + m.ready);
			if(m.attackFX != null){
				// The FX follows the character and is destroyed after 1.5 seconds.
				GameObject obj =  Instantiate(m.attackFX, this.transform.position,this.transform.rotation) as GameObject;
				obj.transform.parent = this.transform;
				Destroy(obj, 1.5f);
			}
			if(m.soundFX != null){
				odio.clip = m.soundFX;
				odio.Play ();
				if(odio.isPlaying == false){
					Debug.Log("Play Sound");}
			}
			if(m.shoot != null){
				Shoot(m.shoot);
			}
			if(m.Explosion != null){
				// Stored rather than spawned: hit_ground fires it on the next ground contact and
				// then clears it.
				Explosion_obj = m.Explosion;
			}
			// Copied onto this character so that the victim's takedmg can read the knockback from
			// the attacker.
			Dmg_on_dash = m.Dmg_on_dash;
			Velo_on_dash = m.Velo_on_dash;
			gameObject.BroadcastMessage("ready_to_fight", m.ready,SendMessageOptions.DontRequireReceiver);
			if(m.direct != Direction_vector.nothing){
				// For example, a forward direction with boost 2 sets a push of 2 units along
				// transform.forward. LateUpdate then decays it.
				velocity_boost_on_impact = direction_vector(m.direct) * m.boost;
			}
			// Movement and the nav agent stay stopped until Every_End resumes them.
			if(m.stop_move){
				can_move = false;
				if(nav != null){
				nav.Stop ();
				}
			}
		}
	}
	
	public void Every_Update(){	
	}
	
	/// <summary>
	/// Reverses Every_Start: it re-arms the guard, restores movement, and broadcasts false to
	/// ready_to_fight.
	/// </summary>
	public void Every_End(){
		onetime = false;
		can_move = true;
		if(nav != null){
		nav.Resume ();
		}
		gameObject.BroadcastMessage("ready_to_fight", false,SendMessageOptions.DontRequireReceiver);
	}
	
	// # Attack Script _#
	public void Explosion(GameObject expl){
		// Création de l'explosion FX
		Debug.Log("Explosion");
		Instantiate(expl, transform.position, Quaternion.identity);
		
		// The sphere has radius 15 and is cast 15 units upward. Each collider it touches, except
		// ones on this object, receives dmg_explo with this character, so an object with several
		// colliders is messaged once per collider.
		RaycastHit[] Hits = Physics.SphereCastAll (transform.position, 15, transform.up, 15);
		for(int i =0; i < Hits.Length;i++)
		{
			if(Hits[i].collider.gameObject != gameObject){
				Hits[i].collider.gameObject.SendMessage ("dmg_explo", this,SendMessageOptions.DontRequireReceiver);
			}
		}
		
	}
	
	public void Shoot(GameObject obj){
		// shootpos is added in world space, unrotated. The missile lives 1 second and gets this
		// character in its mono field.
		GameObject missile =  Instantiate(obj, this.transform.position + shootpos , this.transform.rotation) as GameObject;
		Destroy (missile, 1f);
		missile.GetComponent<Missile> ().mono = this;
	}
	
	public void begin_anim(){
		
	}
	
	public void Jump_Start(){
		Debug.Log ("Jump_Start");
		// Stores the height at takeoff.
		jump_start = transform.position.y;
	}
	
	public void setboost(float value){
		boost = value;
		Debug.Log("setboot");
	}
	
	public void Jump(){
		Debug.Log("Jump");
		var currentState = meca.GetCurrentAnimatorStateInfo (0);
		// The resulting value is fed to Jump_curve. In LateUpdate, jump_me replaces the vertical
		// displacement while it is nonzero.
		var time = currentState.normalizedTime % currentState.length;
		
		jump_me = Jump_curve.Evaluate(time);
		Debug.Log("currentState.length" + this.jump_me);
		// The guard is cleared after time 0.05 when airborne, or before 0.3 on the ground. For
		// example, at time 0.2 on the ground it is cleared; at 0.5 on the ground it is not.
		if(OnGroud == false || time < 0.3f){
			if(time > 0.05f){
				onetime = false;
			}
		}
	}

	public float jump_me;
	
	public void Jump_end(){
		// Zeroing jump_me lets gravity take over again in LateUpdate.
		jump_me = 0;
		Debug.Log ("end jump");
		onetime = false;
		velocity_jump = Vector3.zero;
	}
	
	public void push(){
	}

	public void grip_update(){
		// LateUpdate recomputes gravity every frame, so this lasts only until the next LateUpdate.
		gravity = false;
	}
	
	// Fonction qui calcul les dgats subit par un ennemi
	public void takedmg(Basic_anim action){
			// Called on the victim with the attacker. A character never damages itself.
			if(action == this){
				return;
			}
			// The returned index is not used here. Enum.Parse throws if make is neither "no" nor
			// an Imake name.
			select_action(action.make);
		action.combo++;
		this.combo = 0;
		// The victim is pushed away from the attacker by the attacker's Velo_on_dash. That value
		// is then zeroed, so one dash pushes only the first victim it reaches.
		velocity_boost_on_impact = (transform.position - action.transform.position).normalized * action.Velo_on_dash;
		action.Velo_on_dash = 0;

		Debug.Log(this.gameObject.name + "TaKEDMG" + velocity_boost_on_impact);
		transform.root.gameObject.BroadcastMessage("use_by_name", "hit", SendMessageOptions.DontRequireReceiver);
		if(this.obj_create_on_hit != null){
			Instantiate(obj_create_on_hit,transform.position + new Vector3(0,1,0), Quaternion.identity);
		}
		if(see_txt){
		// The text shows the damage after the multiplier and is flagged as boosted when the
		// multiplier is not 1.
		GameObject txt = Instantiate(Resources.Load("txt_dmg"),transform.position, Quaternion.identity) as GameObject;
			txt.GetComponent<txtdmg> ().st = GameManager.me.txt_int(action.pow_atk * GameManager.me.factor_degat_multiple);
			if(GameManager.me.factor_degat_multiple != 1){
				txt.GetComponent<txtdmg> ().boost = true;
			}
		}
		// # SI ON EST PAS INVULNERABLE ON PREND LES D#GATS
		if(invu == false && dead == false){
			invu = true;
			life -= action.pow_atk * GameManager.me.factor_degat_multiple;
			Energie = Mathf.Clamp (Energie + 10, 0, 100);
			meca.SetInteger("energie", Energie);
			easy.me.score += Random.Range(150, 250);
			if(!bot){
				Debug.Log ("Player Take Damage" + (action.pow_atk));
				GameManager.me.life = this.life;
			}
			var cible = meca.GetCurrentAnimatorStateInfo (0).fullPathHash;
			// Avoids re-triggering the hit animation while already in the hit state.
			if(cible != Animator.StringToHash("Base Layer.hit")){
				meca.SetBool ("hit", true);
			}
			check_if_life();
			Invoke("after_hit", 0.1f);
		}
		
	}

	public void dmg_explo(Basic_anim action){
		float force = Vector3.Distance(transform.position, action.transform.position);
		// The push falls off linearly. At distance 4 the force is 6, the horizontal push is the
		// direction times 3, and the vertical part is multiplied by 6 again. Beyond 10 units the
		// push is 0, but the target still loses 1 life, regardless of invu.
		force = Mathf.Clamp(10-force, 0,10);
		Vector3 direction = (transform.position - action.transform.position).normalized * force /2;
		direction.y *= force;
		velocity_boost_on_impact += direction;
		
		life--;
		easy.me.score += 25;
		
		check_if_life();
	}
	
	public void takedmg_direct(int dmg){
		life -= dmg;
		// A negative dmg heals, up to max_life. For example, life 4, dmg -3 and max_life 5 give 5.
		life = Mathf.Clamp(life, 0, this.max_life);
		check_if_life();
	}

	public void check_if_life(){
		// The dead flag makes this run once, however many damage calls follow.
		if(life <= 0  && dead == false){
			dead = true;
			meca.SetBool ("dead", true);
			if(car != null){
				// Removing the CharacterController stops car.Move from moving the body.
				Destroy (car);}

			if(!bot){
				// For a player, the run ends after 1.5 seconds. For a bot, the current character's
				// level rises; a boss also raises ilvl and fakeloot and ends the run, while other
				// bots report bot_dead. The bot object is destroyed after 3 seconds.
				easy.me.Invoke("finish",1.5f);
			}else{
				if (this.bot) {
					GameManager.me.perso [GameManager.me.inperso].level ++;
					if(boss){
						GameManager.me.ilvl++;
						GameManager.me.fakeloot++;
						easy.me.finish ();
					}else{
						easy.me.bot_dead ();
					}		
				Destroy (gameObject, 3f);
				}
			}
		}
	}
	
	public void wakeup(){
		// The int overload of Random.Range excludes its upper bound, so life becomes 30 to 59.
		life = Random.Range (30, 60);
		dead = false;
		meca.Play ("wakeup", 0, 0f);
		meca.SetBool ("dead", false);
	}

	public void after_hit(){
		invu = false;
	}
	
	public void Death(){
	}
	
	public void change_action(string action){
		// The name goes to SetFunctionByName. The shown modes are no, Atk, Jump_Start, Jump and
		// Jump_end.
		Enum.SetFunctionByName (action);
	}

	public void Move_now(){

	}
	
	public GameObject Target_move;
	public void bot_now(){
		// Copied before Startpos changes below, so this frame steers toward last frame's point.
		var steer_pos = Startpos;

		// Target_move must be assigned, because it is read unguarded every bot frame. The bot
		// heads to it until it is within 0.5 units, then switches to the ball. The controlling bot
		// always targets its own team's goal.
		float dist = Vector3.Distance (transform.position, Target_move.transform.position);
		if(dist > 0.5f){
			Target = Target_move;
		}else{
			Target = sport.me.ball.gameObject;
		}
		if(sport.me.controler == this){
			Target = sport.me.equip[team].goal.gameObject;
		}
		float distance_to_target = Vector3.Distance (transform.position, Target.transform.position);
		// Near the target, the steering point jumps by 5 units in a random direction. Otherwise it
		// is reset to the current position.
		if(distance_to_target < 2.5f){
			Startpos += (Random.onUnitSphere) * 5f;
		}else{
			Startpos = transform.position;
		}

		steer_pos.y = 0;
		// Permet de lui faire d#placer
		bv = 1;
		if(distance_to_target < zone_aggro){
			bv = 0;
		}
		
		float angleDir = 5;
		Vector3 relativePos = transform.InverseTransformPoint(steer_pos);
		
		float angle = Mathf.Atan2(relativePos.x, relativePos.z) * Mathf.Rad2Deg;
		
		// We can now move based on the angle of our target.
		float turn = Mathf.Clamp(angle * angleDir, -1, 1);
		
			bh = turn;
			if(distance_to_target < zone_aggro){
				bh = 0;
			}

		bta = false; 
		btb = false;
		btx = false;
		bty = false;
		// Turns the bot toward Target and refreshes target_distance, which LateUpdate and bottwo
		// read.
		lookme (Target);
	}

	public void FixedUpdate(){
		
		if(nav != null){
			nav_mesh_update();
		}
		if(!bot){
			letmount();
		}
		// Measured from actual motion, not from requested input. At a 0.02 second step, moving 0.1
		// units gives 5 units per second.
		calcul_velocity = (transform.position - last_pos) / Time.deltaTime;
		Magnitude = calcul_velocity.magnitude;
		last_pos = transform.position;
		if(meca != null){
			// Smoothed so the Animator's magnitude does not jump between physics steps.
			meca.SetFloat("magnitude", Mathf.Lerp(meca.GetFloat("magnitude"), Magnitude, Time.deltaTime * 10));
		}
	}

	public void player_now(){
		// Sums three input sources. The vertical value from easy.me.inpot is negated.
		bh = easy.me.inpot[iam].h + ETCInput.GetAxis("Horizontal") + Input.GetAxis("Horizontal");
		bv = -easy.me.inpot[iam].v + ETCInput.GetAxis("Vertical") + Input.GetAxis("Vertical");
		if(strafe){
			if(Mathf.Abs(bh) + Mathf.Abs(bv) != 0f){
				directionVector = new Vector3(bh, 0, bv);
				Quaternion look = Quaternion.LookRotation(directionVector);
				// The character faces the input direction, offset by the camera's yaw. For
				// example, bh 1 and bv 0 give 90 degrees, and a camera yaw of 30 makes 120.
				Vector3 angles = look.eulerAngles + new Vector3(0, Camera.main.transform.eulerAngles.y, 0);
				if(!dead){
					transform.eulerAngles = angles;
				}
			}
		}
	}

	public void hit_ground(){
		RaycastHit hit;
		int layerMask = 1 << gameObject.layer;
		layerMask = ~layerMask;
		Debug.DrawLine(transform.position, transform.position - transform.up * 0.5f, Color.green, 1f);
		// The ray reaches 100 units, but the character only counts as grounded within 0.1 units.
		if(Physics.Raycast(transform.position, -transform.up, out hit, 100f)){
			if(hit.distance > 0.1f){
				OnGroud = false;
			}else{
				surfaceNormal = Vector3.Lerp(surfaceNormal, hit.normal, lerpSpeed * Time.deltaTime);
				last_hit = Time.time;
				OnGroud = true;
				// A pending explosion from Every_Start fires on landing and is cleared, so it
				// fires once.
				if(Explosion_obj != null){
					Explosion(Explosion_obj);
					Explosion_obj = null;
				}
			}
		}else{
			OnGroud = false;
		}
	}

	public void replace(){
		GameObject[] spawns = GameObject.FindGameObjectsWithTag("Respawn");
		// Needs at least one Respawn-tagged object.
		transform.position = spawns[Random.Range(0, spawns.Length)].transform.position;
		velocity = Vector3.zero;
	}

	void LateUpdate(){
		// Respawns after a fall below -150, or for a bot more than 100 units horizontally from its
		// target.
		if(transform.position.y < -150f){
			replace();
		}
		if(target_distance > 100f && bot){
			replace();
		}
		if(Target == null){
			check_target();
		}
		if(!dead){
			// Runs the mode function chosen through change_action, only while alive.
			Enum.CurrentFunction();
			push();
		}
		if(bot){
			bot_now ();
		}else{
			player_now();
			Distance  = Vector3.Distance(transform.position, easy.me.hit_pos.transform.position);
		}
		if(!can_move){
			bh = 0;
			bv = 0;
		}

		hit_forward_obj = hit_forward();
		hit_ground ();
		var currentState = meca.GetCurrentAnimatorStateInfo (0);
		meca.SetFloat("Horizontal", bh);
		meca.SetFloat("Vertical", bv);
		
		// The jump state turns gravity off. Being grounded also turns it off further down.
		if(currentState.fullPathHash == Animator.StringToHash ("Base Layer.jump")){
			gravity = false;
		}else{
			gravity = true;
		}
		
		if(Mathf.Abs(bh) + Mathf.Abs(bv) != 0f){
			move_speed = Mathf.Lerp( move_speed, max_speed, Time.deltaTime * 10);
		}else{
			move_speed = 0;
		}
		
		if(this.strafe){
			
			// In strafe mode, player_now already rotated the body, so movement is forward only.
			// The decaying boost is scaled by how far the stick is pushed.
			new_velocity = transform.forward * (move_speed + boost * (Mathf.Abs (bh) + Mathf.Abs (bv)) ) * Time.deltaTime;
		}else{
			new_velocity = (transform.right * (move_speed * bh) + transform.forward * (move_speed * bv)) * Time.deltaTime;
			
		}
		new_velocity += velocity_boost_on_impact;
		new_velocity += velocity_jump;
		
		if(OnGroud){
			gravity = false;
		}
		
		Vector3 Gravit = Vector3.zero;
		
		if(gravity){
			// Applied as a fixed per-frame drop, not accumulated into a falling speed.
			Gravit.y -=  9.6f * Time.deltaTime;
		}
		
		if(jump_me != 0){
			// A nonzero jump curve value replaces gravity entirely for this frame.
			Gravit.y = jump_me;
		}
		
		boost = Mathf.Lerp (boost, 0, 0.333f * Time.deltaTime);
		velocity_boost_on_impact = Vector3.MoveTowards (velocity_boost_on_impact, Vector3.zero, Time.deltaTime);
		// At 50 frames per second the lerp factor is 0.4, so velocity closes 40 percent of the gap
		// each frame.
		velocity = Vector3.Lerp (velocity, new_velocity, Time.deltaTime * 20);

		// A dead character loses horizontal velocity, but Gravit is still applied while a
		// controller exists.
		if(dead){
			velocity = Vector3.zero;
		}

		if(!bot){
			if(car != null){
				car.Move (Gravit + velocity);
			}
						}else{
							if(car != null){
							car.Move (Gravit + velocity);
						}
		}

	}
	
	public void Check_animtion(){
		var cible = meca.GetCurrentAnimatorStateInfo (0).fullPathHash;
		// In the move state, the attack guard is re-armed and a new Rand between 0 and 2 is
		// picked, because the int overload of Random.Range excludes 3.
		if(cible == Animator.StringToHash ("Base Layer.move")){
			onetime = false;
			meca.SetFloat("Rand", Random.Range(0,3));
		}
		if(cible == Animator.StringToHash ("Base Layer.move")){
			info = "Move";
		}else if(cible == Animator.StringToHash ("Base Layer.jump")){
			info = "Jump";
		}
	}
	
	public void letmount(){
	}
	
	public void calcul_move(){
	}
	
	public void nav_mesh_update(){
		if(easy.me.hit_pos == null){
			return;
		}

		if(dead){
			return;
		}
		if(Target == null){
			return;
		}
		// Flattens last_gold, so Gold's next distance includes this object's height.
		last_gold.y =0;
		var dist = Vector3.Distance (transform.position, Target.transform.position);
		// A new path is requested only when the target is more than 1 unit away.
		if(dist > 1f){
			nav.SetDestination(Target.transform.position);
		}
	}
	
	public void takedmgB(){
		Debug.Log("hit");
		// Only players lose life here, from easy.me's counter, and the run ends at 0.
		if(!this.bot){
			easy.me.life--;
			easy.me.UIlife.change (easy.me.life);
			if(easy.me.life <= 0){
				easy.me.finish();
			}
		}
	}

	public void Go_Mount()
	{
		Debug.Log ("Go_Mount");
		isMount = true;
		
		// Mount must be assigned. The rider stops moving and takes the mount's speed cap.
		Mount.SendMessage ("Go_Mount");
		
		can_move = false;
		max_speed = max_mount_speed;
	}
	
	public void Dis_Mount()
	{
		Debug.Log ("Dis_Mount");
		isMount = false;
		Mount.SendMessage ("Dis_Mount");
		can_move = true;
		max_speed = max_base_speed;
	}
	
	public void OnTriggerEnter(Collider Other)
	{
		Colliderhit = Other;
	}
	
	public void OnTriggerStay(Collider Other)
	{
	}
	
	
	
	public void OnTriggerExit(Collider Other)
	{
		// Any exit clears it, even if a different collider is still inside.
		Colliderhit = null;
	}
	
	public void OnCollisionStay(Collision Other){
		if(Other.gameObject.tag == "Cheval"){
			// Needs rig. Contact with a Cheval-tagged object keeps zeroing this body's motion.
			rig.velocity = Vector3.zero;
			rig.angularVelocity = Vector3.zero;
		}
	}
	
	public void lookme(GameObject tt){
		if (tt != null && !dead) {
				Vector3 to_target = (tt.transform.position - transform.position);
				// Height is ignored, so turning is yaw only, at a rate of deltaTime times 4.
				to_target.y = 0;
				Quaternion rot = Quaternion.LookRotation (to_target);
				transform.rotation = Quaternion.Lerp (transform.rotation, rot, Time.deltaTime * 4.0f);
				Vector3 pos = transform.position;
				Vector3 target_pos = tt.transform.position;
				pos.y = 0;
				target_pos.y = 0;

				target_distance = Vector3.Distance (pos, target_pos);
			}
	}
	
	public void inpout(){
	}
	
	public bool check_player(Vector3 pos, Vector3 look){
		bool ok = false;
		RaycastHit hit;
		int layerMask =  256;
		
		// True when the ray meets anything within 100 units on the masked layers.
		if (Physics.Raycast(pos, look, out hit, 100, layerMask)){
			ok = true;
		}
		return ok;
	}
	
	private void OnControllerColliderHit(ControllerColliderHit hit) {
		// Only Terrain-tagged contacts update the normal and last_hit.
		if(hit.gameObject.tag == "Terrain"){
		surfaceNormal = Vector3.Lerp(surfaceNormal, hit.normal, lerpSpeed * Time.deltaTime);
		last_hit = Time.time;
		}
	}
	
	public int select_action(string select){
		// "no" returns -1 without parsing. Otherwise it returns the first matching index, for
		// example 2 when Action[2].mode is atk, or -1 when nothing matches.
		if(select != "no"){
		for(int i =0; i < Action.Count; i++){
			if(Action [i].mode == (Imake)System.Enum.Parse(typeof(Imake), select)){
				return i;
			}
		}
		}
		return -1;
	}
	
	public Transform fake_target;
	
	public bool pause;

	[Header("ON HIT")]
	public bool see_txt;
	public GameObject obj_create_on_hit;
	

	[Header("ON DEAD")]
	public bool Bot_Repop;
	public bool end_if_player;

	[Header("Player Score")]
	public bool add_score_by_distance;

	[Header("BOT ORDER")]
	public float zone_aggro;
	public bool auto_target;
	public AudioSource odio;
	public Anim toutletemps;

	public bool can_special_atk;
	public bool can_pause;
	public bool can_follow_player;
	public bool can_fear;
	public bool can_random_pos;

	public string[] bot_trigger;
	public Vector2 bot_time;

	public void botone(){

	}

	public void bot_meca(){
		// Clears every listed bool, then raises one at random, so exactly one is true. bot_trigger
		// must not be empty. The call then reschedules itself within bot_time.
		foreach(string trigger in bot_trigger){
			meca.SetBool (trigger, false);
		}
		meca.SetBool(bot_trigger[Random.Range(0, bot_trigger.Length)],true);
		Invoke ("bot_meca", Random.Range(this.bot_time.x, this.bot_time.y));
	}

	public void bottwo(){
		pause = false;
		Debug.Log ("One");
		// Every 3 seconds, the bot attacks when within 3 units of its target.
		if(target_distance < 3f && can_atk){
			meca.SetBool ("atk", true);
		}
	}
	
	public void bottree(){
	}
	
	public void botzero(){
	}

	public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){

	}
	
	public void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){ 

	}
	
	public void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){ 

	}
	
	public void OnStateMove (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){ 
	}
	
	public void OnStateIK (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){ 

	}
	
	public void OnStateMachineEnter (Animator animator, int stateMachinePathHash) {
	}
	
	public void OnStateMachineExit (Animator animator, int stateMachinePathHash) { 

	}



	public Vector3 direction_vector(Direction_vector direct){
		Vector3 direction = Vector3.zero;
		// nothing maps to zero. hit points at Target including height, or forward when there is no
		// target.
		if(direct == Direction_vector.nothing){
			
		} else if (direct ==  Direction_vector.backward){
			direction = -transform.forward;
		} else if (direct ==  Direction_vector.down){
			direction = -transform.up;
		}else if (direct ==  Direction_vector.forward){
			direction = transform.forward;
		} else if (direct ==  Direction_vector.hit){
			if(Target != null){
				direction = (Target.transform.position - transform.position).normalized;
			}else{
				direction = transform.forward;
			}
		} else if (direct ==  Direction_vector.up){
			direction = transform.up;
		}else if (direct ==  Direction_vector.right){
			direction = transform.right;
		}else if (direct ==  Direction_vector.left){
			direction = -transform.right;
		}
		return direction;
		
	}

}
