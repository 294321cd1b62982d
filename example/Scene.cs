/*
 * Builds the whole scene in its constructor, in the order a Unity load would leave it. First come
 * the ground and marker objects, then the inactive prefabs, then the managers, and last the three
 * characters with their inspector values. The example and each test build a fresh Scene. Run is
 * the only way time passes, always in whole frames of 0.02 s.
 */
using UnityEngine;

// The one scene, built as data as Unity would load it (the host's part): ground, camera, respawn point, the game's
// managers, blank placeholder prefabs, and a player, a sport bot and a boss with what the inspector would set.
public class Scene {
	public GameManager game;
	public easy round;
	public sport ball_game;
	public Basic_anim player, bot, boss;
	public GameObject ground, horse;

	public Scene(){
		PlayerLoop.Clear();
		ground = Thing("Terrain", "Terrain", Vector3.zero);
		// A centre of −0.5 and a height of 1 put the ground's top at y = 0, spanning −200 to 200
		// in x and z. Beyond that range a downward ray finds nothing.
		Box(ground, new Vector3(0, -0.5f, 0), new Vector3(400, 1, 400));
		Thing("Camera", "MainCamera", new Vector3(0, 10, -10)).AddComponent<Camera>();
		Thing("Respawn", "Respawn", new Vector3(0, 0, -5));
		horse = Thing("horse", "Cheval", new Vector3(-5, 0, -5));
		Box(horse, new Vector3(0, 1, 0), new Vector3(1, 2, 1));

		Prefab("txt_dmg").AddComponent<txtdmg>();
		GameObject missile = Prefab("missile");
		missile.AddComponent<Missile>();
		Box(missile, Vector3.zero, Vector3.one).isTrigger = true;

		game = new GameObject("GameManager").AddComponent<GameManager>();
		game.weapon = new Weapon[]{ new Weapon{ iam = Prefab("weapon") } };
		game.perso = new GameManager.Perso[]{ new GameManager.Perso() };
		round = new GameObject("easy").AddComponent<easy>();
		round.UIlife = round.gameObject.AddComponent<UIlife>();
		round.hit_pos = Thing("hit_pos", "Untagged", Vector3.zero);
		round.inpot = new easy.Stick[]{ new easy.Stick() };
		ball_game = new GameObject("sport").AddComponent<sport>();
		ball_game.ball = Thing("ball", "Untagged", new Vector3(10, 0, 10)).transform;
		// Indexed by team. A team-0 bot holding the ball heads for the goal at z = 50.
		ball_game.equip = new sport.Equip[]{
			new sport.Equip{ goal = Thing("goal0", "Untagged", new Vector3(0, 0, 50)).transform },
			new sport.Equip{ goal = Thing("goal1", "Untagged", new Vector3(0, 0, -50)).transform }
		};

		player = Character("player", Vector3.zero, 8);
		player.get_stuff = true;
		player.skill = Prefab("skill");
		player.max_life = 100;
		player.add_score_by_distance = true;
		player.make = "atk";
		player.shootpos = new Vector3(0, 1, 0);
		// The order matters: select_action("atk") gives 1 because jump takes index 0.
		player.Action = new System.Collections.Generic.List<Basic_anim.Anim>{
			new Basic_anim.Anim{ mode = Basic_anim.Imake.jump }, new Basic_anim.Anim{ mode = Basic_anim.Imake.atk }
		};
		player.toutletemps = new Basic_anim.Anim{ attackFX = Prefab("attack_fx"), soundFX = new AudioClip(), shoot = missile,
			Explosion = Prefab("explosion"), Dmg_on_dash = 2, Velo_on_dash = 0.1f, direct = Basic_anim.Direction_vector.forward,
			boost = 0.1f, stop_move = true, ready = true };

		bot = Character("bot", new Vector3(5, 0, 10), 9);
		bot.bot = true;
		bot.get_stuff = true;
		bot.stuff_obj = new GameObject[]{ game.weapon[0].iam };
		bot.Target_move = Thing("spot", "Untagged", new Vector3(5, 0, 20));
		bot.zone_aggro = 2.5f;
		bot.bot_trigger = new string[]{ "atk2", "atk3" };
		bot.bot_time = new Vector2(1, 2);

		// As a spawner would, before its Start
		boss = Character("boss", new Vector3(-10, 0, 20), 9);
		boss.bot = true;
		boss.team = 1;
		boss.Target_move = ball_game.ball.gameObject;
		// Called before the first frame, as a spawner would do. BossSetUp then expects life 200,
		// attack 15 and a y scale of 2.
		boss.setup_boss();
	}

	// Unity's frames, at 50 a second
	public static void Run(float seconds){
		// The frame count is rounded: 0.1 s gives 5 frames, 1.6 s gives 80, and anything under
		// 0.01 s gives none.
		for(int i = 0; i < System.Math.Round(seconds * 50); i++){
			PlayerLoop.Frame(0.02f);
		}
	}

	static GameObject Thing(string name, string tag, Vector3 pos){
		GameObject g = new GameObject(name);
		g.tag = tag;
		g.transform.position = pos;
		return g;
	}

	static BoxCollider Box(GameObject g, Vector3 center, Vector3 size){
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		return box;
	}

	/// <summary>
	/// The prefab is inactive, so Physics leaves its boxes out of every cast. The tests find copies
	/// of it by the name with "(Clone)" added.
	/// </summary>
	static GameObject Prefab(string name){
		GameObject g = new GameObject(name);
		g.SetActive(false);
		return g;
	}

	static Basic_anim Character(string name, Vector3 pos, int layer){
		GameObject g = Thing(name, "Player", pos);
		g.layer = layer;
		g.AddComponent<Animator>();
		g.AddComponent<CharacterController>();
		g.AddComponent<AudioSource>();
		g.AddComponent<Rigidbody>();
		g.AddComponent<NavMeshAgent>();
		// A 1 × 2 × 1 box centred 1 m up spans y = 0 to 2, so the character stands on the ground's
		// top.
		Box(g, new Vector3(0, 1, 0), new Vector3(1, 2, 1));
		Basic_anim c = g.AddComponent<Basic_anim>();
		c.stuffpos = new GameObject(name + "_hand");
		c.stuffpos.transform.parent = g.transform;
		// The curve rises from 0 to 1 at half the jump and falls back to 0 at its end.
		c.Jump_curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
		c.lerpSpeed = 10;
		c.see_txt = true;
		return c;
	}
}
