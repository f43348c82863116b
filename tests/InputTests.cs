using UnityEngine;
using Xunit;

public class InputTests
{
	[Fact]
	public void MousePressLowersAButtonAndReleaseOrDraggingOffRaisesItAndFiresItsName()
	{
		Fresh.Run(() =>
		{
			Play play = Play.Menu();
			Transform options = play.Find("Options").transform;
			Vector3 at = options.position;
			// The press moves Options from y to y - 0.05 on the next frame, but its menu opens
			// only on release.
			Input.SetMouse(at, true);
			play.game.Wait(Game.Frame);
			Assert.Equal(at.y - 0.05f, options.position.y, 4);
			Assert.False(play.Shows("OptionsMenu"));
			Input.SetMouse(at, false);
			play.game.Wait(Game.Frame);
			Assert.Equal(at.y, options.position.y, 4);
			Assert.True(play.Shows("OptionsMenu"));

			Transform back = play.Find("Back").transform;
			float y = back.position.y;
			Input.SetMouse(back.position, true);
			play.game.Wait(Game.Frame);
			// The mouse is still held but has moved away from Back, so Back returns to its height
			// and acts, reaching the main menu.
			Input.SetMouse(new Vector3(50, 50, 0), true);
			play.game.Wait(Game.Frame);
			Assert.Equal(y, back.position.y, 4);
			Assert.True(play.Shows("MainMenu"));
			// Lets go of the mouse, so no press stays held when the test ends.
			Input.SetMouse(new Vector3(50, 50, 0), false);
			play.game.Wait(Game.Frame);
		});
	}

	[Fact]
	public void APressOnAnythingButAButtonDoesNothing()
	{
		Fresh.Run(() =>
		{
			Play play = Play.Menu();
			GameObject background = play.Find("Background1");
			// The background gets a collider so a press can hit it, and it is moved to y = -10 so
			// any lowering would show.
			background.AddComponent<BoxCollider2D>();
			background.transform.position = new Vector3(0, -10, 0);
			Input.SetMouse(background.transform.position, true);
			Assert.DoesNotContain("sound", play.Type("wait 0.1"));
			Assert.Equal(-10, background.transform.position.y);
			Input.SetMouse(background.transform.position, false);
			Assert.DoesNotContain("sound", play.Type("wait 0.1"));
			Assert.Equal(-10, background.transform.position.y);
			Assert.True(play.Shows("MainMenu"));
		});
	}

	[Fact]
	public void TouchWorksLikeTheMouseWhenUseTouchIsOn()
	{
		Fresh.Run(() =>
		{
			Play play = Play.Menu();
			// With useTouch on, Input.touches stands in for the mouse.
			play.game.input.useTouch = true;
			Transform options = play.Find("Options").transform;
			Vector3 at = options.position;
			Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = at } };
			play.game.Wait(Game.Frame);
			Assert.Equal(at.y - 0.05f, options.position.y, 4);
			Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = at } };
			play.game.Wait(Game.Frame);
			Assert.Equal(at.y, options.position.y, 4);
			Assert.True(play.Shows("OptionsMenu"));

			Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = play.Find("Back").transform.position } };
			play.game.Wait(Game.Frame);
			// A Moved touch off Back acts like dragging the mouse off, so Back fires.
			Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = new Vector2(50, 50) } };
			play.game.Wait(Game.Frame);
			Assert.True(play.Shows("MainMenu"));

			// Options is only the second touch in the array, yet it still gets lowered.
			Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(50, 50) }, new Touch { phase = TouchPhase.Began, position = at } };
			play.game.Wait(Game.Frame);
			Assert.Equal(at.y - 0.05f, options.position.y, 4);
		});
	}
}
