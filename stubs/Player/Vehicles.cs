// Stand-ins for the vehicle prefabs under Resources/Vehicles/: each holds the physics body (the
// vehicle's controller, its rigidbody, colliders and wheels) and the smoothed copy that the camera
// follows (the smoother, with the moving parts, shadows and effects), as the prefabs hold them.
using System;
using UnityEngine;

namespace Player
{
	public static class Vehicles
	{
		public static void Register()
		{
			EngineHost.RegisterResource("Vehicles/Cessna", Plane("Cessna", false, false));
			EngineHost.RegisterResource("Vehicles/Drone", Plane("Drone", true, false));
			EngineHost.RegisterResource("Vehicles/Vtol", Plane("Vtol", false, true));
			EngineHost.RegisterResource("Vehicles/Spitfire", Plane("Spitfire", false, false));
			EngineHost.RegisterResource("Vehicles/Seaplane", Plane("Seaplane", false, false));
			EngineHost.RegisterResource("Vehicles/Heli", Heli("Heli", 0));
			EngineHost.RegisterResource("Vehicles/Coaxial", Heli("Coaxial", 1));
			EngineHost.RegisterResource("Vehicles/UfoQuad", Heli("UfoQuad", 2));
		}

		// A plane (a drone or a VTOL with the flags): "Plane" is the body, "PlaneSmoothed" the view.
		public static GameObject Plane(string name, bool drone, bool vtol)
		{
			return EngineHost.Prefab(name, root =>
			{
				GameObject body = Kit.Obj("Plane", root.transform);
				body.tag = "PlayerS";
				BoxCollider main = body.AddComponent<BoxCollider>();
				main.size = new Vector3(0.6f, 0.5f, 2f);
				Rigidbody rb = body.AddComponent<Rigidbody>();
				rb.mass = 2;
				rb.angularDrag = 2;
				AudioSource engine = body.AddComponent<AudioSource>();
				engine.clip = Kit.Clip(name + "_engine", 4);
				engine.playOnAwake = false;
				PlaneController pc = body.AddComponent<PlaneController>();
				pc.isDrone = drone;
				pc.isVtol = vtol;
				pc.isJet = vtol;
				// the menu's pro vehicles and the drone fly in pro mode: the rudder channel is read
				pc.proMode = drone || Array.Exists(Catalog.Vehicles, v => v.resource == name && v.pro);
				pc.mass = drone ? 1.5f : 2;
				pc.engineForce = 30;
				pc.wingspan = drone ? 0 : 8;
				pc.elevator = 0.03f;
				pc.ailerons = 0.01f;
				pc.rudder = 0.01f;
				pc.elevatorCenterSetting = 0;
				pc.regDrag = new Vector3(2, 6, 0.05f);
				pc.drag = pc.regDrag;
				pc.angDrag = new Vector3(3, 3, 3);
				pc.stabilizingDrag = new Vector3(0.6f, 0.6f, 0);
				pc.centre = new Vector3(0, -0.1f, 0);
				pc.maxLife = 50;
				pc.radio_range = 600;
				pc.battery = 100;
				pc.batteryFull = 100;
				pc.trail_MinSpeed = 15;
				pc.trail_MinAngular = 3;
				pc.audio_max_pitch = 1.5f;
				pc.audio_max_vol = 0.4f;
				pc.droneGroundCheckHeight = 1.2f;
				pc.droneHeightCheckMask = Physics.AllLayers;
				pc.vtolEnginesRotVector = new Vector3(1, 0, 0);
				pc.vtolCenter = new Vector3(0, 0, 0);
				pc.main_coll = main;
				if (drone)
				{
					// a quad: a flat body on four legs, tilted by elevator / ailerons and turned by rudder (rad/s)
					main.size = new Vector3(0.6f, 0.2f, 0.6f);
					pc.elevator = 0.6f;
					pc.ailerons = 0.6f;
					pc.rudder = 2;
					pc.regDrag = new Vector3(0.4f, 0.4f, 0.4f);
					pc.drag = pc.regDrag;
					pc.angDrag = new Vector3(1, 1, 1);
					pc.stabilizingDrag = Vector3.zero; // no tail to turn it into the wind
					pc.centre = Vector3.zero;
					pc.droneSafeHeight = 0.1f;
					pc.droneMaxHeight = 100;
					pc.colliders = new Collider[] { main };
					pc.wheels = new WheelCollider[]
					{
						Wheel(body, "LegFrontLeft", new Vector3(-0.25f, -0.15f, 0.25f)), Wheel(body, "LegFrontRight", new Vector3(0.25f, -0.15f, 0.25f)),
						Wheel(body, "LegBackLeft", new Vector3(-0.25f, -0.15f, -0.25f)), Wheel(body, "LegBackRight", new Vector3(0.25f, -0.15f, -0.25f)),
					};
				}
				else
				{
					pc.wing_coll_left = Part(body, "WingLeft", new Vector3(-1, 0, 0), new Vector3(1.4f, 0.1f, 0.5f));
					pc.wing_coll_right = Part(body, "WingRight", new Vector3(1, 0, 0), new Vector3(1.4f, 0.1f, 0.5f));
					pc.tail_coll = Part(body, "Tail", new Vector3(0, 0.2f, -1.2f), new Vector3(0.8f, 0.3f, 0.4f));
					pc.colliders = new Collider[] { main, pc.wing_coll_left, pc.wing_coll_right, pc.tail_coll };
					// the wings and the tail report the water and hits to the body as their part (PartCollider)
					for (int i = 1; i < 4; i++) pc.colliders[i].gameObject.AddComponent<PartCollider>().part_type = i;
					// a propeller that strikes something stops the engine (PropellerCollider, the engine's part 0)
					if (!vtol) Part(body, "PropellerDisc", new Vector3(0, 0.05f, 1.05f), new Vector3(0.4f, 0.4f, 0.1f)).gameObject.AddComponent<PropellerCollider>().planeController = pc;
					pc.wheels = new WheelCollider[]
					{
						Wheel(body, "WheelFront", new Vector3(0, -0.35f, 0.7f)),
						Wheel(body, "WheelLeft", new Vector3(-0.5f, -0.35f, -0.3f)),
						Wheel(body, "WheelRight", new Vector3(0.5f, -0.35f, -0.3f)),
					};
				}
				pc.parts_resistance = new int[] { 25, 15, 15, 15 };
				pc.turning_wheels = new int[] { 0 };
				pc.plusMinusInfos = new PlusMinusObj[] { new PlusMinusObj { name = "trim", id = 0, mod = 0.05f, actual_value = 0.2f } };
				pc.floaters = new MyFloater[0];
				if (name == "Seaplane")
				{
					// floats under the wings: the plane lands on water
					pc.canLandOnWater = true;
					// the floats: a body of their own held to the plane's by a fixed joint, whose buoyancy lifts the plane
					GameObject floats = Kit.Obj("Floats", body.transform);
					floats.AddComponent<Rigidbody>().mass = 0.5f;
					floats.AddComponent<FixedJoint>().connectedBody = rb;
					MyFloater f = floats.AddComponent<MyFloater>();
					f.action_points_pos = new Vector3[] { new Vector3(-0.5f, -0.4f, 0.5f), new Vector3(0.5f, -0.4f, 0.5f), new Vector3(-0.5f, -0.4f, -0.5f), new Vector3(0.5f, -0.4f, -0.5f) };
					f.floatHeight = 0.5f;
					f.bounceDamp = 0.05f;
					f.zDrag = 0.5f;
					f.simple_force = 1;
					pc.floaters = new MyFloater[] { f };
					Part(floats, "FloatLeft", new Vector3(-0.5f, -0.4f, 0), new Vector3(0.2f, 0.2f, 1.6f));
					Part(floats, "FloatRight", new Vector3(0.5f, -0.4f, 0), new Vector3(0.2f, 0.2f, 1.6f));
					pc.water_splash = Kit.Obj("Splash", body.transform);
					pc.water_splash.AddComponent<ParticleEmitter>().emit = false;
					CargoHold(body, pc);
				}
				if (vtol)
				{
					// the nozzles sit on mounts turned to face back, so that at 0 degrees they push forward and at 90 up
					pc.vtolEngines = new Transform[] { Nozzle(body, "Left", -0.4f), Nozzle(body, "Right", 0.4f) };
					pc.vtol_colliders = new Collider[] { pc.wing_coll_left, pc.wing_coll_right, pc.tail_coll };
					pc.vtol_propsColliders = new Transform[0];
				}
				else pc.vtolEngines = new Transform[0];
				pc.propeller = Kit.Obj("PropellerAxis", body.transform, new Vector3(0, 0, 1)).transform;
				pc.droneStatusLights = new GameObject[0];

				// the smoothed copy the camera follows
				GameObject smooth = Kit.Obj("PlaneSmoothed", root.transform);
				smooth.layer = Kit.PlayerSmoothedLayer;
				Kit.SetLayer(body, Kit.PlayerLayer);
				PlaneSmoother ps = smooth.AddComponent<PlaneSmoother>();
				pc.smoothedPlane = smooth.transform;
				ps.realThing = body.transform;
				ps.v_type = 1;
				ps.damping = 20;
				ps.rotationDamping = 10;
				ps.smooth = 1;
				ps.shadow_raycast_mask = Physics.AllLayers;
				ps.camera_infos = new CameraFollowInfo[] { new CameraFollowInfo { distance = 9, height = 3 }, new CameraFollowInfo { distance = 12, height = 6 } };
				ps.inside_target = Kit.Obj("Cockpit", smooth.transform, new Vector3(0, 0.3f, 0.2f)).transform;
				ps.shadowTop = Kit.Obj("ShadowTop", smooth.transform);
				ps.shadowDown = Kit.Obj("ShadowDown", smooth.transform);
				Kit.Mesh(Kit.Obj("Fuselage", smooth.transform), new Vector3(0.6f, 0.5f, 2f));
				ps.plane = Parts(smooth.transform, true);
				ps.plane.planeController = pc;
				ps.trail_renderers = new TrailRenderer[] { Kit.Obj("Trail", smooth.transform).AddComponent<TrailRenderer>() };
				ps.on_water_particles = new ParticleEmitter[0];
				ps.explosionController = Explosion(smooth.transform);
				// the warbird's and the jet's guns, the seaplane's water tank (filled while its floats are in the water),
				// set up by PlaneSmoother.WeaponSetup in the combat modes; the planes fire on the buttons only
				if (vtol || name == "Spitfire" || name == "Seaplane")
					Weapons.Add(smooth, rb, name == "Seaplane" ? Weapons.Water : Weapons.Gun).weapons[Weapons.Gun].autoFire = false;
				// the jet's chin turret fires at the target the player locks
				if (vtol) smooth.GetComponent<WeaponController>().turrets = new TurretController[] { Weapons.Turret(smooth, rb) };
				if (drone) root.AddComponent<DroneChinaControls>();
				if (vtol)
				{
					ps.isJetPlane = true;
					ps.jetEngine = new JetEngineController[] { JetEngine(smooth, "JetLeft", -0.4f), JetEngine(smooth, "JetRight", 0.4f) };
					VtolControls(root, pc);
				}
			});
		}

