// The game's catalogue as the menu scene's MainGameSetup holds it in the inspector: scenarios,
// game modes with their tracks, and vehicles. Each game mode's index in Modes is its main game
// mode id and its fixed id in the game scene's GameModeController.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public class ModeEntry
	{
		public string title, resource, description_plane, description_heli;
		public string multiplayer; // the resource of its two-player version, when it has one
		public int info_panel_type, score_bar;
		public bool combat, race, firefighter;
		public TrackEntry[] tracks;
		public int[] vehicles;
	}

	public class TrackEntry
	{
		public string title, description;
		public int board_id, unlock_level;
		public bool isTime;
		public int[] vehicles; // the vehicles the track takes (indexes in Vehicles), all when null
		public Achievement[] achievements;
	}

	public class VehicleEntry
	{
		public string title, resource, description;
		public bool pro, purchasable, bundle;
		public int dlc_id, bundle_id;
	}

	public static class Catalog
	{
		public const string ScenarioScene = "Airfield";

		public static readonly VehicleEntry[] Vehicles =
		{
			new VehicleEntry { title = "Cessna trainer", resource = "Cessna", description = "A high-wing trainer with a tricycle gear." },
			new VehicleEntry { title = "Quad drone", resource = "Drone", description = "A camera drone with three flight modes and go-home." },
			new VehicleEntry { title = "Heli 450", resource = "Heli", description = "A collective-pitch helicopter on a battery.", pro = true },
			new VehicleEntry { title = "Harrier VTOL", resource = "Vtol", description = "Jet VTOL with swivelling nozzles.", pro = true },
			new VehicleEntry { title = "Spitfire", resource = "Spitfire", description = "The warbird, fast and agile.", pro = true, purchasable = true, dlc_id = 0 },
			new VehicleEntry { title = "Seaplane", resource = "Seaplane", description = "A float plane: take off from the runway, land on the lake." },
			new VehicleEntry { title = "Coaxial heli", resource = "Coaxial", description = "A stable two-rotor helicopter for beginners." },
			new VehicleEntry { title = "UFO quad", resource = "UfoQuad", description = "A quadcopter that slides where you point it.", pro = true },
			new VehicleEntry { title = "Warbird bundle", resource = "Spitfire", description = "The Spitfire and the Mustang together.", pro = true, purchasable = true, dlc_id = 1, bundle = true, bundle_id = 0 },
		};

		public static readonly string[][] Bundles = { new string[] { "Spitfire", "Mustang" } };

		// the helicopters (indexes in Vehicles)
		public static readonly int[] Helis = { 2, 6, 7 };
		// the planes, the drone and the VTOL (PlaneController)
		public static readonly int[] Planes = { 0, 1, 3, 4, 5, 8 };
		// the armed ones: the VTOL jet and the warbirds
		public static readonly int[] Warplanes = { 3, 4, 8 };

		// the training lessons (the menu's tutorial and the Training mode's tracks)
		public static readonly string[] Lessons = { "Take off", "Turns", "Landing" };

		public static readonly List<ModeEntry> Modes = new List<ModeEntry>
		{
			new ModeEntry
			{
				title = "Free Flight", resource = "FreeFlight",
				description_plane = "Fly your plane freely around the airfield.",
				description_heli = "Fly your helicopter freely around the airfield.",
				tracks = new TrackEntry[]
				{
					new TrackEntry { title = "Airfield", description = "Fly anywhere you like.", board_id = 100 },
					new TrackEntry { title = "Lake", description = "Fly over the lake.", board_id = 101, unlock_level = 1 },
				},
			},
			new ModeEntry
			{
				title = "Heli Combat", resource = "HeliCombat", combat = true, score_bar = 1,
				description_plane = "Destroy the targets, then land on the pad.",
				description_heli = "Destroy the targets around the airfield, then land on the helipad.",
				vehicles = Helis,
				tracks = new TrackEntry[]
				{
					new TrackEntry { title = "Airfield raid", description = "Two bunkers and a flag by the pad.", board_id = 200, vehicles = Helis },
					new TrackEntry { title = "Windy raid", description = "The fan by the pad is on.", board_id = 201, unlock_level = 1, vehicles = Helis },
				},
			},
			new ModeEntry
			{
				title = "Race", resource = "Race", race = true, score_bar = 1,
				description_plane = "Fly through the coins in order before the time runs out.",
				description_heli = "Fly through the coins in order before the time runs out.",
				vehicles = Planes,
				tracks = new TrackEntry[]
				{
					new TrackEntry { title = "Runway dash", description = "Three coins on the climb-out.", board_id = 300, isTime = true, vehicles = Planes },
					new TrackEntry { title = "Lake loop", description = "Out over the lake.", board_id = 301, isTime = true, unlock_level = 1, vehicles = Planes },
				},
			},
			new ModeEntry
			{
				title = "Airbus Route", resource = "Airbus", score_bar = 1,
				description_plane = "Land on each airstrip of the route, in order, before the time runs out.",
				description_heli = "Land on each airstrip of the route, in order, before the time runs out.",
				vehicles = Planes,
				tracks = new TrackEntry[]
				{
					new TrackEntry { title = "Carrier hop", description = "From the runway to the carrier.", board_id = 400, isTime = true, vehicles = Planes },
					new TrackEntry { title = "Round trip", description = "To the carrier and back.", board_id = 401, isTime = true, unlock_level = 1, vehicles = Planes },
				},
			},
			new ModeEntry
			{
				title = "Carrier Ops", resource = "CarrierOps", score_bar = 1,
				description_plane = "Take the coins, then land on the carrier.",
				description_heli = "Take the coins, then land on the carrier.",
				vehicles = Planes,
				tracks = new TrackEntry[]
				{
					new TrackEntry { title = "Deck landing", description = "Two coins over the lake, then the deck.", board_id = 500, isTime = true, vehicles = Planes },
					new TrackEntry { title = "Deck and back", description = "The deck, then back to the runway.", board_id = 501, isTime = true, unlock_level = 1, vehicles = Planes },
				},
			},
			// the training lessons, at the fixed id 5 that the menu's training button starts (SceneController_menu.StartTraining)
			new ModeEntry
			{
				title = "Training", resource = "House_training",
				description_plane = "Learn to fly, one lesson at a time.",
				description_heli = "Learn to fly, one lesson at a time.",
				vehicles = new int[] { 0 },
				tracks = Array.ConvertAll(Lessons, l => new TrackEntry { title = l, description = "Lesson: " + l, board_id = 1100 + Array.IndexOf(Lessons, l),
					vehicles = new int[] { 0 } }),
			},
			new ModeEntry
			{
				title = "Plane Combat", resource = "PlaneCombat", multiplayer = "Duel", combat = true, score_bar = 1,
				description_plane = "Destroy the targets in order before the time runs out.",
				description_heli = "Destroy the targets in order before the time runs out.",
				vehicles = Warplanes,
				tracks = new TrackEntry[]
				{
					new TrackEntry { title = "Runway raid", description = "A truck, a convoy and a warehouse by the runway.", board_id = 600, isTime = true, vehicles = Warplanes },
					new TrackEntry { title = "Strike and land", description = "A bunker, then the landing.", board_id = 601, isTime = true, unlock_level = 1, vehicles = Warplanes },
				},
			},
			new ModeEntry
			{
				title = "Firefighter", resource = "Firefighter", combat = true, firefighter = true, score_bar = 1,
				description_plane = "Put out the fires around the lake with water scooped from it.",
				description_heli = "Put out the fires around the lake with water scooped from it.",
				vehicles = new int[] { 5 },
				tracks = new TrackEntry[]
				{
					new TrackEntry { title = "Lake fires", description = "Fires keep starting around the lake.", board_id = 700, vehicles = new int[] { 5 } },
				},
			},
			new ModeEntry
			{
				title = "Road Runner", resource = "RoadRunner", score_bar = 1,
				description_plane = "Fly low for points before the time runs out.",
				description_heli = "Fly low for points before the time runs out.",
				vehicles = Planes,
				tracks = new TrackEntry[]
				{
					new TrackEntry { title = "Low pass", description = "Along the runway, low.", board_id = 800, vehicles = Planes },
					new TrackEntry { title = "Lower pass", description = "From the far end, lower.", board_id = 801, unlock_level = 1, vehicles = Planes },
				},
			},
			new ModeEntry
			{
				title = "Rocket Launch", resource = "Rocket", score_bar = 0,
				description_plane = "Ride the rocket up, then fly the shuttle back to the runway.",
				description_heli = "Ride the rocket up, then fly the shuttle back to the runway.",
				vehicles = Planes,
				tracks = new TrackEntry[]
				{
					new TrackEntry { title = "First flight", description = "Launch from the pad behind the runway.", board_id = 900, vehicles = Planes },
				},
			},
			new ModeEntry
			{
				title = "VTOL Landing", resource = "Vtol", score_bar = 1,
				description_plane = "Set the jet down slowly on each pad in turn.",
				description_heli = "Set the jet down slowly on each pad in turn.",
				vehicles = new int[] { 3 },
				tracks = new TrackEntry[]
				{
					new TrackEntry { title = "Runway pads", description = "Two pads at the runway's start.", board_id = 1000, isTime = true, vehicles = new int[] { 3 } },
				},
			},
		};

		public static readonly string[] DlcProducts = { "com.rcflight.spitfire", "com.rcflight.warbirds" };

		public static int ModeIndex(string resource)
		{
			return Modes.FindIndex(m => m.resource == resource);
		}
	}
}
