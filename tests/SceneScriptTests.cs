/*
 * Checks scene-level scripts by building objects in World, sending them engine messages or input,
 * and stepping EngineLoop to watch transforms, animations and panels change over time. Door,
 * camera, billboard and swipe tests assert exact positions or directions after fixed steps, so
 * their expected numbers follow from the step lengths and settings chosen here.
 */
using System.Linq;
using SwipeControls;
using UnityEngine;
using Xunit;

// Counts the messages that animation events and clicks send it.
class Receiver : MonoBehaviour
{
	public int hits, clicks;

	/// <summary>
	/// Found by name through SendMessage, from an action's animation event and from ClickBehaviour.
	/// </summary>
	void Hit() { hits++; }
	void Click() { clicks++; }
}

public class SceneScriptTests
{
	[Fact]
	public void DoorSwingsAwayFromWhoeverEntersAndBackWhenTheLastLeaves()
	{
		World.New();
		var door = World.Add("Door", typeof(SimpleDoor));
		var front = World.Add<Collider>("Front");
		front.transform.position = new Vector3(0, 0, 2);
		var back = World.Add<Collider>("Back");
		back.transform.position = new Vector3(0, 0, -2);
		World.Load();

		// Front (z = 2) enters first, so the door swings to face +x and keeps that direction while
		// Back is still inside; only when the last collider leaves does it close to +z.
		door.SendMessage("OnTriggerEnter", front);
		door.SendMessage("OnTriggerEnter", back);
		World.Run(1);
		Assert.Equal(1, door.transform.forward.x, 4);
		door.SendMessage("OnTriggerExit", front);
		World.Run(1);
		Assert.Equal(1, door.transform.forward.x, 4);
		door.SendMessage("OnTriggerExit", back);
		World.Run(1);
		Assert.Equal(1, door.transform.forward.z, 4);
		// Back alone entering swings the door the other way, to −x.
		door.SendMessage("OnTriggerEnter", back);
		World.Run(1);
		Assert.Equal(-1, door.transform.forward.x, 4);
	}

	[Fact]
	public void CameraEasesToTargetAndStopsShortOfAWall()
	{
		World.New();
		var start = World.Add("Start").transform;
		var target = World.Add("Target").transform;
		target.position = new Vector3(0, 0, 10);
		var wall = World.Add("Wall", typeof(CapsuleCollider));
		wall.transform.position = new Vector3(0, 0, 10);
		wall.GetComponent<CapsuleCollider>().radius = 1;
		var follow = World.Add<SmoothFollow>("Camera");
		follow.target = target;
		follow.wallClipStartPos = start;
		// Layer mask 1 lets the wall-clip check hit the capsule at z = 10, radius 1.
		follow.wallClipMask = 1;
		follow.positionDamping = 5;
		World.Load();
		Assert.Equal(10, follow.transform.position.z, 4);

		target.position = new Vector3(0, 0, 20);
		EngineLoop.Step(0.1f);
		// One 0.1 s step with damping 5 covers half the gap, 10 to 15.
		Assert.Equal(15, follow.transform.position.z, 4);
		follow.useWallClip = true;
		follow.positionDamping = 10;
		EngineLoop.Step(0.1f);
		// With wall clipping on, the camera stops short of the wall at 10 − 1.3 − 1.5 = 7.2.
		Assert.Equal(10 - 1.3f - 0.3f * 5, follow.transform.position.z, 4);
		follow.useDamping = false;
		EngineLoop.Step(0.1f);
		// Without damping the camera jumps straight onto the target at 20.
		Assert.Equal(20, follow.transform.position.z, 4);
	}

	[Fact]
	public void BillboardFacesTheCameraAndKeepsItsScreenSize()
	{
		World.New();
		World.Add("Camera", typeof(Camera)).transform.position = new Vector3(0, 0, -10);
		var board = World.Add("Board", typeof(Billboard));
		board.transform.position = new Vector3(0, 0, 10);
		World.Load();
		// The board turns to face the camera behind it, so its forward points along −z.
		Assert.Equal(-1, board.transform.forward.z, 4);
		float nearScale = board.transform.localScale.x;

		board.transform.position = new Vector3(0, 0, 30);
		EngineLoop.Step(0.1f);
		// Moving from 20 to 40 units away from the camera doubles the scale, keeping its apparent
		// size.
		Assert.Equal(2 * nearScale, board.transform.localScale.x, 4);
	}

