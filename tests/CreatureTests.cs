using System.Collections.Generic;
using System.Linq;
using SwipeControls;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

// Counts the live copies of the blood prefab.
class Blood : MonoBehaviour
{
	/// <summary>
	/// Rises in Awake and falls in OnDestroy, so it equals the number of Blood objects currently
	/// alive; being static, it is shared by every test that spawns blood.
	/// </summary>
	public static int live;

	void Awake() { live++; }
	void OnDestroy() { live--; }
}

public class CreatureTests
{
	[Fact]
	public void EmptyNeedsCostHealthEachTick()
	{
		World.New();
		var animal = World.Add("Animal", typeof(Bot), typeof(Health), typeof(AirStat), typeof(Satiety), typeof(WaterStat));
		World.Load();
		var health = animal.GetComponent<Health>();
		var messages = new List<string>();
		health.Damaged += (source, hurt, message) => messages.Add(message);

		// While every need is at its starting value, a 0.1 s tick costs no health.
		World.Run(0.1f);
		Assert.Equal(100, health.Value);

		// Zeroing all three needs makes each of them hurt on the next tick.
		foreach (var need in new StatAbility[] { animal.GetComponent<AirStat>(), animal.GetComponent<Satiety>(), animal.GetComponent<WaterStat>() })
			need.Value = 0;
		World.Run(0.1f);
		// Each empty need raises Damaged with its own message, in the order air, food, water.
		Assert.Equal(new[] { "Not enough air", "starving", "thirst" }, messages);
		// Per-second costs of 20 for air, 1 for food and 0.3 for water, scaled by the 0.1 s tick,
		// give 2.13 damage, so health ends at 97.87.
		Assert.Equal(100 - (20 + 1 + 0.3f) * 0.1f, health.Value, 4);
	}

	[Fact]
	public void KilledBotIsBrokenAndRemovedLater()
	{
		World.New();
		var bot = World.Add("Bot", typeof(Bot), typeof(CharacterController), typeof(Rigidbody), typeof(Health), typeof(Breakeable), typeof(PeacefulAbility));
		var breakeable = bot.GetComponent<Breakeable>();
		breakeable.model = World.AddTo(bot, "Model");
		breakeable.brokenModel = World.AddTo(bot, "Broken");
		breakeable.brokenModel.SetActive(false);
		var health = bot.GetComponent<Health>();
		World.Load();
		int damaged = 0, deaths = 0;
		health.Damaged += (source, hurt, message) => damaged++;
		health.Death += (dead, message) => deaths++;

		// 30 damage leaves 70 and returns false. The next 100 kills the bot and returns true. A
		// further hit on the dead bot returns false and raises neither event, so the counts end at
		// two Damaged and one Death.
		Assert.False(health.ApplyDamage(null, "bite", 30, true));
		Assert.Equal(70, health.Value);
		Assert.True(health.ApplyDamage(null, "bite", 100, true));
		Assert.False(health.ApplyDamage(null, "bite", 100, true));
		Assert.Equal((2, 1), (damaged, deaths));
		// After death the bot carries a CapsuleCollider of height 2, its model is swapped for the
		// broken one, and every ability is off.
		Assert.Equal(2, bot.GetComponent<CapsuleCollider>().height);
		Assert.False(breakeable.model.activeSelf);
		Assert.True(breakeable.brokenModel.activeSelf);
		Assert.All(bot.GetComponent<Bot>().abilities, ability => Assert.False(ability.active));

		// 100 s pass, then RefreshTimer restarts the removal countdown. The bot survives a further
		// 119 s and is gone 2 s later, so the delay after a refresh lies between 119 and 121 s.
		World.Run(100, 1);
		DestroyManager.RefreshTimer(bot);
		World.Run(119, 1);
		// These null checks use Unity's object equality, which reports a destroyed object as equal
		// to null.
		Assert.True(bot != null);
		World.Run(2, 1);
		Assert.True(bot == null);
	}

