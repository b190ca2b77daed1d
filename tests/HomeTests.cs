/*
 * Drives the home screen through the Play base, where each test starts on the home scene with a
 * fresh data folder. Tests tap objects by name and wait simulated seconds for slides to finish.
 * They then check positions, label texts or the lines the game wrote, read through said and
 * cleared with forget. Tests that change the platform or screen size put them back in a finally
 * block, so a failed assertion leaves them as later tests expect.
 */
using com.ootii.Messages;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>The home screen, its settings panel, the level map, and what lasts across scenes.</summary>
public class HomeTests : Play {

	/// <summary>
	/// The settings button toggles the panel, so this opens a shut panel and shuts an open one; the
	/// 1.1 second wait lets the slide finish before positions are read.
	/// </summary>
	void openSettings () {
		tap ("settings-btn");
		wait (1.1f);
	}

	[Fact]
	public void play_opens_the_level_map_unless_the_settings_are_open () {
		// Play is tapped right after settings, while the panel is opening, and the one-second wait
		// gives any scene load time to show up in said.
		tap ("settings-btn");
		tap ("PlayBtn");
		wait (1);
		Assert.DoesNotContain ("scene: ProgressScene", said);
		// This second toggle shuts the panel, after which Play reaches the level map.
		openSettings ();
		tap ("PlayBtn");
		Assert.Contains ("scene: ProgressScene", said);
		Assert.Equal ("Syllables", text ("level 23"));
	}

	[Fact]
	public void the_settings_panel_slides_in_and_out () {
		openSettings ();
		// The open panel rests at y 0 and the shut one at y -8.
		Assert.Equal (0, named ("settingGroup").transform.position.y, 3);
		Assert.Equal (3, named ("musicon-off-btn").transform.position.y, 3);
		openSettings ();
		Assert.Equal (-8, named ("settingGroup").transform.position.y, 3);
	}

	[Fact]
	public void music_turned_off_stays_off_after_a_restart () {
		openSettings ();
		tap ("musicon-off-btn");
		Assert.Equal ("Off", text ("musicText"));
		// Clearing the output first means the check below only sees the restarted run; the setting
		// must come from the data folder, which lasts until Dispose.
		forget ();
		start ();
		Assert.DoesNotContain ("audio/music/background", said);
		Assert.Equal ("Off", text ("musicText"));
		openSettings ();
		tap ("musicon-off-btn");
		Assert.Equal ("On", text ("musicText"));
		Assert.Contains ("sound: audio/music/background", said);
	}

	[Fact]
	public void the_credits_show_and_hide_and_hold_the_settings_panel_meanwhile () {
		openSettings ();
		tap ("credits-btn");
		wait (1.1f);
		Assert.Equal (0, named ("CreditGroup").transform.position.x, 3);
		// While the credits show, toggling settings leaves the panel at y 0 instead of sliding it
		// out.
		openSettings ();
		Assert.Equal (0, named ("settingGroup").transform.position.y, 3);
		tap ("close-btn");
		wait (1.1f);
		Assert.Equal (-10.5f, named ("CreditGroup").transform.position.x, 3);
	}

	[Fact]
	public void the_link_and_info_buttons_open_their_address_or_log_their_line () {
		openSettings ();
		// All six buttons are tapped on one open panel, each logging a line or an opened address.
		foreach (string button in new[] { "restore-btn", "social-btn", "more-apps-btn", "privacy-btn", "rate-btn", "contact-btn" }) tap (button);
		Assert.Contains ("RESTORE IAP", said);
		Assert.Contains ("open url: https://social.example/studio-apps", said);
		Assert.Contains ("open url: https://apps.example/us/artist/studio/id000000000", said);
		Assert.Contains ("open url: http://studio.example/privacy-policy/", said);
		Assert.Contains ("RATE ME IOS", said);
		Assert.Contains ("CONTACT US", said);
		// The more-apps address depends on the platform; finally puts back "iOS", the value the
		// checks above ran under.
		KeySettings.platform = "Gplay";
		try {
			tap ("more-apps-btn");
			Assert.Contains ("open url: https://store.example/developer?id=studio&hl=en", said);
		} finally {
			KeySettings.platform = "iOS";
		}
	}