	[Fact]
	public void AnimationActionsPassToAnimatorOrPlayLegacyClips()
	{
		World.New();
		var deer = World.Add("Deer", typeof(AnimationsHelper));
		var animator = World.AddTo<Animator>(deer, "Model");
		var frog = World.Add("Frog", typeof(AnimationsHelper));
		var model = World.AddTo(frog, "Model", typeof(Animation), typeof(Receiver));
		var animation = model.GetComponent<Animation>();
		foreach (var (name, length) in new[] { ("attack", 0.5f), ("eat", 1f) })
			animation.AddClip(new AnimationClip { name = name, length = length }, name);
		animation.clip = new AnimationClip { name = "idle" };
		var hit = new CharacterAction.AnimationEvent { functionName = "Hit" };
		frog.GetComponent<AnimationsHelper>().actions = new[]
		{
			new CharacterAction { name = "attack", animationName = "attack", speed = 2, interrupt = true, events = new[] { hit } },
			new CharacterAction { name = "eat", animationName = "eat", events = new CharacterAction.AnimationEvent[0] }
		};
		World.Load();

		// With an Animator under the deer, parameters are passed through to it.
		deer.GetComponent<AnimationsHelper>().SetBool("run", true);
		Assert.True(animator.GetBool("run"));
		// The frog has only a legacy Animation, so the trigger plays the matching action's clip at
		// speed 2 and sends its Hit event to the model.
		frog.GetComponent<AnimationsHelper>().SetTrigger("attack");
		Assert.Equal(1, model.GetComponent<Receiver>().hits);
		Assert.True(animation.IsPlaying("attack"));
		Assert.Equal(2, animation["attack"].speed);
		// Eat does not interrupt, so attack keeps playing; at speed 2 the 0.5 s attack ends after
		// 0.25 s, so eat is playing once 0.3 s has passed.
		frog.GetComponent<AnimationsHelper>().SetTrigger("eat");
		Assert.True(animation.IsPlaying("attack"));
		World.Run(0.3f);
		Assert.True(animation.IsPlaying("eat"));

		var click = World.Add<ClickBehaviour>("Click");
		click.clickObject = frog;
		// The click reaches the Receiver on the frog's model.
		click.PerformClick();
		Assert.Equal(1, model.GetComponent<Receiver>().clicks);
	}

	[Fact]
	public void SwipeGivesDragDeltasWhileHeldAndThePanelFollowsWithinBorders()
	{
		World.New();
		var swipe = World.Add<SimpleSwipe>("Swipe");
		var panel = World.Add<SwipePanelLevel>("Panel");
		panel.transform.position = new Vector3(100, 0, 0);
		panel.speed = 50;
		World.Load();

		Input.mousePosition = new Vector3(100, 100, 0);
		Input.SetMouseButton(0, true);
		panel.SetActiveSwipe(true);
		// The first held frame only records the start point, so the delta is still 0.
		EngineLoop.Step(0.02f);
		Assert.Equal(0, swipe.DeltaX);
		Input.mousePosition = new Vector3(120, 110, 0);
		EngineLoop.Step(0.02f);
		// Moving 20 px right and 10 px up gives deltas of 0.4 and 0.2, and the panel moves the
		// same 20 px, from 100 to 120.
		Assert.Equal((0.4f, 0.2f), (swipe.DeltaX, swipe.DeltaY), (a, b) => Mathf.Max(a.Item1 - b.Item1, a.Item2 - b.Item2) < 1e-4f);
		Assert.Equal(120, panel.transform.position.x, 4);
		Input.SetMouseButton(0, false);
		Input.mousePosition = new Vector3(-500, 0, 0);
		// After release the delta is 0, and the panel sits at its left border 0 with the pointer
		// far left, then at Screen.width / 2 with it far right.
		EngineLoop.Step(0.02f);
		Assert.Equal(0, swipe.DeltaX);
		Assert.Equal(0, panel.transform.position.x);
		Input.mousePosition = new Vector3(3000, 0, 0);
		EngineLoop.Step(0.02f);
		Assert.Equal(Screen.width / 2, panel.transform.position.x);
	}

	[Fact]
	public void ArrayHelpersPickItemsSearchAndListChildren()
	{
		var items = new[] { 0, 1, 2, 3 };
		Assert.Contains(items.RandomItem(), items);
		// Both variants must return three distinct items; across 20 draws the value 0 should turn
		// up at least once.
		foreach (var pick in new System.Func<int[]>[] { () => items.RandomArray(3), () => items.RandomArray(3, false) })
		{
			var picks = Enumerable.Range(0, 20).Select(i => pick()).ToList();
			Assert.All(picks, picked => Assert.Equal(3, picked.Distinct().Count()));
			Assert.Contains(0, picks.SelectMany(picked => picked));
		}
		// Asking for more items than exist still only returns items of the source.
		Assert.All(items.RandomArray(6, false), item => Assert.Contains(item, items));
		Assert.True(ArrayExtensions.Contains(new[] { null, "a" }, "a"));
		// A null search value does not match null entries.
		Assert.False(ArrayExtensions.Contains(new string[] { null }, null));

		World.New();
		var parent = World.Add("Parent");
		var children = new[] { World.AddTo(parent, "A").transform, World.AddTo(parent, "B").transform };
		// Childs lists the direct children in the order they were added.
		Assert.Equal(children, parent.transform.Childs());
	}

	[Fact]
	public void AwakeCombinesTheObjectsRenderers()
	{
		World.New();
		var rocks = World.Add("Rocks", typeof(AwakeBatch), typeof(MeshRenderer));
		World.AddTo(rocks, "Stone", typeof(MeshRenderer));
		World.Load();
		// Both the root renderer and its child's, including inactive ones, must end up in a static
		// batch.
		Assert.All(rocks.GetComponentsInChildren<Renderer>(true), renderer => Assert.True(renderer.isPartOfStaticBatch));
	}
}
