/*
 * Plays the Game scene at chosen levels against a local HTTP server to check when the house ad is
 * fetched, shown, clicked and hidden, and that a failed fetch shows nothing; it then walks the
 * tutorial pages for two screen heights. Play sets AD_URL and GameData.Level before starting the
 * scene, so the builder and scripts read them, and then runs three frames. GameData statics
 * outlive a load, so each ad test first clears ADTexture and IsShowADFormBegin.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class AdAndTutorialTests {

	/// <summary>
	/// The OS picks an unused loopback port, which is released at once. It is then only likely to
	/// stay free, which is enough for the server, or in the failed-fetch test for a connection that
	/// nobody accepts.
	/// </summary>
	static int FreePort() {
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	/// Loads the Game scene at that level, as at the start of a session, and runs a few frames.
	static GameButtonEvent Play(int level, string url) {
		Environment.SetEnvironmentVariable("AD_URL", url);
		GameData.Level = level;
		Scene.Start("Game");
		// 0.05 s is three frames at 1/60 s.
		Program.Wait(0.05f);
		return Scene.Find<GameButtonEvent>();
	}

	[Fact]
	public void HouseAdIsFetchedOnceFromLevel10AndShown() {
		GameData.ADTexture = null;
		GameData.IsShowADFormBegin = false;
		byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 3, 0, 0, 0, 2 };
		string url = "http://127.0.0.1:" + FreePort() + "/";
		int fetched = 0;
		using (HttpListener server = new HttpListener()) {
			server.Prefixes.Add(url);
			server.Start();
			Task.Run(() => {
				while (server.IsListening) {
					HttpListenerContext context = server.GetContext();
					Interlocked.Increment(ref fetched);
					context.Response.OutputStream.Write(png, 0, png.Length);
					context.Response.Close();
				}
			});

			// Level 9 must fetch nothing, the first level-10 session fetches once, and the later
			// level-10 session reuses the stored texture and keeps the ad hidden, so the server
			// count stays at 1.
			Play(9, url + "ad.png");
			Assert.Equal(0, fetched);
			Assert.Null(GameData.ADTexture);

			GameButtonEvent buttons = Play(10, url + "ad.png");
			Assert.Equal(1, fetched);
			Assert.True(buttons.m_ADImage.gameObject.activeSelf);
			Assert.Same(GameData.ADTexture, buttons.m_ADImage.sprite.texture);
			Assert.Equal(3, GameData.ADTexture.width);
			Assert.True(GameData.IsShowADFormBegin);

			int clicks = GameData.M;
			buttons.ToUrl();
			Assert.Equal(clicks + 1, GameData.M);
			buttons.HideAD();
			Assert.False(buttons.m_ADImage.gameObject.activeSelf);

			buttons = Play(10, url + "ad.png");
			Assert.Equal(1, fetched);
			Assert.False(buttons.m_ADImage.gameObject.activeSelf);
		}
	}

	[Fact]
	public void FailedAdFetchShowsNothing() {
		GameData.ADTexture = null;
		GameData.IsShowADFormBegin = false;
		GameButtonEvent buttons = Play(10, "http://127.0.0.1:" + FreePort() + "/ad.png");
		Assert.Null(GameData.ADTexture);
		Assert.False(buttons.m_ADImage.gameObject.activeSelf);
		Assert.False(GameData.IsShowADFormBegin);
	}

	[Theory]
	[InlineData(960)]
	[InlineData(1136)]
	public void TutorialPagesFitTheScreenThenTheGameLoads(int height) {
		Program.Load("NewLearn");
		// The height is set after the load step but before the frame in which the scene's scripts
		// first run, so their start-up code sees it.
		Camera.main.pixelHeight = height;
		Program.Wait(1 / 60f);
		Learn learn = Scene.Find<Learn>();
		Assert.Equal(height == 960, learn.m_BJ960.gameObject.activeSelf);
		Assert.Equal(height == 1136, learn.m_BJ1136.gameObject.activeSelf);
		UnityEngine.UI.Image page = height == 960 ? learn.m_ZY960 : learn.m_ZY1136;
		// Pages 2 to 12 are checked by texture name; the twelfth call goes past them and must load
		// Game, which happens at the end of the next frame.
		for (int i = 2; i <= 12; i++) {
			learn.ChageImage();
			Assert.Equal(height + "/zy" + i, page.sprite.texture.name);
		}
		learn.ChageImage();
		Program.Wait(1 / 60f);
		Assert.Equal("Game", Application.loadedLevelName);
	}
}