		// a plane view's moving parts (the propeller where it has one) and the wing and tail meshes that break off
		public static PlaneParts Parts(Transform view, bool propeller)
		{
			return new PlaneParts
			{
				propellers = propeller ? new Transform[] { Kit.Obj("Propeller", view, new Vector3(0, 0, 1)).transform } : new Transform[0],
				ailerons = new Transform[] { Kit.Obj("AileronLeft", view, new Vector3(-1.2f, 0, -0.2f)).transform, Kit.Obj("AileronRight", view, new Vector3(1.2f, 0, -0.2f)).transform },
				rudder = new Transform[] { Kit.Obj("Rudder", view, new Vector3(0, 0.4f, -1.3f)).transform },
				elevator = new Transform[] { Kit.Obj("Elevator", view, new Vector3(0, 0.1f, -1.3f)).transform },
				breackable_parts = new GameObject[] { null, Kit.Obj("WingLeftMesh", view, new Vector3(-1, 0, 0)), Kit.Obj("WingRightMesh", view, new Vector3(1, 0, 0)), Kit.Obj("TailMesh", view, new Vector3(0, 0.2f, -1.2f)) },
				elevator_mult = 1,
				aileronMultiplier = 1,
			};
		}

		// the explosion a plane view plays when the plane is destroyed
		public static explosion_controller Explosion(Transform view)
		{
			explosion_controller ex = Kit.Obj("Explosion", view).AddComponent<explosion_controller>();
			ex.fire_emitter = Kit.Obj("Fire", ex.transform).AddComponent<ParticleEmitter>();
			ex.fire_emitter.emit = false;
			ex.smoke_emitter = Kit.Obj("Smoke", ex.transform).AddComponent<ParticleEmitter>();
			ex.smoke_emitter.emit = false;
			ex.fire_particles = 60;
			ex.smoke_particles = 40;
			ex.smoke_delay = 0.5f;
			return ex;
		}

