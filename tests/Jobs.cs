/*
 * Runs each job as an xUnit fact on a freshly built Scene. xUnit makes a new Jobs instance for
 * every test, and the constructor runs 0.1 s of frames first. The assertions pin the outcomes the
 * example prints. They read them only from component fields, the animator's parameters and objects
 * found by name.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of JOBS.md, through Basic_anim in the example's scene, its frames run by the stand-in's player loop.
public class Jobs {
	Scene s = new Scene();
	Basic_anim p, b, boss;

	public Jobs(){
		p = s.player;
		b = s.bot;
		boss = s.boss;
		Scene.Run(0.1f);
	}

	[Fact]
	public void SetUpOfACharacter(){
		Assert.Equal("no", p.Enum.CurrentFunction.Method.Name);
		// The player's life comes from GameManager's life, which is 100 here. Rules shows that a
		// larger value, 150, is kept.
		Assert.Equal(new[]{ 100f, 10f, 100f }, new[]{ p.life, p.pow_atk, s.game.life });
		Assert.Equal(new[]{ 30f, 5f }, new[]{ b.life, b.pow_atk });
		Assert.Equal("weapon(Clone)", p.stuffpos.transform.GetChild(0).name);
		Assert.Equal("weapon(Clone)", b.stuffpos.transform.GetChild(0).name);
		Assert.Equal("skill(Clone)", p.transform.GetChild(1).name);
		Assert.Equal(p.fake_target.gameObject, p.Target);
		Assert.Equal(0, p.Target.transform.position.y);
	}

	[Fact]
	public void BossSetUp(){
		Assert.Equal(new[]{ 200f, 15f }, new[]{ boss.life, boss.pow_atk });
		Assert.Equal(2, boss.transform.localScale.y);
		Assert.True(boss.boss);
	}

	[Fact]
	public void ActionsJump(){
		p.change_action("Jump_Start");
		Scene.Run(0.02f);
		p.meca.Play("jump", 0, 0.25f);
		p.change_action("Jump");
		Scene.Run(0.02f);
		Assert.Equal(0.5f, p.transform.position.y, 3);
		p.change_action("Jump_end");
		Scene.Run(0.02f);
		Assert.Equal(0, p.jump_me);
	}

	[Fact]
	public void PlayerMovement(){
		s.round.inpot[0].v = -1;
		Scene.Run(1f);
		// With max_speed 5, the value Mount shows when unmounted, one second covers at most 5 m.
		// The lower bound of 3 m allows for starting from rest.
		Assert.InRange(p.transform.position.z, 3f, 5f);
		Assert.Equal(p.max_speed, p.move_speed, 1);
		Assert.Equal(1, p.meca.GetFloat("Vertical"));
	}

	[Fact]
	public void BotBehaviour(){
		Assert.Equal(b.Target_move, b.Target);
		b.Target_move.transform.parent = b.transform;
		// At local zero the destination sits on the bot, so the bot has already arrived.
		b.Target_move.transform.localPosition = Vector3.zero;
		Scene.Run(3f);
		Assert.Equal(s.ball_game.ball.gameObject, b.Target);
		Assert.True(b.meca.GetBool("atk"));
		// XOR: exactly one of the bot's two triggers is set.
		Assert.True(b.meca.GetBool("atk2") ^ b.meca.GetBool("atk3"));
		s.ball_game.controler = b;
		Scene.Run(0.02f);
		Assert.Equal(s.ball_game.equip[0].goal.gameObject, b.Target);
		p.auto_target = true;
		p.Target = null;
		Scene.Run(0.02f);
		Assert.Contains(p.Target, new[]{ b.gameObject, boss.gameObject });
	}

	[Fact]
	public void Attack(){
		p.Every_Start();
		Assert.Equal(p, GameObject.Find("missile(Clone)").GetComponent<Missile>().mono);
		Assert.Equal("attack_fx(Clone)", p.transform.GetChild(2).name);
		Assert.True(p.odio.isPlaying);
		Assert.False(p.can_move);
		Assert.True(p.nav.isStopped);
		// Velo_on_dash 0.1 in the forward direction gives 0.1 along z.
		Assert.Equal(0.1f, p.velocity_boost_on_impact.z, 3);
		Scene.Run(1.1f);
		Assert.Null(GameObject.Find("missile(Clone)"));
		p.Every_End();
		Assert.True(p.can_move);
		Assert.False(p.nav.isStopped);
	}

	[Fact]
	public void TakingAHit(){
		p.Every_Start();
		GameObject.Find("missile(Clone)").SendMessage("OnTriggerEnter", b.GetComponent<BoxCollider>());
		// 30 life minus the player's attack of 10. The damage text shows 10, and combo counts this
		// one hit.
		Assert.Equal(20, b.life);
		Assert.Equal(10, b.Energie);
		Assert.InRange(s.round.score, 150, 249);
		Assert.Equal(1, p.combo);
		Assert.Equal("10", GameObject.Find("txt_dmg(Clone)").GetComponent<txtdmg>().st);
		Assert.True(b.invu);
		// Six frames end the invulnerability that the hit started.
		Scene.Run(0.12f);
		Assert.False(b.invu);
	}

	[Fact]
	public void Explosion(){
		p.Every_Start();
		Scene.Run(0.02f);
		Assert.NotNull(GameObject.Find("explosion(Clone)"));
		Assert.Equal(29, b.life);
		Assert.Equal(200, boss.life);
		Assert.Equal(25, s.round.score);
	}

	[Fact]
	public void DirectDamageAndHearts(){
		p.takedmg_direct(5);
		Assert.Equal(95, p.life);
		p.takedmgB();
		// 3 hearts minus one, and UIlife writes one ♥ per heart. Two more calls bring the count to
		// 0 and end the round.
		Assert.Equal(2, s.round.life);
		Assert.Equal("♥♥", s.round.UIlife.text);
		Assert.False(s.round.over);
		p.takedmgB();
		p.takedmgB();
		Assert.True(s.round.over);
	}

	[Fact]
	public void DeathAndRevival(){
		b.takedmg_direct(100);
		Scene.Run(0.02f);
		Assert.True(b.dead);
		Assert.True(b.meca.GetBool("dead"));
		// The dead bot has lost its CharacterController one frame after death.
		Assert.True(b.car == null);
		Assert.Equal(1, s.game.perso[0].level);
		Assert.Equal(1, s.round.bot_killed);
		Scene.Run(3f);
		// True once the bot's object is destroyed, which these 150 frames cover.
		Assert.True(b == null);
		boss.takedmg_direct(1000);
		boss.wakeup();
		Assert.False(boss.dead);
		Assert.InRange(boss.life, 30, 59);
	}

	[Fact]
	public void EnergyAndScore(){
		s.round.inpot[0].v = -1;
		Scene.Run(1f);
		Assert.Equal(3, p.Energie);
		Assert.InRange(s.round.score_distance, 1, 5);
	}

	[Fact]
	public void Respawn(){
		p.transform.position = new Vector3(0, -200, 0);
		// The bot is also moved far away. The test expects it to end up within 0.5 m of the
		// respawned player.
		b.transform.position = new Vector3(150, 0, 150);
		Scene.Run(0.04f);
		Assert.Equal("(0.00, 0.00, -5.00)", p.transform.position.ToString());
		Assert.InRange(Vector3.Distance(b.transform.position, p.transform.position), 0, 0.5f);
	}

	/// <summary>
	/// Receives, by name, the messages that mounting and dismounting send to the Mount object.
	/// </summary>
	class Horse : MonoBehaviour {
		public string told;
		void Go_Mount(){ told = "Go_Mount"; }
		void Dis_Mount(){ told = "Dis_Mount"; }
	}

	[Fact]
	public void Mount(){
		Horse horse = s.horse.AddComponent<Horse>();
		p.Mount = s.horse;
		p.Go_Mount();
		Assert.Equal("Go_Mount", horse.told);
		Assert.Equal(15, p.max_speed);
		Assert.True(p.isMount);
		p.Dis_Mount();
		Assert.Equal("Dis_Mount", horse.told);
		Assert.Equal(5, p.max_speed);
		Assert.True(p.can_move);
	}

	[Fact]
	public void NavMeshAndSensing(){
		p.Target = s.horse;
		Scene.Run(0.02f);
		Assert.Equal(s.horse.transform.position.ToString(), p.nav.destination.ToString());
		// Moving the horse 0.8 m ahead puts its box 0.3 m in front of the player, where the
		// forward check must find it.
		s.horse.transform.position = p.transform.position + p.transform.forward * 0.8f;
		Scene.Run(0.02f);
		Assert.Equal(s.horse, p.hit_forward_obj);
		Assert.True(p.OnGroud);
		Assert.True(b.check_player(s.horse.transform.position + Vector3.up, -Vector3.forward));
		p.meca.Play("move", 0, 0);
		p.Check_animtion();
		Assert.Equal("Move", p.info);
		p.SendMessage("OnTriggerEnter", s.horse.GetComponent<BoxCollider>());
		Assert.Equal(s.horse, p.Colliderhit.gameObject);
		p.SendMessage("OnControllerColliderHit", new ControllerColliderHit{ gameObject = s.ground, normal = Vector3.up });
		Assert.True(p.surfaceNormal.y > 0);
		p.rig.velocity = Vector3.one;
		p.SendMessage("OnCollisionStay", new Collision{ gameObject = s.horse });
		Assert.Equal(0, p.rig.velocity.magnitude);
		// Index 1 in the Action list, right after jump.
		Assert.Equal(1, p.select_action("atk"));
		p.setboost(2);
		Assert.Equal(2, p.boost);
	}
}
