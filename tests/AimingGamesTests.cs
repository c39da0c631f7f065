/*
 * Covers the aiming games, where a shot is a pointer press and release at a point and the hit
 * itself is reported with Host.Touch. Each test first spends a life or a miss on a wrong target
 * and checks the count or level. It then loops, waiting with Play.Until for the game to accept
 * input or finish, until the game is over and won.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class AimingGamesTests
{
	/// <summary>Pointer at the point, button 0 down for one frame, up the next (aim and shoot).</summary>
	static void Fire(Vector3 at)
	{
		Host.MouseAt(at);
		Host.Mouse(0, true);
		// The release comes one frame after the press, so the game sees a separate down frame and
		// up frame.
		Host.Step(Host.FrameTime);
		Host.Mouse(0, false);
		Host.Step(Host.FrameTime);
	}

	[Fact]
	public void PaintBallMain_GoodWordBoxCostsALifeThenBadBoxesWin()
	{
		var game = Play.Load<PaintBallMain>(Scenes.PaintBallMain);
		// A box counts as good when the ObjectSequence on its fifth child (index 4) currently
		// shows a child whose name contains "good".
		bool Good(Transform box) => box.GetChild(4).GetComponent<ObjectSequence>().CurrentChild.name.Contains("good");
		void Shoot(Transform box)
		{
			Fire(box.position);
			// The bullet is the clone spawned by the shot, named after its original plus
			// "(Clone)", and its contact with the box is reported directly.
			Host.Touch(GameObject.Find("Bullet(Clone)"), box.gameObject);
			Host.Step(Host.FrameTime);
		}
		Host.Step(0.1f);
		// Shooting a good box is the mistake: lives drop to 2.
		Shoot(game.Boxes.First(Good));
		Assert.Equal(2, game.lifeHUD.lifes);
		while (!game.isOver)
		{
			Assert.True(Play.Until(() => game.isOver || game.gun.canShoot && game.canHit));
			if (game.isOver) break;
			var target = game.Boxes.First(b => b.gameObject.activeSelf && !Good(b));
			Shoot(target);
			// The knocked-off box flies through a neighbour: both stay.
			var neighbour = game.Boxes.First(b => b != target && b.gameObject.activeSelf);
			Host.Touch(target.gameObject, neighbour.gameObject);
			Host.Step(Host.FrameTime);
			// Object's != treats a destroyed object as null, so this proves neither box was
			// destroyed by the collision.
			Assert.True(target != null && neighbour != null);
		}
		Assert.True(game.won);
		// Winning means all rounds were played: the round index has reached maxRounds.
		Assert.Equal(game.maxRounds, game.currentRoundIndex);
	}

	[Fact]
	public void WakeUpMonekeyGame_MissThenReloadKeepsTheLevelThenHitsWin()
	{
		var game = Play.Load<WakeUpMonekeyGame>(Scenes.WakeUpMonekeyGame);
		Host.Step(0.1f);
		Fire(GameObject.Find("Monkey").transform.position);
		// A fired shot with no contact is a miss. It only shows as the nuca leaving its parent
		// once it is launched.
		Assert.True(Play.Until(() => GameObject.Find("nuca").transform.parent == null));
		Host.Step(1);
		Play.Click("Reload");
		Host.Step(0.1f);
		Assert.Equal("Cannon", GameObject.Find("nuca").transform.parent.name);
		// After Reload the nuca is back under Cannon and the level index is still 0, so a miss
		// does not advance the level.
		Assert.Equal(0, game.currentLevelIndex);
		while (!game.isOver)
		{
			Assert.True(Play.Until(() => game.isOver || game.canClick));
			if (game.isOver) break;
			var monkey = GameObject.Find("Monkey");
			Fire(monkey.transform.position);
			Assert.True(Play.Until(() => GameObject.Find("nuca").transform.parent == null));
			Host.Touch(GameObject.Find("nuca"), monkey);
			// A hit must set the monkey's first child sequence to index 2.
			Assert.Equal(2, monkey.transform.GetChild(0).GetComponent<ObjectSequence>().CurrentChildIndex);
		}
		Assert.True(game.won);
	}

	[Fact]
	public void HedgehodManager_ObstacleCostsALifeThenGatesWin()
	{
		var game = Play.Load<HedgehodManager>(Scenes.HedgehodManager);
		var rb = game.projectile.GetComponent<Rigidbody2D>();
		void Launch()
		{
			Fire(Vector3.zero);
			// A launch is confirmed once the projectile's Rigidbody2D moves right, with velocity.x
			// above 0.
			Assert.True(Play.Until(() => rb.velocity.x > 0));
		}
		Host.Step(0.1f);
		Launch();
		Host.Touch(game.projectile.gameObject, GameObject.Find("Obstacle"));
		Assert.Equal(2, game.life.lifes);
		Play.Click("Reload");
		Host.Step(0.1f);
		Assert.True(game.lion.canHit); // the release over the button did not launch
		while (!game.isOver)
		{
			Assert.True(Play.Until(() => game.isOver || game.lion.canHit));
			if (game.isOver) break;
			Launch();
			// Each round counts as passed by touching the Gate with the projectile.
			Host.Touch(game.projectile.gameObject, GameObject.Find("Gate"));
		}
		Assert.True(game.won);
		Assert.Equal(2, game.life.lifes);
	}
}