	[Fact]
	public void DeadPlayerLosesAndResurrects()
	{
		World.New();
		var losePanel = World.Add("LosePanel");
		losePanel.SetActive(false);
		World.Add<GameManager>("GameManager").losePanel = losePanel;
		var player = World.Add("Player", typeof(Player), typeof(Rigidbody), typeof(Health), typeof(PeacefulAbility));
		World.Load();
		var health = player.GetComponent<Health>();

		// 500 exceeds the full 100 health, so one fall kills the player at once: the lose panel
		// shows and every ability turns off.
		health.ApplyDamage(null, "fall", 500, false);
		Assert.True(losePanel.activeSelf);
		Assert.All(player.GetComponent<Player>().abilities, ability => Assert.False(ability.active));

		// Resurrect restores full health of 100 and turns the abilities back on.
		health.Resurrect();
		Assert.All(player.GetComponent<Player>().abilities, ability => Assert.True(ability.active));
		Assert.Equal(100, health.Value);
	}

	[Fact]
	public void FoodInReachIsEatenAfterThePress()
	{
		World.New();
		var ui = World.Add<UIController>("UI");
		ui.progressIcon = World.Add<Image>("Icon");
		ui.progressBar = World.Add<Image>("Bar");
		var player = World.Add("Player", typeof(Player), typeof(Health), typeof(Satiety), typeof(Venom), typeof(EatAbility));
		var eat = player.GetComponent<EatAbility>();
		eat.button = World.Add<Button>("EatButton");
		eat.buttonSprite = new Sprite();
		eat.trigger = World.AddTo<PlayerTriggerCollider>(player, "Mouth");
		var food = World.Add("Food", typeof(Food), typeof(Collider));
		food.GetComponent<Food>().size = 2;
		World.Load();
		var stats = new StatAbility[] { player.GetComponent<Health>(), player.GetComponent<Satiety>(), player.GetComponent<Venom>() };
		foreach (var stat in stats)
			stat.Value = 10;
		Assert.False(eat.button.gameObject.activeSelf);

		// The mouth trigger is sent the food's collider by hand. The eat button appears only after
		// a frame has run.
		eat.trigger.gameObject.SendMessage("OnTriggerEnter", food.GetComponent<Collider>());
		World.Run(0.1f);
		Assert.True(eat.button.gameObject.activeSelf);
		// After the press and 0.2 s, the progress icon shows the ability's button sprite and the
		// bar reads 0.45.
		eat.button.onClick.Invoke();
		World.Run(0.2f);
		Assert.Same(eat.buttonSprite, ui.progressIcon.sprite);
		Assert.Equal(0.45f, ui.progressBar.fillAmount, 4);

		World.Run(0.4f);
		// By 0.6 s after the press, the size-2 food is destroyed and the ability holds no food or
		// activators.
		Assert.True(food == null);
		Assert.Null(eat.currentFood);
		Assert.Empty(eat.activators);
		// Health, satiety and venom each rise from 10 to 30 from this one meal.
		Assert.All(stats, stat => Assert.Equal(30, stat.Value, 4));
		// The progress bar is hidden within 1.1 s after eating ends.
		World.Run(1.1f);
		Assert.False(ui.progressBar.gameObject.activeSelf);
	}

	[Fact]
	public void SprintSpeedsUpEveryMoveAndDrainsEndurance()
	{
		World.New();
		var player = World.Add("Player", typeof(Player), typeof(CharacterController), typeof(Endurance), typeof(MoveAbility), typeof(FlyAbility));
		var sprint = World.Sprint(player);
		World.Load();
		var endurance = player.GetComponent<Endurance>();
		var moves = player.GetComponent<Player>().GetAbilities<BaseMoveAbility>();

		// Sprint doubles speedMultiplier on every BaseMoveAbility, including flying. It drains
		// endurance by 0.5 per 0.1 s, which is 5 per second.
		sprint.Enable();
		Assert.All(moves, move => Assert.Equal(2, move.speedMultiplier));
		World.Run(0.1f);
		Assert.Equal(99.5f, endurance.Value, 4);
		sprint.Disable();
		Assert.All(moves, move => Assert.Equal(1, move.speedMultiplier));

		// With endurance at 5, one sprinting tick is enough to lock the sprint button and switch
		// sprint off.
		sprint.Enable();
		endurance.Value = 5;
		World.Run(0.1f);
		Assert.False(sprint.button.interactable);
		Assert.False(sprint.active);
	}

