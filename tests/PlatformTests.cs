/*
 * Checks the host-facing parts of the game: the Android ad and back-key calls, the service
 * buttons, saved progress, image loading from a URL, the MVC event dispatch and the building
 * table. Recorder and Probe append to one static log, so each test clears it just before the call
 * it measures. The PNG helpers build a small image file in memory for the image loading test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlatformTests {
	/// <summary>
	/// Shared by all Recorder and Probe instances and never cleared between tests.
	/// </summary>
	static readonly List<string> log = new List<string>();

	// A view that records the events it listens to, and a controller that records its run.
	public class Recorder : View {
		public string id;
		public string[] events;
		public override string Name { get { return id; } }
		public override void RegisterEvents() { AttentionEvents.AddRange(events); }
		/// <summary>
		/// Trim drops the trailing space when the event carries no data.
		/// </summary>
		public override void HandleEvent(string eventName, object data) { log.Add((id + " " + eventName + " " + data).Trim()); }
	}

	public class Probe : Controller {
		public override void Execute(object data) { log.Add("Probe " + data); }
	}

	static void Listen(string name, params string[] events) {
		Recorder view = new GameObject(name).AddComponent<Recorder>();
		view.id = name;
		view.events = events;
		MVC.RegisterView(view);
	}

	[Fact]
	public void AndroidHostGetsTheAdCallsAndTheBackKey() {
		// action | Android calls it brings ("" = none) | state after it
		string[] steps = {
			"frames 0|showBanner()|Meun",
			"key Escape|onBack()|Meun",
			"click Start||Run",
			"click Pause|showNative(0.234375)|Wait",
			"wait 0.6||Wait",
			"wait 0.2|showInterstitial(PAGE_PAUSE)|Wait",
			"click Resume|hideNative()|Run",
			"click End||End",
			"wait 1||End",
			"wait 0.2|showInterstitial(PAGE_PAUSE)|End",
			"click Video|showVideo()|End",
			"click Restart|hideIcon() showBanner()|Meun",
			"click Start||Run",
			"click End||End",
			"wait 1.2|showInterstitial(PAGE_PAUSE)|End",
			"key Escape|hideIcon()|Meun",
			"frames 1|showBanner()|Meun",
			"click Start||Run",
			"wait 1||Run",
			"key Escape|showNative(0.234375)|Wait",
			"wait 1|showInterstitial(PAGE_PAUSE)|Wait",
			"key Escape|hideNative()|Run",
		};
		// From this table, the interstitial appears between 0.6 and 0.8 s after a pause and
		// between 1 and 1.2 s after the End screen. Escape calls onBack in the menu, returns to
		// the menu from End, pauses a run and resumes a pause.
		PlayerPrefs.DeleteAll();
		Host.Boot(android: true);
		foreach (string[] step in steps.Select(s => s.Split('|'))) {
			Assert.Equal("", Host.Do(step[0]));
			string screen = Host.Screen();
			// The screen has at most one android line listing the calls since the last action;
			// Contains allows other calls beside the expected ones.
			string calls = screen.Split('\n').FirstOrDefault(l => l.StartsWith("  android: ")) ?? "";
			if (step[1] == "") Assert.Equal("", calls);
			else Assert.Contains(step[1], calls);
			Assert.Equal(step[2], Game.Instance.state.ToString());
			// The Pause panel is on screen exactly when the state is Wait.
			Assert.Equal(step[2] == "Wait", screen.Contains("\n  Pause: "));
		}

		PlayerPrefs.DeleteAll();
		Host.Boot();
		// Without the android flag the same actions make no AndroidJavaObject calls at all.
		foreach (string step in steps) Host.Do(step.Split('|')[0]);
		Assert.Empty(AndroidJavaObject.calls);
	}

	[Fact]
	public void ServiceButtonsPlayTheButtonSoundAndSendTheirEvent() {
		PlayerPrefs.DeleteAll();
		Host.Boot();
		Listen("V_Rec", "EB_Share", "EB_Rank", "EB_Rate", "EB_NoAd", "EB_Restore", "EB_Video");
		Host.Do("click Shop");
		// Share is clicked from the End screen, and the other buttons from the shop.
		foreach (string button in new[] { "Restore", "Share", "Rank", "Rate", "NoAd", "Video" }) {
			if (button == "Share") {
				Host.Do("click Start");
				Host.Do("click End");
			}
			// The wait lets the panel finish opening before the click is timed.
			Host.Do("wait 0.3");
			log.Clear();
			Assert.Equal("", Host.Do("click " + button));
			Assert.Contains(" Button", Host.Screen().Split('\n').First(l => l.StartsWith("  sounds:")));
			// Each click sends only its own event, once.
			Assert.Equal(new[] { "V_Rec EB_" + button }, log);
		}
	}

	[Fact]
	public void ProgressIsSavedAndOutlivesABoot() {
		PlayerPrefs.DeleteAll();
		Host.Boot();
		Assert.Equal(0, Saver.GetProgress());
		Saver.SetProgress(3);
		// Booting again does not clear PlayerPrefs, so the progress is read back.
		Host.Boot();
		Assert.Equal(3, Saver.GetProgress());
	}

	[Fact]
	public void LoadImageGivesASpriteTheSizeOfTheDownloadedPng() {
		PlayerPrefs.DeleteAll();
		Host.Boot();
		string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
		File.WriteAllBytes(path, Png(3, 2));
		Image image = new GameObject("Picture").AddComponent<Image>();
		image.StartCoroutine(Tools.LoadImage("file://" + path, image));
		// Each poll runs one frame so the coroutine can go on, for up to five seconds.
		bool loaded = SpinWait.SpinUntil(() => { Host.Frames(1); return image.sprite != null; }, 5000);
		// The file is deleted before the assertions so it is removed even when loading fails.
		File.Delete(path);
		Assert.True(loaded);
		Assert.Equal(3, image.sprite.rect.width);
		Assert.Equal(2, image.sprite.rect.height);
	}

	// An 8-bit greyscale PNG, all black.
	static byte[] Png(int width, int height) {
		var png = new MemoryStream();
		png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
		Chunk(png, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 0, 0, 0, 0 }).ToArray());
		var pixels = new MemoryStream();
		// Each row is one filter byte plus one byte per pixel, so 3 by 2 gives eight zero bytes.
		// The using block closes the zlib stream so the compressed data is complete before
		// ToArray.
		using (var zlib = new ZLibStream(pixels, CompressionLevel.Optimal)) zlib.Write(new byte[(width + 1) * height]);
		Chunk(png, "IDAT", pixels.ToArray());
		Chunk(png, "IEND", new byte[0]);
		return png.ToArray();
	}

	static void Chunk(Stream png, string type, byte[] data) {
		byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
		// The CRC covers the type name and the data but not the length. It starts at all ones and
		// is inverted when written.
		uint crc = ~0u;
		foreach (byte b in body) {
			crc ^= b;
			for (int k = 0; k < 8; k++) crc = crc >> 1 ^ (crc & 1) * 0xEDB88320;
		}
		png.Write(BigEndian(data.Length));
		png.Write(body);
		png.Write(BigEndian((int)~crc));
	}

	/// <summary>
	/// Most significant byte first, as PNG lengths and sizes are stored.
	/// </summary>
	static byte[] BigEndian(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }

	[Fact]
	public void MvcFindsTheRegisteredOnesAndRunsTheControllerBeforeTheViews() {
		PlayerPrefs.DeleteAll();
		Host.Boot();
		Transform ui = GameObject.FindGameObjectWithTag("UI").transform;
		// GetView returns the same component instances the scene holds under UI, and the model is
		// keyed as M_GameModel.
		Assert.Same(ui.FindChild("Start").GetComponent<UIStart>(), MVC.GetView<UIStart>());
		Assert.Same(ui.FindChild("End").GetComponent<UIEnd>(), MVC.GetView<UIEnd>());
		Assert.Same(MVC.Models["M_GameModel"], MVC.GetModel<GameModel>());

		MVC.RegisterController("E_Probe", typeof(Probe));
		Listen("V_A", "E_Probe");
		Listen("V_B", "E_Other");
		Listen("V_C", "E_Probe");
		log.Clear();
		MVC.SendEvent("E_Probe", 7);
		// The controller runs first, then the listening views in registration order; V_B does not
		// listen and is skipped.
		Assert.Equal(new[] { "Probe 7", "V_A E_Probe 7", "V_C E_Probe 7" }, log);
	}

	[Fact]
	public void BuildingTableHoldsTheCsvRows() {
		PlayerPrefs.DeleteAll();
		Host.Boot();
		// Rows keep their order, and each key equals its row's id.
		var rows = Game.Instance.StaticData.BuildingInfo.Select(p => p.Key + " " + p.Value.id + " " + p.Value.name + " " + p.Value.width);
		Assert.Equal(new[] { "1 1 Building1 10", "2 2 Building2 10", "3 3 Building3 12" }, rows);
	}
}
