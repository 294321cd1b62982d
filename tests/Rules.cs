/*
 * Checks single rules and branches, each on a fresh Scene. Tests that need Start or timers call
 * Scene.Run themselves.
 */
using UnityEngine;
using Xunit;

// The rules and branches that the jobs rest on; the scene's Start has not run yet.
public class Rules {
	Scene s = new Scene();

	[Fact]
	public void EnumeratedDelegateSwitchesByName(){
		string called = "";
		// The lambdas follow the order of EMenuMode's values, because SetFunctionByName picks a
		// function by the value's index in Enum.GetValues.
		EnumeratedDelegate<Basic_anim.EMenuMode, System.Action> e = new EnumeratedDelegate<Basic_anim.EMenuMode, System.Action>(
			new System.Action[]{ () => called = "no", () => called = "Atk", () => called = "Jump_Start", () => called = "Jump", () => called = "Jump_end" });
		e.CurrentFunction();
		Assert.Equal("no", called);
		e.SetFunctionByName("Jump");
		e.CurrentFunction();
		Assert.Equal("Jump", called);
		Assert.Throws<System.ArgumentException>(() => s.player.change_action("Fly"));
	}

	[Fact]
	public void CalculGrowsWithLevel(){
		s.game.ilvl = 2;
		// With ilvl 2, Calcul(10) gives 30. Calcul_dmg passes cc.Player_atk, which is also 10, so
		// it gives 30 as well.
		Assert.Equal(30, s.game.Calcul(10));
		Assert.Equal(30, s.round.Calcul_dmg());
	}

	[Fact]
	public void HitTheGround(){
		GameObject g = new GameObject();
		g.transform.position = new Vector3(3, 5, 3);
		// (3, 5, 3) hits the ground's top at y = 0. x = 300 lies beyond the ground's 200 m
		// half-width, so the object's own position comes back.
		Assert.Equal("(3.00, 0.00, 3.00)", s.round.hit_the_ground(g).ToString());
		g.transform.position = new Vector3(300, 5, 3);
		Assert.Equal("(300.00, 5.00, 3.00)", s.round.hit_the_ground(g).ToString());
	}

	[Fact]
	public void SetUpKeepsAHigherLifeAndBotTimers(){
		s.game.life = 150;
		s.bot.bot_time = new Vector2(0, 0);
		Scene.Run(3f);
		Assert.Equal(150, s.player.life);
		Assert.False(s.bot.meca.GetBool("atk2") || s.bot.meca.GetBool("atk3"));
	}

	[Fact]
	public void TakeDmgIgnoredFromItselfWhileInvulnerableOrDead(){
		Scene.Run(0.02f);
		Basic_anim p = s.player, b = s.bot;
		p.takedmg(p);
		Assert.Equal(new[]{ 100f, 0f }, new[]{ p.life, p.combo });
		b.takedmg(p);
		b.takedmg(p);
		Assert.Equal(20, b.life);
		Assert.Equal(2, p.combo);
		Scene.Run(0.12f);
		b.dead = true;
		b.takedmg(p);
		Assert.Equal(20, b.life);
	}

	[Fact]
	public void DeathOfPlayerBotAndBoss(){
		Scene.Run(0.02f);
		s.player.takedmg_direct(1000);
		// 70 frames after the death the round is not yet over. Ten more frames end it.
		Scene.Run(1.4f);
		Assert.False(s.round.over);
		Scene.Run(0.2f);
		Assert.True(s.round.over);
		Assert.True(s.player != null);
		s.round.over = false;
		s.boss.takedmg_direct(1000);
		// A boss death raises ilvl, fakeloot and the character level by one each, but it counts no
		// killed bot.
		Assert.Equal(new[]{ 1, 1, 1, 0 }, new[]{ s.game.ilvl, s.game.fakeloot, s.game.perso[0].level, s.round.bot_killed });
		Assert.True(s.round.over);
	}

	[Fact]
	public void SelectAction(){
		Assert.Equal(-1, s.player.select_action("no"));
		Assert.Equal(-1, s.player.select_action("shoot"));
	}

	[Fact]
	public void FoodEndsTheRoundAtZeroEnergy(){
		// With energy 5 the round goes on. At 0, Food ends it.
		s.player.Energie = 5;
		s.player.Food();
		Assert.False(s.round.over);
		s.player.Energie = 0;
		s.player.Food();
		Assert.True(s.round.over);
	}
}