	[Fact]
	public void EnduranceRegeneratesStandingWalkingNotSprinting()
	{
		World.New();
		var player = World.Add("Player", typeof(Player), typeof(CharacterController), typeof(Endurance), typeof(MoveAbility));
		var sprint = World.Sprint(player);
		var endurance = player.GetComponent<Endurance>();
		endurance.regeneration = 4;
		World.Load();
		endurance.Value = 50;

		// With regeneration 4 and MoveAbility active, 0.1 s standing adds 0.2.
		World.Run(0.1f);
		Assert.Equal(50.2f, endurance.Value, 4);
		sprint.Enable();
		// While sprinting there is no gain, only the 0.5 drain, so endurance falls from 50.2 to
		// 49.7.
		World.Run(0.1f);
		Assert.Equal(50.2f - 0.5f, endurance.Value, 4);
		sprint.Disable();
		// Once MoveAbility is deactivated, the same 0.1 s adds 1.0, taking endurance from 49.7 to
		// 50.7.
		player.GetComponent<MoveAbility>().AddDeactivator(this);
		World.Run(0.1f);
		Assert.Equal(50.7f, endurance.Value, 4);
	}

	[Fact]
	public void SleepinessPutsWalkerToSleepAndSlowsFlierOnce()
	{
		World.New();
		var walker = World.Add("Walker", typeof(Bot), typeof(CharacterController), typeof(PathFindAbility), typeof(MoveAbility), typeof(Sleepinness), typeof(SleepAbility));
		var animator = World.AddTo<Animator>(walker, "Model");
		var flier = World.Add("Flier", typeof(Bot), typeof(CharacterController), typeof(PathFindAbility), typeof(FlyAbility), typeof(Sleepinness));
		var fly = flier.GetComponent<FlyAbility>();
		fly.moveSpeed = 4;
		World.Load();
		var walkerSleepiness = walker.GetComponent<Sleepinness>();
		walkerSleepiness.Value = 0.5f;
		flier.GetComponent<Sleepinness>().Value = 0.5f;

		// At sleepiness 0.5, one tick sets the walker's sleep flag and cuts the flier's speed from
		// 4 to 1.4. A second tick leaves the speed at 1.4, so the cut is applied once rather than
		// per tick.
		World.Run(0.1f);
		Assert.True(animator.GetBool("sleep"));
		Assert.Equal(1.4f, fly.moveSpeed, 4);
		World.Run(0.1f);
		Assert.Equal(1.4f, fly.moveSpeed, 4);
		// While asleep, the walker's sleepiness grows by 2 over the two ticks, from 0.5 to 2.5.
		Assert.Equal(2.5f, walkerSleepiness.Value, 4);

		// Raising the flier to 50 restores its speed to 4, and the walker at 99.5 wakes within one
		// tick.
		flier.GetComponent<Sleepinness>().Value = 50;
		walkerSleepiness.Value = 99.5f;
		World.Run(0.1f);
		Assert.Equal(4, fly.moveSpeed);
		Assert.False(animator.GetBool("sleep"));
	}

	[Fact]
	public void WaterSwitchesSwimmingOnAndOff()
	{
		World.New();
		var player = World.Add("Player", typeof(Player), typeof(CharacterController), typeof(Rigidbody), typeof(Endurance),
			typeof(MoveAbility), typeof(SwimAbility), typeof(ChangeMoveTypeAbility));
		World.Sprint(player);
		var swim = player.GetComponent<SwimAbility>();
		var move = player.GetComponent<MoveAbility>();
		swim.trigger = World.AddTo<PlayerTriggerCollider>(player, "Body");
		swim.controls = World.Add("SwimControls");
		swim.abilitiesToDeactivate = new List<Ability> { move };
		var water = World.Add("Water", typeof(Collider));
		water.layer = 4;
		World.Load();
		Assert.False(swim.active);

		// Entering the water makes swimming active at once, without a frame. It deactivates
		// MoveAbility, turns off gravity and shows the swim controls.
		swim.trigger.gameObject.SendMessage("OnTriggerEnter", water.GetComponent<Collider>());
		Assert.True(swim.active);
		Assert.False(move.active);
		Assert.False(player.GetComponent<Rigidbody>().useGravity);
		Assert.True(swim.controls.activeSelf);

		// After 1 s of joystick input the yaw lies between 80 and 100 degrees. The next 0.1 s
		// moves the player 0.3, a swim speed of 3 per second.
		Player.Instance.Joystick = new Vector3(1, 0, 1);
		World.Run(1);
		Assert.InRange(player.transform.eulerAngles.y, 80, 100);
		var position = player.transform.position;
		World.Run(0.1f);
		Assert.Equal(3 * 0.1f, Vector3.Distance(position, player.transform.position), 2);

		// Leaving the water reverses every change made on entry.
		swim.trigger.gameObject.SendMessage("OnTriggerExit", water.GetComponent<Collider>());
		Assert.False(swim.active);
		Assert.True(move.active && player.GetComponent<Rigidbody>().useGravity);
		Assert.False(swim.controls.activeSelf);
	}