		// the nozzle control beside the left stick: a value display and up / down buttons (HUD layer)
		static void VtolControls(GameObject root, PlaneController pc)
		{
			GameObject c = Kit.Obj("VtolInput", root.transform);
			VtolInputController vic = c.AddComponent<VtolInputController>();
			vic.planeController = pc;
			vic.gui_offset = new Vector3[] { new Vector3(0, 6, 0), new Vector3(0, 6, 0), new Vector3(0, 6, 0), new Vector3(0, 6, 0) };
			vic.gui_scales = new Vector3[] { new Vector3(1.2f, 1.2f, 1.2f), new Vector3(1.2f, 1.2f, 1.2f), new Vector3(1.2f, 1.2f, 1.2f), new Vector3(1.2f, 1.2f, 1.2f) };
			vic.text_display = Kit.Text("NozzleAngle", c.transform, new Vector3(0, 0.15f, 0), "");
			vic.maxVal = 90;
			vic.minVal = 0;
			vic.startRotation = 0;
			vic.updateSpeed = 30;
			VtolSoundController sound = c.AddComponent<VtolSoundController>();
			c.AddComponent<AudioSource>().playOnAwake = false;
			sound.step1 = Kit.Clip("servo_start", 0.2f);
			sound.step2 = Kit.Clip("servo_loop", 1);
			sound.step3 = Kit.Clip("servo_stop", 0.2f);
			vic.vtolSoundController = sound;
			NozzleButton(c, vic, sound, "NozzleDown", new Vector3(0.15f, 0, 0), 10, 1);
			NozzleButton(c, vic, sound, "NozzleUp", new Vector3(-0.15f, 0, 0), -10, -1);
			Kit.SetLayer(c, Kit.GuiLayer);
		}

