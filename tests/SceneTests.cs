/*
 * Checks scene set-up and animation: resolution scaling from the camera aspect, background shapes,
 * blinking faces, the score particle, text layers, the pulsing Go button and the downloaded
 * more-games picture. Most tests step time with "wait" lines or single frames. The last test
 * serves the picture through a local HTTP proxy.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class SceneTests
{
	[Fact]
	public void ResolutionScalesByTheCameraAspectOrFallsBackToOneAndAHalf()
	{
		Fresh.Run(() =>
		{
			// setUp runs before Launch, as the editor would set the camera. An aspect of 0.75 maps
			// to a fixed 1.33 (not 1/0.75), which scales the backgrounds' x and the button
			// positions; CircleButton sits at -1.2 × 1.33 = -1.596.
			Play play = new Play(Play.Prefs(), game => game.camera.aspect = 0.75f);
			Assert.Equal(1.33f, play.Find("Background1").transform.localScale.x, 4);
			Assert.Equal(1, play.Find("Background1").transform.localScale.y);
			Assert.Equal(-1.2f * 1.33f, play.Find("CircleButton").transform.position.x, 4);
			Assert.True(play.Shows("AspectText \"A= 0.75\""));
			Assert.DoesNotContain("Aspect Ratio not found", play.Output);
		});
		Fresh.Run(() =>
		{
			Play play = new Play(Play.Prefs(), game => game.camera.aspect = 1f);
			// An aspect of 1 has no entry, so the game logs a message and uses 1.5, putting
			// TriangleButton at 1.2 × 1.5 = 1.8.
			Assert.Contains("Aspect Ratio not found", play.Output);
			Assert.Equal(1.2f * 1.5f, play.Find("TriangleButton").transform.position.x, 4);
		});
	}

	[Fact]
	public void BackgroundShapesShowOneShapeAtATimeTheNextEvery1Point5Seconds()
	{
		Fresh.Run(() =>
		{
			Play play = new Play();
			string[] shapes = { "BackgroundCircle", "BackgroundSquare", "BackgroundTriangle", "BackgroundCircle" };
			for (int i = 0; i < shapes.Length; i++)
			{
				// The first shape shows almost at once. After that, exactly one shape shows after
				// each further 1.5 s, cycling back to the circle.
				play.Type(i == 0 ? "wait 0.1" : "wait 1.5");
				Assert.Equal(new[] { shapes[i] }, shapes.Distinct().Where(play.Shows));
			}
		});
	}

	[Fact]
	public void ShapeFacesCloseTheirEyesForAFifthOfASecondEachCycle()
	{
		Fresh.Run(() =>
		{
			Play play = Play.FirstRound();
			SpriteRenderer face = Play.Kinds.SelectMany(GameObject.FindGameObjectsWithTag).First().GetComponent<SpriteRenderer>();
			string open = face.sprite.name;
			string frames = "";
			for (int i = 0; i < 180; i++)
			{
				play.game.Wait(Game.Frame);
				frames += face.sprite.name == open ? "o" : "-";
			}
			// Over 180 frames the face must close exactly once, for 11 to 13 frames, with open
			// frames on both sides.
			Assert.Matches("^o+-{11,13}o+$", frames);
		});
	}

	[Fact]
	public void TheScoreParticleFollowsTheScoreCounter()
	{
		Fresh.Run(() =>
		{
			Play play = Play.FirstRound();
			play.Answer(true);
			// The counter is moved after a win, and within 0.1 s the particle must follow it to
			// (2, 3).
			play.game.gameplay.scoreCounter.transform.position = new Vector3(2, 3, 0);
			play.Type("wait 0.1");
			Assert.Equal(2, play.game.gameplay.scoreParticle.transform.position.x);
			Assert.Equal(3, play.game.gameplay.scoreParticle.transform.position.y);
		});
	}

	[Fact]
	public void TextsAreSortedOntoTheirRenderingLayer()
	{
		Fresh.Run(() =>
		{
			Renderer text = new Play().Find("AspectText").GetComponent<Renderer>();
			Assert.Equal("Text", text.sortingLayerName);
			Assert.Equal(10, text.sortingOrder);
		});
	}

	[Fact]
	public void BackgroundShapesSpinBySpinzEachFrame()
	{
		Fresh.Run(() =>
		{
			Play play = new Play();
			play.Type("wait 0.5");
			// A spin of 31 degrees per second gives 15.5 degrees after half a second.
			Assert.Equal(31 * 0.5f, play.Find("BackgroundCircle").transform.eulerAngles.z, 3);
		});
	}

	[Fact]
	public void TheGoButtonPulsesBetweenItsSizesAllAxesInStep()
	{
		Fresh.Run(() =>
		{
			Play play = Play.Menu();
			play.Type("PlayNow");
			Transform go = play.game.gameplay.goButton.transform;
			float least = 1, most = 1;
			for (int i = 0; i < 200; i++)
			{
				float before = go.localScale.x;
				play.game.Wait(Game.Frame);
				// The scale changes by exactly 0.002 each frame. From 1, reaching 1.1 takes 50
				// frames and reaching 0.9 takes another 100, so 200 frames see both ends.
				Assert.Equal(0.002f, Math.Abs(go.localScale.x - before), 5);
				least = Math.Min(least, go.localScale.x);
				most = Math.Max(most, go.localScale.x);
				Assert.Equal(go.localScale.x, go.localScale.y, 4);
				Assert.Equal(go.localScale.x, go.localScale.z, 4);
			}
			Assert.InRange(least, 0.898f, 0.9f);
			Assert.InRange(most, 1.1f, 1.102f);
		});
	}

	[Theory]
	[InlineData(6000, "http://gameslist.example/GamesListAndroid.png")]
	[InlineData(5000, "GamesList")]
	public void MoreGamesPictureIsDownloadedAndUsedWhenOver5000Bytes(int size, string texture)
	{
		// A local listener on a free port acts as the HTTP proxy and answers the first request
		// with size zero bytes.
		TcpListener proxy = new TcpListener(IPAddress.Loopback, 0);
		proxy.Start();
		string asked = null;
		Task served = Task.Run(() =>
		{
			using TcpClient client = proxy.AcceptTcpClient();
			NetworkStream stream = client.GetStream();
			byte[] buffer = new byte[4096];
			asked = Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length));
			stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + size + "\r\nConnection: close\r\n\r\n"));
			stream.Write(new byte[size]);
		});
		IWebProxy usual = HttpClient.DefaultProxy;
		// HttpClient's default proxy is redirected for this test and restored in finally.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)proxy.LocalEndpoint).Port);
		try
		{
			Fresh.Run(() =>
			{
				Play play = new Play();
				Assert.True(served.Wait(10000));
				// Runs at least ten passes, so a too-small picture has time to be wrongly applied,
				// and at most fifty. Each pass sleeps 100 ms of real time and runs 0.1 s of game
				// time.
				for (int i = 0; i < 50 && (i < 10 || !play.Shows("MoreBy [MoreBy] {" + texture + "}")); i++)
				{
					Thread.Sleep(100);
					play.Type("wait 0.1");
				}
				Assert.True(play.Shows("MoreBy [MoreBy] {" + texture + "}"));
			});
			// Checked after Fresh.Run because the serving task writes asked on the test's own
			// variables, not on the copies that Fresh.Run makes.
			Assert.StartsWith("GET http://gameslist.example/GamesListAndroid.png", asked);
		}
		finally
		{
			HttpClient.DefaultProxy = usual;
			proxy.Stop();
		}
	}
}