	[Fact]
	public void BreathingRefillsAirOnlyAtTheSurface()
	{
		World.New();
		var animal = World.Add("Animal", typeof(Bot), typeof(AirStat), typeof(BreathAbility));
		var breath = animal.GetComponent<BreathAbility>();
		breath.pointBreath = World.AddTo(animal, "Nose").transform;
		var bubbles = World.AddTo<ParticleSystem>(breath.pointBreath.gameObject, "Bubbles");
		breath.startPointBreath = World.Add("Surface").transform;
		breath.standardSnapshot = new AudioMixerSnapshot();
		breath.underWaterSnapshot = new AudioMixerSnapshot();
		World.Load();
		var air = animal.GetComponent<AirStat>();
		air.Value = 50;

		// At the surface, 0.1 s adds 2 air, the bubbles play and the standard mixer snapshot is
		// current.
		World.Run(0.1f);
		Assert.Equal(52, air.Value, 4);
		Assert.True(bubbles.isPlaying);
		Assert.Same(breath.standardSnapshot, AudioMixerSnapshot.current);

		// Three units below the surface, air stays at 52, the bubbles stop and the underwater
		// snapshot takes over.
		animal.transform.position = Vector3.up * -3;
		World.Run(0.1f);
		Assert.Equal(52, air.Value, 4);
		Assert.False(bubbles.isPlaying);
		Assert.Same(breath.underWaterSnapshot, AudioMixerSnapshot.current);
	}

	// A player whose super attack reaches an enemy and an ally, with its button shown.
	static (SuperAttackAbility, Bot, Bot) SuperAttackInReach()
	{
		World.New();
		var player = World.Add("Player", typeof(Player), typeof(CharacterController), typeof(Endurance), typeof(MoveAbility), typeof(AttackAbility), typeof(SuperAttackAbility));
		World.Sprint(player);
		player.GetComponent<Player>().side = Animal.Side.Ally;
		var super = player.GetComponent<SuperAttackAbility>();
		super.button = World.Add("SuperButton", typeof(Button), typeof(ButtonCoolDown)).GetComponent<Button>();
		super.buttonCoolDown = super.button.GetComponent<ButtonCoolDown>();
		super.triggerCollider = World.AddTo<PlayerTriggerCollider>(player, "Reach");
		var enemy = World.Add("Enemy", typeof(Bot), typeof(Health), typeof(Collider));
		var ally = World.Add("Ally", typeof(Bot), typeof(Health), typeof(Collider), typeof(PathFindAbility), typeof(AllyAbility));
		ally.GetComponent<Bot>().side = Animal.Side.Ally;
		World.Load();
		// Both the enemy and the ally enter the reach trigger. One frame then runs before the
		// parts are returned.
		foreach (var target in new[] { enemy, ally })
			super.triggerCollider.gameObject.SendMessage("OnTriggerEnter", target.GetComponent<Collider>());
		World.Run(0.1f);
		return (super, enemy.GetComponent<Bot>(), ally.GetComponent<Bot>());
	}