	[Fact]
	public void background_music_plays_at_the_start_and_carries_on_into_the_games () {
		Assert.Contains ("sound: audio/music/background", said);
		GameObject music = named ("MusicManager");
		enter (1);
		// The same object after a scene change means the music manager outlives the load.
		Assert.Same (music, named ("MusicManager"));
	}

	[Fact]
	public void a_level_button_opens_the_game_scene_at_that_level () {
		enter (9);
		Assert.Contains ("scene: GameScene", said);
		Assert.Equal (9, MainAppManager.Instance.getLevel ());
		Assert.Equal ("What is the perimeter of the square?", texts[0]);
	}

	[Fact]
	public void the_scene_loader_button_sends_OnSceneOver_and_loads_its_scene () {
		// Captures the Data of any OnSceneOver message sent while this listener is attached.
		object sent = null;
		MessageHandler heard = message => sent = message.Data;
		MessageDispatcher.AddListener ("OnSceneOver", heard, true);
		try {
			tap ("PlayBtn");
			// Cleared after Play so the scene line checked below comes from the home button.
			forget ();
			tap ("home-btn");
			Assert.Equal (1f, sent);
			Assert.Contains ("scene: LevelScreenScene", said);
			Assert.Contains ("ads: video load 30003", said);
		} finally {
			MessageDispatcher.RemoveListener ("OnSceneOver", heard, true);
		}
	}

	[Fact]
	public void the_home_button_in_a_game_goes_home_at_full_music_volume () {
		enter (1);
		AudioSource music = named ("MusicManager").GetComponent<AudioSource> ();
		// Lowered so the check below shows that going home restores the volume to 1.
		music.volume = 0.2f;
		forget ();
		tap ("home-btn");
		Assert.Contains ("scene: LevelScreenScene", said);
		Assert.Equal (1, music.volume);
		Assert.NotNull (named ("PlayBtn"));
	}

	[Fact]
	public void player_data_saved_in_one_run_loads_in_the_next () {
		KeySettings.Instance.health = 2.5f;
		KeySettings.Instance.level = 7;
		KeySettings.Instance.save ();
		Assert.True (System.IO.File.Exists (System.IO.Path.Combine (Application.persistentDataPath, "playerInfo.dat")));
		start ();
		// A restart alone leaves level at 0; the saved values return only through an explicit
		// load.
		Assert.Equal (0, KeySettings.Instance.level);
		KeySettings.Instance.load ();
		Assert.Equal (2.5f, KeySettings.Instance.health);
		Assert.Equal (7, KeySettings.Instance.level);
	}

	[Fact]
	public void the_ads_load_a_banner_at_the_start_and_an_interstitial_after_each_question () {
		Assert.Contains ("ads: banner load 30001", said);
		enter (1);
		// right is the answer button whose answerNumber equals AnswerVars.correctAnswer.
		tap (right.gameObject);
		// Nothing loads at the tap itself; the interstitial appears only after the 3.2 second
		// wait.
		Assert.DoesNotContain ("interstitial", said);
		wait (3.2f);
		Assert.Contains ("ads: interstitial load 30002", said);
	}

	[Fact]
	public void a_recorded_purchase_closes_the_banner_and_stops_the_ads () {
		// Sends OnIAPBought with data 1 and no delay, as a purchase would.
		MessageDispatcher.SendMessage (this, "OnIAPBought", 1, 0);
		Assert.Contains ("ads: banner closed", said);
		enter (1);
		tap (right.gameObject);
		wait (3.2f);
		tap ("home-btn");
		Assert.DoesNotContain ("interstitial", said);
		Assert.DoesNotContain ("video", said);
	}

	[Fact]
	public void the_game_scene_scales_to_the_screen () {
		// Twice the 1024 by 768 size restored below, which the camera's scale of 2 follows.
		Screen.width = 2048;
		Screen.height = 1536;
		try {
			enter (1);
			GameObject view = named ("Main Camera");
			Assert.Equal (2, view.transform.localScale.x);
			Assert.Equal (2, view.transform.localScale.y);
			Assert.Equal (7.68f, view.GetComponent<Camera> ().orthographicSize, 3);
		} finally {
			Screen.width = 1024;
			Screen.height = 768;
		}
	}
}
