// Stand-in for the world objects of the "Airfield" scene that the game's LOD, floor and bird scripts
// drive: the LodController with its grid of LodObj areas over the airfield (as its editor buttons
// left them: ids, the objects each area controls per device, the fixed camera holders, the strips'
// areas, all areas switched off), the scenery they switch (the hangar by the apron, a row of trees),
// the Floor_Triggers of the apron and of the airfield, and the flock: BirdManager and
// AiTargetController with their route points and two birds (BirdAi, BirdRenderer) west of the runway.
using System;
using UnityEngine;

namespace Player
{
	public static class World
	{
		public static void Build(SceneController_game sc, Transform world)
		{
			// ---- the scenery the LOD areas switch ----
			Scenery("Hangar", world, new Vector3(80, 8, -100), new Vector3(40, 16, 30));
			for (int z = -500; z <= 1500; z += 500) Scenery("Tree", world, new Vector3(-400, 10, z), new Vector3(4, 20, 4));

			// ---- LOD: 3 x 5 areas of 500 m, the player's area and the ones around it on ----
			GameObject lodObj = Kit.Obj("LodController", world);
			LodController lod = lodObj.AddComponent<LodController>();
			lod.loadAreasRoot = Kit.Obj("LodAreas", lodObj.transform);
			lod.rounded_obj_num = new Vector3(3, 1, 5);
			lod.actual_view_distance = 1;
			lod.gameObject_operations = true;
			lod.lod_obj_names = new string[] { "Hangar", "Tree" };
			lod.lodInfos = new DeviceLodInfo[7]; // one a device profile; the iPhone 3GS (0) and the iPod touch 4 (4) leave the trees out
			for (int d = 0; d < lod.lodInfos.Length; d++)
				lod.lodInfos[d] = new DeviceLodInfo { usesLod = true, excludedObjects_names = d == 0 || d == 4 ? new string[] { "Tree" } : new string[0] };
			lod.fixed_camera_holder_obj = EngineHost.Prefab("FixedCameraHolder", root => { });
			lod.fixed_camera_op_mask = 1;
			lod.fixed_camera_standard_offset = new Vector3(0, 15, 0);
			lod.lodAreas_obj = new GameObject[15];
			for (int i = 0; i < lod.lodAreas_obj.Length; i++)
			{
				GameObject area = Kit.Trigger("LodArea_" + i, lod.loadAreasRoot.transform, new Vector3(-500 + 500 * (i % 3), 0, -500 + 500 * (i / 3)), Vector3.one);
				area.transform.localScale = new Vector3(500, 400, 500);
				area.layer = 2;
				area.AddComponent<LodObj>();
				lod.lodAreas_obj[i] = area;
			}
			lod.AssignLodIds();
			lod.UpdateLodAreasSettings();
			lod.FindMeshToControl();
			lod.FindFixedCameraPositions();
			lod.FindAndSetupAirstrips();
			lod.DisableAll();
			sc.lodController = lod;

			// ---- floors: the apron under the hangar roof's height, the open airfield ----
			Floor(world, "Floor_Apron", new Vector3(30, 20, -100), new Vector3(160, 40, 100), 0, 25);
			Floor(world, "Floor_Airfield", new Vector3(0, 100, 250), new Vector3(200, 200, 600), 1, 150);

			// ---- birds: a safe pair of points high up, two routes that cross at the tree ----
			GameObject flock = Kit.Obj("Birds", world, new Vector3(-400, 0, 0));
			AiTargetController aiTargets = flock.AddComponent<AiTargetController>();
			aiTargets.targets = new AiTargets[] { new AiTargets {
				safe_trgts = Targets(flock, new Vector3(0, 40, -150), new Vector3(0, 40, 150)),
				groups = new AiTargetGroup[] {
					new AiTargetGroup { trgts = Targets(flock, new Vector3(-60, 10, -80), new Vector3(60, 10, 80), new Vector3(-60, 25, 120)) },
					new AiTargetGroup { trgts = Targets(flock, new Vector3(60, 10, -80), new Vector3(-60, 10, 80), new Vector3(60, 25, 120)) } } } };
			for (int b = 0; b < 2; b++)
			{
				GameObject bird = Kit.Box("Bird_" + b, flock.transform, new Vector3(-20 + 40 * b, 40, -150), new Vector3(0.8f, 0.3f, 0.6f));
				Rigidbody body = bird.AddComponent<Rigidbody>();
				body.isKinematic = true;
				body.useGravity = false;
				Animation anim = bird.AddComponent<Animation>();
				anim.AddClip(new AnimationClip(), "idle");
				anim.AddClip(new AnimationClip(), "glide");
				bird.AddComponent<AudioSource>();
				BirdAi ai = bird.AddComponent<BirdAi>();
				ai.bird_id = b;
				ai.flight_speed = 9;
				ai.glide_speed = 6;
				ai.climb_speed = 3;
				ai.collMask = 1;
				ai.sound_time_range = new Vector2(5, 20);
				ai.mind_shuffler_times = new Vector2(3, 8);
				ai.plume_emitter = Kit.Obj("Plume", bird.transform).AddComponent<ParticleEmitter>();
				ai.plume_emitter.emit = false;
				// three sensors looking ahead along their x axis: left, centre, right
				ai.reactive_brain = new ReactiveBrain { sensor_range = 20, update_time = 0.2f, reactive_trgt_dist = 15, reactive_tgt_time = 3, sensors = new ReactiveSensor[3] };
				for (int s = 0; s < 3; s++)
				{
					Transform sensor = Kit.Obj("Sensor_" + s, bird.transform).transform;
					sensor.localRotation = Quaternion.Euler(0, -120 + 30 * s, 0);
					ai.reactive_brain.sensors[s] = new ReactiveSensor { pos = sensor };
				}
				GameObject look = Kit.Obj("BirdBody", bird.transform);
				ai.this_renderer = Kit.Mesh(look, new Vector3(0.8f, 0.2f, 0.5f));
				look.AddComponent<BirdRenderer>().birdController = ai;
			}
			flock.AddComponent<BirdManager>().FindAll();
		}

		static void Scenery(string name, Transform parent, Vector3 pos, Vector3 size)
		{
			Kit.Mesh(Kit.Box(name, parent, pos, size), size);
		}

		static void Floor(Transform parent, string name, Vector3 pos, Vector3 size, int floor, float maxHeight)
		{
			GameObject go = Kit.Trigger(name, parent, pos, size);
			go.layer = 2;
			Floor_Trigger f = go.AddComponent<Floor_Trigger>();
			f.thisFloor = floor;
			f.max_height = maxHeight;
		}

		static AiTargetInfo[] Targets(GameObject parent, params Vector3[] points)
		{
			AiTargetInfo[] r = new AiTargetInfo[points.Length];
			for (int i = 0; i < points.Length; i++)
			{
				GameObject t = Kit.Obj("AiTarget", parent.transform, points[i]);
				Kit.Mesh(t, Vector3.one);
				r[i] = new AiTargetInfo { pos = t.transform };
			}
			return r;
		}
	}
}