	[Fact]
	public void SuperAttackHitsOtherSidesInReach()
	{
		var (super, enemy, ally) = SuperAttackInReach();
		var endurance = super.GetAbility<Endurance>();
		var killed = new List<Animal>();
		super.Kill += killed.Add;
		Assert.True(super.button.gameObject.activeSelf);

		// A press costs 25 endurance and locks the button. It kills the enemy only: the ally on
		// the player's side keeps its full 100 health.
		super.button.onClick.Invoke();
		Assert.Equal(75, endurance.Value);
		Assert.False(super.button.interactable);
		Assert.Equal(new Animal[] { enemy }, killed);
		Assert.Equal(100, ally.GetAbility<Health>().Value);
		// The button becomes interactable again within 20.1 s.
		World.Run(20.1f);
		Assert.True(super.button.interactable);

		// Endurance of 20 hides the button. Deactivating AttackAbility hides it too, even with
		// full endurance.
		endurance.Value = 20;
		World.Run(0.2f);
		Assert.False(super.button.gameObject.activeSelf);
		endurance.Value = 100;
		super.GetAbility<AttackAbility>().AddDeactivator(this);
		World.Run(0.2f);
		Assert.False(super.button.gameObject.activeSelf);
	}

	[Fact]
	public void RecordsShowMetresSuperAttackKillsAndPlayersAlliesEveryFrame()
	{
		var (super, _, ally) = SuperAttackInReach();
		var ui = World.Add<UIController>("UI");
		ui.metersText = World.Add<Text>("Meters");
		ui.killsText = World.Add<Text>("Kills");
		ui.alliesText = World.Add<Text>("Allies");
		World.Add<RecordsCounter>("Records");
		World.Run(0.1f);

		// At (3,0,0) the metres text shows 3; kills read 1 after the press and allies read 1 after
		// SetAlly.
		super.transform.position = new Vector3(3, 0, 0);
		super.button.onClick.Invoke();
		ally.GetAbility<AllyAbility>().SetAlly(super.animal);
		World.Run(0.1f);
		Assert.Equal(("3", "1", "1"), (ui.metersText.text, ui.killsText.text, ui.alliesText.text));
		// At (3,0,4.5) the metres text shows 7, and DeleteAlly brings the allies count back to 0
		// on the next frame.
		super.transform.position = new Vector3(3, 0, 4.5f);
		ally.GetAbility<AllyAbility>().DeleteAlly(Animal.Side.Ally);
		World.Run(0.1f);
		Assert.Equal(("7", "0"), (ui.metersText.text, ui.alliesText.text));
	}

	[Fact]
	public void CarDrivesToCarPointsAndBreaksOnOtherSide()
	{
		World.New();
		var point = World.Add("CarPoint").transform;
		point.position = new Vector3(0, 0, 50);
		World.Add<GamePrefabs>("GamePrefabs").carPoints = new[] { point };
		var car = World.Add("Car", typeof(Bot), typeof(CharacterController), typeof(Rigidbody), typeof(Health), typeof(Breakeable),
			typeof(PathFindAbility), typeof(MoveAbility), typeof(CarAbility));
		var breakeable = car.GetComponent<Breakeable>();
		breakeable.model = World.AddTo(car, "Model");
		breakeable.brokenModel = World.AddTo(car, "Wreck");
		var victim = World.Add("Victim", typeof(Bot), typeof(Health));
		victim.GetComponent<Bot>().side = Animal.Side.Ally;
		World.Load();

		// Within 1 s the car has taken the only car point at z 50 as its path target and moved
		// past z 1.
		World.Run(1);
		Assert.Same(point, car.GetComponent<PathFindAbility>().target);
		Assert.True(car.transform.position.z > 1);

		// A collision with the Ally-side victim costs it 50 of its 100 health. It also freezes the
		// car's rigidbody, stops CarAbility and hides the car model.
		car.SendMessage("OnCollisionEnter", new Collision(victim));
		Assert.Equal(50, victim.GetComponent<Health>().Value);
		Assert.Equal(RigidbodyConstraints.FreezeAll, car.GetComponent<Rigidbody>().constraints);
		Assert.False(car.GetComponent<CarAbility>().active);
		Assert.False(breakeable.model.activeSelf);
	}