		static void NozzleButton(GameObject parent, VtolInputController vic, VtolSoundController sound, string name, Vector3 pos, float single, float constant)
		{
			GameObject b = Kit.Box(name, parent.transform, pos, new Vector3(0.12f, 0.12f, 0.1f));
			VtolInputButton vb = b.AddComponent<VtolInputButton>();
			vb.thisController = vic;
			vb.soundController = sound;
			vb.singleMod = single;
			vb.constMod = constant;
			vb.this_mesh = b.AddComponent<MeshFilter>();
			vb.reg_mesh = new Mesh { name = name + "_up" };
			vb.press_mesh = new Mesh { name = name + "_down" };
		}

		// the seaplane's cargo bay: two doors under the fuselage (the rear one slower), a crate loaded in its holder (C opens and
		// closes the door, Space drops the crate) and the two buttons the bay makes for the same
		static void CargoHold(GameObject body, PlaneController pc)
		{
			CargoBay bay = body.AddComponent<CargoBay>();
			bay.planeController = pc;
			bay.cargo_holder = Kit.Obj("CargoHolder", body.transform, new Vector3(0, -0.2f, 0)).transform;
			bay.cargoDoors = new CargoDoor[]
			{
				new CargoDoor { tr = Kit.Obj("CargoDoor", body.transform, new Vector3(0, -0.25f, 0.2f)).transform, rotVector = new Vector3(0, 0, 1), open_pos = 80, closed_pos = 0, open_speed = 5 },
				new CargoDoor { tr = Kit.Obj("CargoDoorRear", body.transform, new Vector3(0, -0.25f, -0.2f)).transform, rotVector = new Vector3(0, 0, 1), open_pos = 80, closed_pos = 0, open_speed = 4 },
			};
			bay.cargo_door_button_pref = Hud.ManagedButtonPrefab("CargoDoorButton");
			bay.cargo_release_button_pref = Hud.ManagedButtonPrefab("CargoReleaseButton");
			// the door button above the right stick, the release button above the left one, on every device
			bay.cargo_door_button_pos = new Vector3[] { new Vector3(0, 0.32f, 0), new Vector3(0, 0.32f, 0), new Vector3(0, 0.32f, 0), new Vector3(0, 0.32f, 0) };
			bay.cargo_release_button_pos = bay.cargo_door_button_pos;
			bay.button_function_name_1 = "ActivateDoor";
			bay.button_function_name_release = "ReleaseCargo";
			bay.turbolence_active = true;
			bay.turbolence_intensity = 0.05f;
			bay.min_speed_for_turbolence = 10;
			bay.cargo_release_force = new Vector3(0, -2, 0);
			bay.debug_crate = Crate("CargoCrate");
		}

