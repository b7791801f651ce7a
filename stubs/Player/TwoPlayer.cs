// Stand-ins for the two-player parts the project's prefabs hold: the in-game two-player GUI that
// MultiplayerNetworkController puts on the HUD (find-match button, the connection selector, the
// wait screen, the voice-chat question, the mic button, the invite window and the duel's end
// screen), the Duel game mode (Resources/GameModes/Duel) and the remote player's planes
// (Resources/Vehicles/<name>_Multiplayer), as the prefabs hold them.
using System;
using UnityEngine;

namespace Player
{
	public static class TwoPlayer
	{
		public static void Register()
		{
			EngineHost.RegisterResource("GameModes/Duel", Duel());
			foreach (string v in new string[] { "Vtol", "Spitfire" })
				EngineHost.RegisterResource("Vehicles/" + v + "_Multiplayer", RemotePlane(v, v == "Vtol"));
		}

		// The duel: each player starts at an end of the main runway, inside a safe area laid over each airstrip
		static GameObject Duel()
		{
			return EngineHost.Prefab("Duel", root =>
			{
				MultiplayerModeController m = root.AddComponent<MultiplayerModeController>();
				m.isDuel = true;
				m.duel_win_kill = 3;
				m.duel_loose_deaths = 3;
				m.global_gc_scoreboard = "duel_kills";
				m.gameSession_info = new GameSessionInfo();
				m.airstrips = new StartPositionInfo[] { new StartPositionInfo { airstrip_id = 0, direction_id = 0 }, new StartPositionInfo { airstrip_id = 0, direction_id = 1 } };
				m.gameMode_sound_path = new string[] { "air_shot" };
				m.backgroundMusic = new string[] { "flight_1", "flight_2", "flight_3" };
				m.smoke_damage_effect = EngineHost.Prefab("SmokeDamage", s =>
				{
					JetEngineController j = s.AddComponent<JetEngineController>();
					j.fireEmitter = Kit.Obj("Fire", s.transform).AddComponent<ParticleEmitter>();
					j.smokeEmitter = Kit.Obj("Smoke", s.transform).AddComponent<ParticleEmitter>();
					j.max_emission = 20;
					j.smokeMaxEmission = 20;
				});
				// turned a quarter round onto the strip and raised 6 m by SetupSafeAreas: 720 m along the strip, 30 m across
				m.safe_area_obj = Kit.Trigger("SafeArea", root.transform, Vector3.zero, new Vector3(720, 12, 30));
				m.safe_area_obj.layer = 2; // Ignore Raycast: the guns see through it
				m.safe_area_obj.AddComponent<CombatSafeArea>().coll_layer = 0;
				// the developers' panel for the send rate and the remote plane's damping (set up when debug_gui is on)
				GameObject debug = Kit.Obj("MultiplayerDebug", root.transform);
				Multiplayer_DebugController dc = debug.AddComponent<Multiplayer_DebugController>();
				dc.gui_obj = Kit.Obj("MultiplayerDebugPanel", debug.transform);
				dc.disp_1 = Kit.Text("SendRate", dc.gui_obj.transform, new Vector3(0, 0.2f, 0), "");
				dc.disp_2 = Kit.Text("PosDamp", dc.gui_obj.transform, Vector3.zero, "");
				dc.disp_3 = Kit.Text("RotDamp", dc.gui_obj.transform, new Vector3(0, -0.2f, 0), "");
				dc.gui_obj.SetActiveRecursively(false);
			});
		}