	[Fact]
	public void ChasingBossFarFromStartLetsGoAndIsSentBack()
	{
		World.New();
		var marks = World.Add("MapMarks");
		World.Add<GameManager>("GameManager").mapMarksContainer = marks.transform;
		var boss = World.Add("Boss", typeof(Bot), typeof(AgressiveAbility), typeof(PathFindAbility), typeof(BossAbility));
		// The boss stands at (5,0,5) when World.Load runs and is then moved 25 units away along z.
		boss.transform.position = new Vector3(5, 0, 5);
		World.Load();
		var path = boss.GetComponent<PathFindAbility>();
		var aggression = boss.GetComponent<AgressiveAbility>();
		boss.transform.position = new Vector3(5, 0, 30);

		// While not aggressive the boss has no path target.
		World.Run(0.1f);
		Assert.Null(path.target);
		// Once activated while far from where it started, the next tick clears activated. It
		// targets a new object under the map marks container at z 5, which is where the boss stood
		// at Load.
		aggression.activated = true;
		World.Run(0.1f);
		Assert.False(aggression.activated);
		Assert.Same(marks.transform, path.target.parent);
		Assert.Equal(5, path.target.position.z, 4);
	}

	[Fact]
	public void ChildTakesItsMotherAndRunsAroundHome()
	{
		World.New();
		var mother = World.Add("Mother", typeof(Bot), typeof(AllyAbility), typeof(PeacefulAbility), typeof(PathFindAbility));
		var home = World.Add("Home", typeof(Home));
		home.transform.position = new Vector3(10, 0, 0);
		var child = World.Add("Child", typeof(Bot), typeof(PathFindAbility), typeof(PeacefulAbility), typeof(AllyAbility), typeof(ChildAbility));
		var childAbility = child.GetComponent<ChildAbility>();
		childAbility.home = home.GetComponent<Home>();
		childAbility.parentFemale = mother.GetComponent<Bot>();
		World.Load();
		// On Load the mother's path target is the child, and the ally and peaceful abilities of
		// both animals are off.
		Assert.Same(child.transform, mother.GetComponent<PathFindAbility>().target);
		Assert.All(new Ability[] { mother.GetComponent<AllyAbility>(), mother.GetComponent<PeacefulAbility>(),
			child.GetComponent<AllyAbility>(), child.GetComponent<PeacefulAbility>() }, ability => Assert.False(ability.active));

		World.Run(0.1f);
		// After one tick the child runs toward a point within 0.5 of home in both x and z.
		var runTarget = child.GetComponent<PathFindAbility>().target.position - home.transform.position;
		Assert.InRange(runTarget.x, -0.5f, 0.5f);
		Assert.InRange(runTarget.z, -0.5f, 0.5f);

		// Deactivating ChildAbility turns the child's ally and peaceful abilities back on.
		childAbility.AddDeactivator(this);
		Assert.True(child.GetComponent<AllyAbility>().active && child.GetComponent<PeacefulAbility>().active);
	}

	[Fact]
	public void NeutralCreatureTurnsAggressiveWhenHurt()
	{
		World.New();
		var boar = World.Add("Boar", typeof(Bot), typeof(Health), typeof(PeacefulAbility), typeof(AgressiveAbility), typeof(NeutralAbility));
		World.Load();
		var aggression = boar.GetComponent<AgressiveAbility>();
		var peaceful = boar.GetComponent<PeacefulAbility>();
		Assert.False(aggression.active);
		Assert.True(peaceful.active);

		// A hit of just 1 switches the boar to aggressive and turns its peaceful and neutral
		// abilities off.
		boar.GetComponent<Health>().ApplyDamage(null, "bite", 1, true);
		Assert.True(aggression.active);
		Assert.False(peaceful.active);
		Assert.False(boar.GetComponent<NeutralAbility>().active);

		// Two AddDeactivator calls from one owner are undone by a single RemoveDeactivator,
		// leaving aggression active.
		aggression.AddDeactivator(this);
		aggression.AddDeactivator(this);
		aggression.RemoveDeactivator(this);
		Assert.True(aggression.active);
	}

