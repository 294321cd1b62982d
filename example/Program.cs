/*
 * Drives one Scene through a fixed script and prints a "JOB n" line for each check. Every job
 * works on that one scene and its three characters, so the order of the jobs matters: job 7 hits
 * with the missile that job 6 fired, and the bot killed in job 10 stays gone for the jobs after
 * it. Time passes only through Scene.Run. Physics and animation events arrive only as the direct
 * calls and SendMessage calls made here.
 */
using System.Linq;
using UnityEngine;

// Does Unity's part: loads the scene, runs frames, makes the calls that animation events and physics would make,
// and prints what each job of the game's code gave back.
Scene s = new Scene();
Basic_anim p = s.player, b = s.bot, boss = s.boss;
// Five frames (0.1 × 50). Start runs during these frames, because it has not yet run when the
// Scene is built.
Scene.Run(0.1f);
Job(1, "set-up: actions " + string.Join(",", p.Enum.functions.Select(f => f.Method.Name)) + "; player life " + p.life + " atk " + p.pow_atk
	+ " weapon " + p.stuffpos.transform.GetChild(0).name + " skill " + p.transform.GetChild(1).name
	+ "; bot life " + b.life + " atk " + b.pow_atk + " weapon " + b.stuffpos.transform.GetChild(0).name);
Job(2, "boss: life " + boss.life + " atk " + boss.pow_atk + " scale " + boss.transform.localScale + " boss " + boss.boss);

p.change_action("Jump_Start");
Scene.Run(0.02f);
// At normalized time 0.25 the Jump_curve gives 0 + (1 − 0) × 0.25 / 0.5 = 0.5, the height that
// ActionsJump expects one frame later.
p.meca.Play("jump", 0, 0.25f);
p.change_action("Jump");
Scene.Run(0.02f);
float top = p.transform.position.y;
p.change_action("Jump_end");
p.meca.Play("move", 0, 0);
Scene.Run(0.2f);
string unknown = "accepted";
// Enum.Parse in SetFunctionByName throws ArgumentException for a name the enum lacks, and Rules
// expects change_action to pass that exception on.
try { p.change_action("Fly"); } catch (System.ArgumentException) { unknown = "throws"; }
Job(3, "actions: jump from " + p.jump_start + " up to " + top + ", landed at " + p.transform.position.y + "; unknown action " + unknown);

Vector3 from = p.transform.position;
// inpot[0] is the player's stick. PlayerMovement expects v = −1 to carry the player 3 to 5 m along
// +z in one second, with Vertical reading 1.
s.round.inpot[0].v = -1;
Scene.Run(1f);
Job(4, "movement: walked from " + from + " to " + p.transform.position + ", animator Vertical " + p.meca.GetFloat("Vertical"));
p.strafe = true;
s.round.inpot[0] = new easy.Stick{ h = 1 };
Scene.Run(0.1f);
Job(4, "strafe: turned to " + p.transform.eulerAngles.y + " degrees");
s.round.inpot[0] = new easy.Stick();

string first = b.Target.name;
// Moving the bot's destination onto the bot and parenting it there means the bot has arrived at
// once. After 3 s, BotBehaviour expects the ball to be its target.
b.Target_move.transform.position = b.transform.position;
b.Target_move.transform.parent = b.transform;
Scene.Run(3f);
string second = b.Target.name + " at " + b.target_distance + " m, atk " + b.meca.GetBool("atk");
s.ball_game.controler = b;
Scene.Run(0.02f);
p.auto_target = true;
p.Target = null;
Scene.Run(0.02f);
string chosen = p.Target.name;
p.auto_target = false;
p.Target = null;
Scene.Run(0.02f);
Job(5, "bot: heads for " + first + ", then the " + second + ", with the ball for " + b.Target.name + "; trigger "
	+ string.Join(",", b.bot_trigger.Where(t => b.meca.GetBool(t))) + "; player's target " + chosen + ", else " + p.Target.name + " at " + p.Target.transform.position);