		// The other player's plane: moved to where the peer's messages put it, its parts moved by the peer's input
		static GameObject RemotePlane(string name, bool jet)
		{
			return EngineHost.Prefab(name + "_Multiplayer", root =>
			{
				root.AddComponent<BoxCollider>().size = new Vector3(2.8f, 0.5f, 2.6f);
				root.AddComponent<Rigidbody>().useGravity = false;
				MultiplayerPlaneController mp = root.AddComponent<MultiplayerPlaneController>();
				mp.isRemotePlane = true;
				mp.isJetPlane = jet;
				mp.damping = 10;
				mp.rotationDamping = 10;
				mp.smooth = 1;
				mp.realThing = root.transform;
				mp.life = 50;
				mp.parts_resistance = new int[] { 25, 15, 15, 15 };
				mp.wheels = new WheelCollider[0];
				mp.colliders = new Collider[] { root.collider };
				mp.main_coll = root.collider;
				mp.shadow_raycast_mask = ~(1 << Kit.GuiLayer | Physics.IgnoreRaycastLayer);
				mp.shadowTop = Kit.Obj("ShadowTop", root.transform);
				mp.shadowDown = Kit.Obj("ShadowDown", root.transform);
				Kit.Mesh(Kit.Obj("Fuselage", root.transform), new Vector3(0.6f, 0.5f, 2f));
				mp.plane = Vehicles.Parts(root.transform, !jet);
				mp.trail_renderers = new TrailRenderer[] { Kit.Obj("Trail", root.transform).AddComponent<TrailRenderer>() };
				mp.on_water_particles = new ParticleEmitter[0];
				mp.jetEngine = jet ? new JetEngineController[] { Vehicles.JetEngine(root, "JetLeft", -0.4f), Vehicles.JetEngine(root, "JetRight", 0.4f) } : new JetEngineController[0];
				mp.explosionController = Vehicles.Explosion(root.transform);
				// the peer's shots: tracers out of its gun
				mp.weapons = new Weapon[] { new Weapon { weapon_name = "MINIGUN", is_active = true, range = 150, damage = 10, fire_ratio = 0.15f, bullet_disp = Weapons.Bullet() } };
				mp.gun_holders = new Transform[] { Kit.Obj("GunOrigin", root.transform, new Vector3(0, 0, 1.5f)).transform };
				mp.audio_sources = new AudioSource[] { root.AddComponent<AudioSource>(), root.AddComponent<AudioSource>() };
				mp.audio_sources[0].clip = Kit.Clip(name + "_engine", 4);
				mp.audio_sources[0].playOnAwake = mp.audio_sources[1].playOnAwake = false;
				mp.engine_audio_max_pitch = 0.5f;
				mp.engine_audio_max_vol = 0.4f;
			});
		}