	[Fact]
	public void GhostAllyLivesOnlyAtTheChildAge()
	{
		World.New();
		var ghostPrefab = World.Prefab("Ghost", typeof(Bot), typeof(AgeAbility), typeof(PathFindAbility), typeof(AllyAbility));
		ghostPrefab.GetComponent<Bot>().side = Animal.Side.Ally;
		World.Add<GamePrefabs>("GamePrefabs").allys = new[] { ghostPrefab.GetComponent<Bot>() };
		var player = World.Add("Player", typeof(Player), typeof(AgeAbility), typeof(SummonGhostAbility));
		player.transform.position = new Vector3(10, 0, 0);
		player.GetComponent<SummonGhostAbility>().allyGhostAge = Age.Adult;
		World.Load();
		// Load spawns a ghost from the allys prefab within 2.9 of the player. Although the prefab
		// is on the Ally side, the ghost starts on the Enemy side at Adult age, and after 0.2 s it
		// follows the player.
		var ghost = Object.FindObjectOfType<AllyAbility>();
		Assert.Equal(Animal.Side.Enemy, ghost.animal.side);
		Assert.Equal(Age.Adult, ghost.GetAbility<AgeAbility>().currentAge);
		Assert.InRange(Vector3.Distance(ghost.transform.position, player.transform.position), 0, 2.9f);
		World.Run(0.2f);
		Assert.Same(player.transform, ghost.GetAbility<PathFindAbility>().target);

		// Setting the player to Adult switches the ghost to the Ally side, and the ghost is
		// destroyed within 1.1 s.
		player.GetComponent<AgeAbility>().Set(Age.Adult);
		Assert.Equal(Animal.Side.Ally, ghost.animal.side);
		World.Run(1.1f);
		Assert.True(ghost == null);
	}

	static GameObject AnimalWithHealthBar(bool angryAnimalMode)
	{
		World.New();
		var canvas = World.Prefab("HealthBar", typeof(Canvas));
		// The chain Frame, Bar, Fill makes the Fill image a great-grandchild of the canvas;
		// GetComponentInChildren finds it in the test below.
		World.AddTo(World.AddTo(World.AddTo(canvas, "Frame"), "Bar"), "Fill", typeof(Image));
		World.Add<GamePrefabs>("GamePrefabs").canvasHealthBar = canvas.GetComponent<Canvas>();
		World.Add<GameManager>("GameManager").IsAngryAnimal = angryAnimalMode;
		World.Add("Camera", typeof(Camera)).transform.rotation = Quaternion.Euler(30, 45, 0);
		var wolf = World.Add("Wolf", typeof(Bot), typeof(Health), typeof(HealthBarAbility));
		World.Load();
		return wolf;
	}

	[Fact]
	public void HealthBarFacesCameraAndEasesToHealthInAngryMode()
	{
		var wolf = AnimalWithHealthBar(true);
		var bar = wolf.GetComponentInChildren<Canvas>();
		// After 0.1 s at health 50 the bar reads 0.8 rather than 0.5, so it eases toward the
		// health value. The bar's forward matches the camera's within 1e-4.
		wolf.GetComponent<Health>().Value = 50;
		World.Run(0.1f);
		Assert.Equal(0.8f, bar.GetComponentInChildren<Image>().fillAmount, 4);
		Assert.True(Vector3.Distance(Camera.main.transform.forward, bar.transform.forward) < 1e-4f);

		// Outside angry mode, HealthBarAbility is off and no canvas is created under the wolf.
		wolf = AnimalWithHealthBar(false);
		Assert.False(wolf.GetComponent<HealthBarAbility>().active);
		Assert.Null(wolf.GetComponentInChildren<Canvas>());
	}

	static Health BleedingAnimal(bool useBlood)
	{
		World.New();
		var prefabs = World.Add<GamePrefabs>("GamePrefabs");
		prefabs.useBlood = useBlood;
		prefabs.bloodParticles = new[] { World.Prefab("Blood", typeof(Blood)) };
		var health = World.Add("Deer", typeof(Bot), typeof(Health), typeof(SplashBloodAbility)).GetComponent<Health>();
		World.Load();
		return health;
	}

	[Fact]
	public void EachHitSplashesOneBloodForFiveSeconds()
	{
		// One hit spawns exactly one Blood copy, and that copy is destroyed within 5.1 s.
		var health = BleedingAnimal(true);
		health.ApplyDamage(null, "bite", 1, true);
		Assert.Equal(1, Blood.live);
		World.Run(5.1f);
		Assert.Equal(0, Blood.live);

		// A hit spawns no blood when SplashBloodAbility is deactivated, or when
		// GamePrefabs.useBlood is false.
		health.GetComponent<SplashBloodAbility>().AddDeactivator(this);
		health.ApplyDamage(null, "bite", 1, true);
		Assert.Equal(0, Blood.live);
		BleedingAnimal(false).ApplyDamage(null, "bite", 1, true);
		Assert.Equal(0, Blood.live);
	}