p.Every_Start();
GameObject shot = GameObject.Find("missile(Clone)");
Job(6, "attack: " + p.transform.GetChild(2).name + ", sound " + p.odio.isPlaying + ", " + shot.name + " by " + shot.GetComponent<Missile>().mono.name
	+ ", armed " + p.Explosion_obj.name + ", dash " + p.Dmg_on_dash + ", push " + p.velocity_boost_on_impact + ", can_move " + p.can_move
	+ ", agent stopped " + p.nav.isStopped);
p.Every_End();
Job(6, "attack end: can_move " + p.can_move + ", agent stopped " + p.nav.isStopped);

// This is what Unity would send when the missile's trigger meets the bot's box. The bot goes from
// 30 to 20 life, as TakingAHit expects.
shot.SendMessage("OnTriggerEnter", b.GetComponent<BoxCollider>());
Job(7, "hit: bot life " + b.life + ", energy " + b.Energie + ", invulnerable " + b.invu + ", player combo " + p.combo + ", text "
	+ GameObject.Find("txt_dmg(Clone)").GetComponent<txtdmg>().st + ", score " + s.round.score);

Scene.Run(0.02f);
Job(8, "explosion: " + GameObject.Find("explosion(Clone)").name + ", bot life " + b.life + ", boss life " + boss.life + ", score " + s.round.score);

p.takedmg_direct(5);
// Each call takes away one of the 3 hearts and redraws UIlife with one ♥ per heart left.
p.takedmgB();
Job(9, "direct damage: player life " + p.life + "; hearts " + s.round.life + " shown " + s.round.UIlife.text);

b.takedmg_direct(100);
Scene.Run(0.02f);
string bot_dead = "level " + s.game.perso[0].level + ", bots killed " + s.round.bot_killed + ", controller " + (b.car == null ? "removed" : "kept");
Scene.Run(3f);
p.takedmg_direct(1000);
// 80 frames. Rules finds round.over still false after 70 frames and set by 80.
Scene.Run(1.6f);
string over = "round over " + s.round.over;
p.wakeup();
boss.takedmg_direct(1000);
Job(10, "death: bot " + bot_dead + ", destroyed " + (b == null) + "; player " + over + ", wakeup with life " + p.life
	+ "; boss: ilvl " + s.game.ilvl + ", fakeloot " + s.game.fakeloot);

Job(11, "energy " + p.Energie + ", distance score " + s.round.score_distance);

p.transform.position = new Vector3(0, -200, 0);
Scene.Run(0.02f);
Job(12, "respawn: at " + p.transform.position);

p.Mount = s.horse;
p.Go_Mount();
string mounted = "isMount " + p.isMount + " max_speed " + p.max_speed;
p.Dis_Mount();
Job(13, "mount: " + mounted + "; dismounted: isMount " + p.isMount + " max_speed " + p.max_speed + " can_move " + p.can_move);

// The horse's box is 1 m deep, so it now starts 0.3 m in front of the player's centre.
// NavMeshAndSensing expects the forward check to find it there.
s.horse.transform.position = p.transform.position + p.transform.forward * 0.8f;
p.meca.Play("move", 0, 0);
Scene.Run(0.02f);
p.Check_animtion();
p.SendMessage("OnTriggerEnter", s.horse.GetComponent<BoxCollider>());
string touched = p.Colliderhit.name;
p.SendMessage("OnControllerColliderHit", new ControllerColliderHit{ gameObject = s.ground, normal = Vector3.up });
p.rig.velocity = Vector3.one;
p.SendMessage("OnCollisionStay", new Collision{ gameObject = s.horse });
p.setboost(2);
// select_action returns the index in the Action list set in Scene: atk gives 1, and no, which is
// absent from the list, gives −1.
Job(14, "sensing: agent to " + p.nav.destination + ", ahead " + p.hit_forward_obj.name + ", on ground " + p.OnGroud
	+ ", sees player " + p.check_player(s.horse.transform.position + Vector3.up, p.transform.position - s.horse.transform.position)
	+ ", info " + p.info + ", touched " + touched + ", ground normal " + p.surfaceNormal + ", horse stops rigidbody " + p.rig.velocity
	+ ", action atk " + p.select_action("atk") + " no " + p.select_action("no") + ", boost " + p.boost);

static void Job(int n, string result){
	System.Console.WriteLine("JOB " + n + " " + result);
}