		// a crate: tagged "Cargo" for the heli's magnet; on the smoothed views' layer, so that the plane
		// that carries it does not collide with it
		public static GameObject Crate(string name)
		{
			return EngineHost.Prefab(name, root =>
			{
				root.tag = "Cargo";
				root.layer = Kit.PlayerSmoothedLayer;
				root.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
				Rigidbody rb = root.AddComponent<Rigidbody>();
				rb.mass = 0.5f;
				rb.isKinematic = true;
				root.AddComponent<CargoCratePlane>();
				Kit.Mesh(root, new Vector3(0.4f, 0.4f, 0.4f));
			});
		}

		// the quad's magnet: a cable bone jointed to the heli, the magnet at its end and the magnet's
		// sensor underneath (CargoHookController; the heli hangs it from its hook holder)
		static void MagnetHook(GameObject root)
		{
			GameObject rig = Kit.Obj("HookRig", root.transform);
			CargoHookController hc = rig.AddComponent<CargoHookController>();
			hc.bone1 = Kit.Obj("HookBone", rig.transform);
			hc.bone1.AddComponent<Rigidbody>().mass = 0.1f;
			hc.bone1.AddComponent<CharacterJoint>();
			GameObject magnet = Kit.Obj("Magnet", hc.bone1.transform, new Vector3(0, -2, 0));
			magnet.AddComponent<Rigidbody>().mass = 0.2f;
			magnet.AddComponent<FixedJoint>().connectedBody = hc.bone1.rigidbody;
			magnet.AddComponent<SphereCollider>().radius = 0.15f;
			CargoHook hook = magnet.AddComponent<CargoHook>();
			hook.hookController = hc;
			hook.hook_sensor_coll = Kit.Obj("MagnetSensor", magnet.transform, new Vector3(0, -0.15f, 0));
			hook.hook_sensor_coll.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.1f, 0.3f);
			hc.hook = hook;
			hc.hook_end = magnet;
		}

		static Transform Nozzle(GameObject body, string side, float x)
		{
			Transform mount = Kit.Obj("NozzleMount" + side, body.transform, new Vector3(x, 0, 0)).transform;
			mount.localRotation = Quaternion.Euler(0, 180, 0);
			return Kit.Obj("Nozzle" + side, mount).transform;
		}

		static Collider Part(GameObject body, string name, Vector3 pos, Vector3 size)
		{
			GameObject p = Kit.Obj(name, body.transform, pos);
			BoxCollider c = p.AddComponent<BoxCollider>();
			c.size = size;
			return c;
		}