	[Fact]
	public void SkinPutsItsMaterialsOnEveryRendererOrShowsOnlyItsModel()
	{
		World.New();
		var frog = World.Add("Frog", typeof(Bot), typeof(CustomizeMaterialAbility), typeof(CustomizeModelAbility));
		World.AddTo(frog, "Body", typeof(SkinnedMeshRenderer));
		World.AddTo(frog, "Eyes", typeof(MeshRenderer));
		var materials = new[] { new[] { new Material() }, new[] { new Material(), new Material() } };
		var materialSkins = frog.GetComponent<CustomizeMaterialAbility>();
		materialSkins.skins = materials.Select(m => new CustomizeMaterialAbility.Skin { materials = m }).ToArray();
		var models = new[] { World.AddTo(frog, "Small", typeof(Animator)), World.AddTo(frog, "Big", typeof(Animator)) };
		var modelSkins = frog.GetComponent<CustomizeModelAbility>();
		modelSkins.skins = models.Select(m => new CustomizeModelAbility.Skin { animators = new List<Animator> { m.GetComponent<Animator>() } }).ToArray();
		World.Load();
		// Load puts skin 0's material array on every renderer; Assert.Same requires that very
		// array object, not a copy.
		Assert.All(materialSkins.renderers, renderer => Assert.Same(materials[0], renderer.sharedMaterials));

		materialSkins.Select(1);
		Assert.All(materialSkins.renderers, renderer => Assert.Same(materials[1], renderer.sharedMaterials));
		// Selecting model skin 1 shows only the Big model and makes that skin's animator list the
		// bot's animators.
		modelSkins.Select(1);
		Assert.False(models[0].activeSelf);
		Assert.True(models[1].activeSelf);
		Assert.Same(modelSkins.skins[1].animators, frog.GetComponent<Bot>().animators);
	}

	[Fact]
	public void BalanceSheetRowsReplaceInspectorValues()
	{
		World.New();
		// Sheet rows are keyed by ability type name in the first column, and they replace the
		// values set on the components.
		World.UseStreamingAssets(("balance/abilities.csv", "ability,baseLevel,perLevelBonus,regeneration,perLevelRegenerationBonus\n"
			+ "SizeOfPackAbility,3,2,,\nSuperAttackAbility,150,10,12,-2\nAllyAttackAbility,7,1,0,0\nAllyHealthAbility,80,5,0,0\n"));
		var wolf = World.Add("Wolf", typeof(Bot), typeof(AttackAbility), typeof(SuperAttackAbility), typeof(SizeOfPackAbility),
			typeof(AllyAttackAbility), typeof(AllyHealthAbility));
		wolf.GetComponent<Bot>().balanceBook = "balance";
		wolf.GetComponent<Bot>().balanceSheet = "abilities";
		wolf.GetComponent<SizeOfPackAbility>().level = 2;
		World.Load();
		var super = wolf.GetComponent<SuperAttackAbility>();

		// SizeOfPackAbility with base 3 and bonus 2 at level 2 gives 7 allies, matching 3 + 2 × 2.
		Assert.Equal(7, wolf.GetComponent<SizeOfPackAbility>().MaxAllies);
		Assert.Equal((150f, 10f, 12f, -2f), (super.damage, super.perLevelDamageBonus, super.baseCooldown, super.perLevelCoolDownBonus));
		Assert.Equal(7, wolf.GetComponent<AllyAttackAbility>().baseAttack);
		Assert.Equal(80, wolf.GetComponent<AllyHealthAbility>().baseHealth);
	}

	[Fact]
	public void AlliesCounterStartsAtZero()
	{
		World.New();
		var allies = World.Add("Player", typeof(Player), typeof(SpawnAllies)).GetComponent<SpawnAllies>();
		World.Load();
		// Right after Load the player's SpawnAllies count is 0.
		Assert.Equal(0, allies.Value);
	}
}
