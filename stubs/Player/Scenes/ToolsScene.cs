// Stand-in for the studio's tools scene (scene 4, "Tools"; a developer's test scene, not one the
// game loads): the developer tools, each on an object of its own in its plainest working form. The
// MemoryProfiler with its OnGUI buttons (its scene buttons on, kept across scenes); the RefsFinder
// set to find, at its first Update, the MonoBehaviours that refer to the smoke material; the
// FrozenMeshTools2 with two mesh tiles side by side; the FrozenGeneralTools with a 512 x 256 picture;
// EditorOps and CollReplacerTool with a rock whose mesh collider has a "_Coll" mesh to take;
// DebugWeapon (mouse click) and BulletShooterDebug ("MainFire") firing a bullet at the DebugTarget
// (its DebugWeaponCollider logs the hits); SoundTester on "Vertical_2"; StringLeak; PreAllocator;
// MyToolsController with a light; SmokeResetter with a smoke emitter that has no material. The art
// is blank placeholders.
using System;
using UnityEngine;

namespace Player
{
	public static class ToolsScene
	{
		public static void Build()
		{
			Camera cam = Kit.Cam("Main Camera", null, new Vector3(0, 1, -10), false, -1, 0);
			cam.gameObject.tag = "MainCamera";
			Kit.Obj("Light", null, new Vector3(0, 10, 0)).AddComponent<Light>();
			Kit.Obj("MyToolsController").AddComponent<MyToolsController>();

			MemoryProfiler profiler = Kit.Obj("MemoryProfiler").AddComponent<MemoryProfiler>();
			profiler.testSceneGUI = 2;
			profiler.dontDestroyOnLoad = true;

			// the smoke material, and who refers to it
			GameObject smoke = Kit.Obj("Smoke", null, new Vector3(3, 1, 5));
			smoke.AddComponent<ParticleEmitter>();
			smoke.AddComponent<ParticleRenderer>();
			SmokeResetter resetter = Kit.Obj("SmokeResetter").AddComponent<SmokeResetter>();
			resetter.smoke_mat = new Material((Shader)null) { name = "smoke" };
			RefsFinder refs = Kit.Obj("RefsFinder").AddComponent<RefsFinder>();
			refs.referenceTypeObj = resetter;
			refs.useBaseTargetType = true;
			refs.obj = resetter.smoke_mat;
			refs.findRefs = true;

			// mesh tools: two tiles, the second to the right of the first
			GameObject meshTools = Kit.Obj("MeshTools", null, new Vector3(-6, 0, 0));
			meshTools.AddComponent<FrozenMeshTools2>();
			Kit.Mesh(Kit.Obj("Tile1", meshTools.transform), new Vector3(2, 0, 2));
			Kit.Mesh(Kit.Obj("Tile2", meshTools.transform, new Vector3(2, 0, 0)), new Vector3(2, 0, 2));

			GameObject general = Kit.Obj("GeneralTools", null, new Vector3(6, 1, 0));
			general.AddComponent<FrozenGeneralTools>();
			Kit.Mesh(general, new Vector3(2, 1, 0)).sharedMaterial.mainTexture = new Texture2D(512, 256) { name = "tools_picture" };

			// a rock whose collider mesh the replacer swaps for its "_Coll" mesh
			Kit.Obj("EditorOps").AddComponent<EditorOps>();
			GameObject rock = Kit.Obj("Rock_C", null, new Vector3(-3, 0, 5));
			Mesh rockMesh = new Mesh { name = "Rock_C" };
			rock.AddComponent<MeshFilter>().sharedMesh = rockMesh;
			rock.AddComponent<MeshCollider>().sharedMesh = rockMesh;
			Kit.Obj("CollReplacer").AddComponent<CollReplacerTool>().wMeshes = new Mesh[] { new Mesh { name = "Rock_C_Coll" } };

			// the weapons and their target
			GameObject bullet = EngineHost.Prefab("DebugBullet", root =>
			{
				root.AddComponent<SphereCollider>().radius = 0.1f;
				root.AddComponent<Rigidbody>().mass = 0.1f;
			});
			GameObject target = Kit.Box("DebugTarget", null, new Vector3(0, 1, 10), new Vector3(2, 2, 2));
			target.AddComponent<Rigidbody>().useGravity = false;
			target.AddComponent<DebugTarget>().forces = new Vector3(5, 0, 20);
			target.AddComponent<DebugWeaponCollider>();
			DebugWeapon weapon = Kit.Obj("DebugWeapon", null, new Vector3(-0.5f, 1, 0)).AddComponent<DebugWeapon>();
			weapon.bullet_disp = bullet;
			weapon.shootForce = 200;
			weapon.fireRate = 0.2f;
			BulletShooterDebug shooter = Kit.Obj("BulletShooter", null, new Vector3(0.5f, 1, 0)).AddComponent<BulletShooterDebug>();
			shooter.bullet_prefab = bullet;
			shooter.shotSpeed = 200;
			shooter.fire_rate = 0.2f;

			GameObject sound = Kit.Obj("SoundTester");
			sound.AddComponent<AudioSource>();
			SoundTester tester = sound.AddComponent<SoundTester>();
			tester.audio_max_pitch = 1;
			tester.audio_max_vol = 1;

			GameObject leakObj = Kit.Obj("StringLeak", null, new Vector3(3, 0, 5));
			Kit.Mesh(leakObj, Vector3.one);
			StringLeak leak = leakObj.AddComponent<StringLeak>();
			leak.tagText = "Player";
			leak.waitTime = 3;
			leak.leak_length = 1;
			leak.text_display = Kit.Obj("LeakText", leakObj.transform).AddComponent<GUIText>();
			leak.someCollider = target.collider;
			leak.meshFilter = leakObj.GetComponent<MeshFilter>();
			leak.meshes = new Mesh[] { new Mesh { name = "leak_tagged" }, new Mesh { name = "leak_untagged" } };

			Kit.Obj("PreAllocator").AddComponent<PreAllocator>();
		}
	}
}