		// The two-player GUI, put under the HUD's GUI controller turned half round (MultiplayerNetworkController.SetupGameGui)
		public static GameObject GuiPrefab()
		{
			return EngineHost.Prefab("MultiplayerGui", root =>
			{
				MultiplayerGameGui g = root.AddComponent<MultiplayerGameGui>();
				g.multiplayer_message = Kit.Text("MultiplayerMessage", root.transform, new Vector3(0, 0.9f, 0), "");
				g.find_match_button = Hud.ManagedButton("FindMatchButton", root.transform, Vector3.zero, root, "FindMatch");
				g.find_match_button_pos = Four(new Vector3(-0.75f, 0.85f, 0));
				g.find_match_button_scale = Four(Vector3.one);

				// Game Center or local, voice chat on or off
				g.connection_window = Kit.Obj("ConnectionWindow", root.transform, new Vector3(0, 0, -0.5f));
				MultiplayerSelector sel = g.connection_window.AddComponent<MultiplayerSelector>();
				g.connection_window_controller = sel;
				Hud.ManagedButton("GameCenterButton", g.connection_window.transform, new Vector3(0, 0.3f, 0), g.connection_window, "GameCenterButton");
				Hud.ManagedButton("LocalButton", g.connection_window.transform, new Vector3(0, 0.1f, 0), g.connection_window, "LocalButton");
				GameObject voice = Hud.ManagedButton("VoiceChatButton", g.connection_window.transform, new Vector3(0, -0.1f, 0), g.connection_window, "VoiceChatButton");
				sel.voice_chat_screen = Kit.Text("VoiceChatStatus", voice.transform, Vector3.zero, "OFF");
				Hud.ManagedButton("CancelButton", g.connection_window.transform, new Vector3(0, -0.3f, 0), g.connection_window, "CancelButton");

				g.setup_wait_screen = Kit.Obj("SetupWaitScreen", root.transform, new Vector3(0, 0, -0.4f));
				g.wait_screen_text = Kit.Text("WaitScreenText", g.setup_wait_screen.transform, new Vector3(0, 0.2f, 0), "");
				g.voiceChat_ask = Kit.Obj("VoiceChatAsk", root.transform, new Vector3(0, -0.3f, -0.45f));
				Hud.ManagedButton("AllowVoiceChatButton", g.voiceChat_ask.transform, new Vector3(0.3f, 0, 0), root, "AllowVoiceChat");
				Hud.ManagedButton("DenyVoiceChatButton", g.voiceChat_ask.transform, new Vector3(-0.3f, 0, 0), root, "DontAllowVoiceChat");

				// the mic button: pressed, it turns the mic on or off
				g.micButton = Kit.Box("MicButton", root.transform, Vector3.zero, new Vector3(0.15f, 0.15f, 0.1f));
				MicPressableButton mic = g.micButton.AddComponent<MicPressableButton>();
				mic.guiController = g;
				mic.mesh_ = g.micButton.AddComponent<MeshFilter>();
				mic.regular = new Mesh { name = "mic_up" };
				mic.pressed = new Mesh { name = "mic_down" };
				mic.icon_mesh = Kit.Obj("MicIcon", g.micButton.transform).AddComponent<MeshFilter>();
				mic.on_icon = new Mesh { name = "mic_on" };
				mic.off_icon = new Mesh { name = "mic_off" };
				g.micButton_pos = Four(new Vector3(0.75f, 0.55f, 0));
				g.micButton_scale = Four(Vector3.one);

				// an invitation to another match: its scenario, mode and track
				GameObject invite = Kit.Obj("InviteWindow", root.transform, new Vector3(0, 0, -0.6f));
				MultiplayerInviteGUI inv = invite.AddComponent<MultiplayerInviteGUI>();
				inv.texts = new TextMesh[] { Kit.Text("InviteScenario", invite.transform, new Vector3(0, 0.5f, 0), ""), Kit.Text("InviteMode", invite.transform, new Vector3(0, 0.35f, 0), ""),
					Kit.Text("InviteModeId", invite.transform, new Vector3(0, 0.2f, 0), ""), Kit.Text("InviteTrack", invite.transform, new Vector3(0, 0.05f, 0), "") };
				inv.track_text = Kit.Text("InviteTrackTitle", invite.transform, new Vector3(0.4f, 0.05f, 0), "TRACK");
				Hud.ManagedButton("InviteAcceptButton", invite.transform, new Vector3(-0.3f, -0.4f, 0), invite, "AcceptButton");
				Hud.ManagedButton("InviteDeclineButton", invite.transform, new Vector3(0.3f, -0.4f, 0), invite, "DeclineButton");
				g.inviteInfo_window = inv;

				// the duel's end: the result, both players' stats, rematch or leave
				g.duel_end_screen = Kit.Obj("DuelEndScreen", root.transform, new Vector3(0, 0, -0.7f));
				MultiplayerMatchEndScreen end = g.duel_end_screen.AddComponent<MultiplayerMatchEndScreen>();
				end.root_obj = g.duel_end_screen;
				end.result_text_disp = Kit.Text("DuelResult", g.duel_end_screen.transform, new Vector3(0, 0.6f, 0), "");
				end.result_text_victory = "VICTORY !";
				end.result_text_loose = "DEFEAT...";
				end.player_stats = new PlayerStatDisplay[] { Stats(g.duel_end_screen.transform, 0), Stats(g.duel_end_screen.transform, 1) };
				Hud.ManagedButton("RematchButton", g.duel_end_screen.transform, new Vector3(-0.4f, -0.6f, 0), g.duel_end_screen, "ReMatchButton");
				Hud.ManagedButton("DisconnectButton", g.duel_end_screen.transform, new Vector3(0.4f, -0.6f, 0), g.duel_end_screen, "DisconnectButton");
				g.duel_end_screen_controller = end;
				Kit.SetLayer(root, Kit.GuiLayer);
			});
		}

		static Vector3[] Four(Vector3 v) { return new Vector3[] { v, v, v, v }; }

		static PlayerStatDisplay Stats(Transform parent, int i)
		{
			float x = i == 0 ? 0.4f : -0.4f;
			return new PlayerStatDisplay
			{
				pl_name_display = Kit.Text("StatName_" + i, parent, new Vector3(x, 0.3f, 0), ""),
				pl_kills_display = Kit.Text("StatScore_" + i, parent, new Vector3(x, 0.15f, 0), ""),
				pl_kills_desc = Kit.Text("StatScoreDesc_" + i, parent, new Vector3(x, 0.15f, 0.01f), "SCORE"),
				pl_rank_display = Kit.Text("StatRank_" + i, parent, new Vector3(x, 0, 0), ""),
				pl_rank_desc = Kit.Text("StatRankDesc_" + i, parent, new Vector3(x, 0, 0.01f), "RANK"),
			};
		}
	}
}