		static WheelCollider Wheel(GameObject body, string name, Vector3 pos)
		{
			WheelCollider w = Kit.Obj(name, body.transform, pos).AddComponent<WheelCollider>();
			w.radius = 0.15f;
			w.suspensionDistance = 0.1f;
			w.suspensionSpring = new JointSpring { spring = 300, damper = 25 };
			return w;
		}

		public static JetEngineController JetEngine(GameObject parent, string name, float x)
		{
			JetEngineController j = Kit.Obj(name, parent.transform, new Vector3(x, 0, -1)).AddComponent<JetEngineController>();
			j.fireEmitter = Kit.Obj("Fire", j.transform).AddComponent<ParticleEmitter>();
			j.smokeEmitter = Kit.Obj("Smoke", j.transform).AddComponent<ParticleEmitter>();
			j.max_emission = 50;
			j.min_energy = 0.1f;
			j.max_energy = 0.4f;
			j.smokeMaxEmission = 20;
			return j;
		}

		// A helicopter: "Heli" is the body (HeliController2, its rigidbody, body and skid colliders),
		// "HeliSmoothed" the view the camera follows (HeliSmoother, rotors, shadows). physics: 0 the
		// collective-pitch model, 1 the coaxial model (HeliPhysicsModel2), 2 the quad's ufo model.
		public static GameObject Heli(string name, int physics)
		{
			return EngineHost.Prefab(name, root =>
			{
				GameObject body = Kit.Obj("Heli", root.transform);
				body.tag = "Player"; // what the fans' wind pushes
				body.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.4f, 1.2f);
				Rigidbody rb = body.AddComponent<Rigidbody>();
				rb.mass = 1.5f;
				rb.angularDrag = 2;
				AudioSource a = body.AddComponent<AudioSource>();
				a.clip = Kit.Clip(name + "_rotor", 4);
				a.playOnAwake = false;
				HeliController2 hc = body.AddComponent<HeliController2>();
				hc.this_vehicle_type = 2;
				hc.heliName = name;
				hc.canSetup = true;
				hc.crash_message = "You crashed your helicopter... better luck next time :)";
				hc.audioSource2 = body.AddComponent<AudioSource>();
				hc.audioSource2.playOnAwake = false;
				hc.mass = 2;
				hc.v_physics = physics;
				hc.max_Rotor_Force = 35;
				hc.max_tail_Rotor_Force = 4;
				hc.max_Tail_Rotor_Velocity = 2200;
				hc.forward_Rotor_Torque_Multiplier = 0.3f;
				hc.sideways_Rotor_Torque_Multiplier = 0.3f;
				hc.pitchTurnStabylizer = 3;
				hc.max_rot_angle = 60;
				hc.myRegDrag = true;
				hc.regDrag = new Vector3(0.8f, 0.8f, 0.8f);
				hc.myDragAng = true;
				hc.angDrag = new Vector3(2, 2, 2);
				hc.minThrust_val = 0.15f;
				hc.blade_brake = 1;
				hc.battery = 100;
				hc.battery_cons = true;
				hc.life = 30;
				hc.maxLife = 30;
				hc.proMode = true;
				hc.main_blades_blur = new Material((Shader)null) { name = "main_blur" };
				hc.rear_blades_blur = new Material((Shader)null) { name = "rear_blur" };
				hc.max_tail_Rotor_Force_settings = new minMax { active = true, min = 1, maxVar = 8 };
				hc.forward_Rotor_Torque_Multiplier_settings = new minMax { active = true, min = 0.02f, maxVar = 0.3f };
				hc.sideways_Rotor_Torque_Multiplier_settings = new minMax { active = true, min = 0.02f, maxVar = 0.3f };
				hc.pitchTurnStabylizer_settings = new minMax { active = true, min = 0.5f, maxVar = 6 };
				GameObject skids = Kit.Obj("Skids", body.transform, new Vector3(0, -0.3f, 0));
				skids.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.1f, 1f);
				hc.landingGear_obj = new GameObject[] { skids };
				hc.heightSensor = Kit.Obj("HeightSensor", body.transform, new Vector3(0, -0.35f, 0)).transform;
				hc.hook_holder = Kit.Obj("HookHolder", body.transform, new Vector3(0, -0.4f, 0)).transform;

				// the smoothed view is what the missile turrets find, see and home on
				GameObject smooth = Kit.Obj("HeliSmoothed", root.transform);
				smooth.tag = "PlayerS";
				BoxCollider sight = smooth.AddComponent<BoxCollider>();
				sight.size = new Vector3(0.7f, 0.6f, 1.4f);
				sight.isTrigger = true;
				HeliSmoother hs = smooth.AddComponent<HeliSmoother>();
				hs.realThing = body.transform;
				hs.v_type = 2;
				hs.damping = 20;
				hs.rotationDamping = 10;
				hs.camera_infos = new CameraFollowInfo[] { new CameraFollowInfo { distance = 6, height = 2 } };
				hs.insideTarget = Kit.Obj("Cockpit", smooth.transform, new Vector3(0, 0.1f, 0.3f)).transform;
				hs.shadowTop = Kit.Obj("ShadowTop", smooth.transform);
				hs.shadowDown = Kit.Obj("ShadowDown", smooth.transform);
				hs.mainMaterial = new Material((Shader)null) { name = name + "_body" };
				hs.regTexture = new Texture2D(4, 4);
				hs.burnedTexture = new Texture2D(4, 4);
				hs.main_body_mesh = Kit.Obj("Body", smooth.transform).AddComponent<MeshFilter>();
				hs.heli = new HeliParts();
				hc.smoothedHeli = smooth.transform;
				hc.mainHeliSmoother = hs;
				GameObject axis = Kit.Obj("RotorAxis", smooth.transform, new Vector3(0, 0.3f, 0));
				hc.main_rotors_axis = new Transform[] { axis.transform };
				hc.main_rotors = new Transform[] { Kit.Obj("MainRotor", axis.transform).transform };
				hc.back_rotor = Kit.Obj("TailRotor", smooth.transform, new Vector3(0.1f, 0.1f, -1f)).transform;
				hc.mainRotorMesh = hc.main_rotors[0].gameObject;
				hc.secRotorMesh = hc.back_rotor.gameObject;
				// the gun on the collective-pitch heli, bombs on the coaxial, the water tank on the quad
				hc.weaponController = Weapons.Add(smooth, rb, physics == 0 ? Weapons.Gun : physics == 1 ? Weapons.Bombs : Weapons.Water);
				hs.camera_infos = new CameraFollowInfo[] { hs.camera_infos[0], new CameraFollowInfo { distance = 8, height = 5 } };
				if (physics == 1)
				{
					// two rotors turning against each other, the easy model: no tail rotor, recentering
					hc.proMode = false;
					hc.proInverted = false;
					hc.v_physics_m_2 = new HeliPhysicsModel2 { enginePower = 35, turningTorques = new Vector3(4, 3, 4), pitchRecenterTorque = 0.8f, rollRecenterTorque = 0.8f, drag = new Vector3(1, 1, 1) };
					hc.main_rotors = new Transform[] { hc.main_rotors[0], Kit.Obj("LowerRotor", axis.transform, new Vector3(0, -0.1f, 0)).transform };
				}
				else if (physics == 2)
				{
					// a quad on the ufo model: it slides where the sticks point and stays level
					hc.isQuadrocopter = true;
					hc.ufo_physics = true;
					rb.drag = 2; // the ufo model adds no drag of its own: the body slows when the sticks are let go
					hc.proInverted = false;
					hc.main_rotors = new Transform[4];
					for (int i = 0; i < 4; i++) hc.main_rotors[i] = Kit.Obj("Rotor_" + i, axis.transform, new Vector3(i < 2 ? -0.3f : 0.3f, 0, i % 2 == 0 ? 0.3f : -0.3f)).transform;
					MagnetHook(root);
				}
				else hc.proInverted = true;
			});
		}
	}
}
