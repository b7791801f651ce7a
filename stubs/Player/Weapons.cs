// Stand-ins for the weapon parts of the vehicle prefabs: the WeaponController with its guns,
// bombs and water tank, the bullet, bomb and hit-effect prefabs, the aiming pointer and the
// target-lock marker, as the prefabs hold them.
using System;
using UnityEngine;

namespace Player
{
	public static class Weapons
	{
		public const int Gun = 0, Bombs = 1, Water = 2;

		// The weapons on a vehicle's smoothed view; the one switched on is active_weapon.
		public static WeaponController Add(GameObject smooth, Rigidbody body, int active_weapon)
		{
			WeaponController w = smooth.AddComponent<WeaponController>();
			w.debug_weapon = active_weapon;
			w.main_rigidbody = body;
			w.main_origin = Kit.Obj("GunOrigin", smooth.transform, new Vector3(0, 0, 1)).transform;
			w.main_bomb_origin = Kit.Obj("BombOrigin", smooth.transform, new Vector3(0, -0.6f, 0)).transform;
			w.gun_holders = new Transform[] { w.main_origin, w.main_bomb_origin, w.main_bomb_origin };
			w.bomb_holders = new Transform[] { w.main_bomb_origin };
			w.turrets = new TurretController[0];
			w.debug = true; // the weapon switched on in the combat modes
			w.layerMask = ~(1 << Kit.GuiLayer | Physics.IgnoreRaycastLayer); // what the guns hit: not the GUI, nor what ignores raycasts
			w.pointer_fix_dist = 10;
			w.pointer_smooth = 1;
			w.touch_target_lock = true;
			w.lock_sound = Kit.Clip("lock", 0.3f);
			w.shotAudio = smooth.AddComponent<AudioSource>();
			w.shotAudio.playOnAwake = false;
			w.pointer_prefab = EngineHost.Prefab("Pointer", root =>
			{
				PointerInfo pi = root.AddComponent<PointerInfo>();
				pi.pointers = new GameObject[] { Kit.Obj("PointerGreen", root.transform), Kit.Obj("PointerRed", root.transform), Kit.Obj("PointerTarget", root.transform) };
			});
			w.target_lock_prefab = EngineHost.Prefab("TargetLock", root => root.AddComponent<TargetLockG>());
			w.weapons = new Weapon[]
			{
				new Weapon { weapon_name = "MINIGUN", is_active = true, range = 150, damage = 10, fire_ratio = 0.15f, bullets = 200, max_bullets = 200,
					handleFireButtons = true, autoFire = true, bullet_disp = Bullet() },
				new Weapon { weapon_name = "BOMBS", isBomb = true, range = 200, damage = 40, fire_ratio = 2, bullets = 0, max_bullets = 1,
					handleFireButtons = true, bullet_disp = BombPrefab(true) },
				new Weapon { weapon_name = "WATER TANK", isBomb = true, isWater = true, range = 200, fire_ratio = 1, bullets = 0, max_bullets = 1,
					water_tank = 3, handleFireButtons = true, bullet_disp = BombPrefab(false) },
			};
			return w;
		}

		// a gun turret under the vehicle's view: the target the player locks is handed to it
		// (WeaponController.UpdateTurrets); it turns (TurretX), elevates (TurretZ) and fires at it
		public static TurretController Turret(GameObject smooth, Rigidbody body)
		{
			GameObject g = Kit.Obj("ChinTurret", smooth.transform, new Vector3(0, -0.35f, 0.6f));
			g.AddComponent<AudioSource>().playOnAwake = false;
			TurretController t = g.AddComponent<TurretController>();
			t.turret_name = "chin turret";
			t.main_rigidbody = body;
			t.turret_x = Kit.Obj("TurretX", g.transform).transform;
			t.turret_z = Kit.Obj("TurretZ", t.turret_x, new Vector3(0, 0, 0.3f)).transform;
			t.raycaster = t.turret_z;
			t.layerMask = ~(1 << Kit.GuiLayer | Physics.IgnoreRaycastLayer | 1 << Kit.PlayerLayer | 1 << Kit.PlayerSmoothedLayer);
			t.start_time = 1;
			t.fire_rate = 0.3f;
			t.attackRange = 150;
			t.shootAngleDistance = 5;
			t.speed_x = 5;
			t.speed_y = 5;
			t.shotSpeed = 150;
			t.bullet_prefab = RigidBullet("TurretBullet", Kit.PlayerSmoothedLayer, 5); // on the view's layer: it passes its own plane
			return t;
		}

		// a turret's shot: a rigid bullet that sends its damage to what it strikes and leaves its hit effect there
		public static GameObject RigidBullet(string name, int layer, float damage)
		{
			return EngineHost.Prefab(name, b =>
			{
				b.layer = layer;
				b.AddComponent<SphereCollider>().radius = 0.1f;
				Rigidbody brb = b.AddComponent<Rigidbody>();
				brb.mass = 0.05f;
				brb.useGravity = false;
				BulletScript_rigid bs = b.AddComponent<BulletScript_rigid>();
				bs.life_time = 3;
				bs.damage = damage;
				bs.hit_sound_target = Kit.Clip("hit_target", 0.3f);
				bs.hit_effect = EngineHost.Prefab("HitEffect", e =>
				{
					e.AddComponent<AudioSource>().playOnAwake = false;
					HitEffect h = e.AddComponent<HitEffect>();
					h.emitter = Kit.Obj("Sparks", e.transform).AddComponent<ParticleEmitter>();
					h.emitter.emit = false;
					h.life_time = 0.6f;
				});
			});
		}

		// a tracer that flies ahead of the gun and goes
		public static GameObject Bullet()
		{
			return EngineHost.Prefab("Tracer", root =>
			{
				BulletScript b = root.AddComponent<BulletScript>();
				b.life_time = 0.5f;
				b.speed = 300;
			});
		}

		// a bomb (or a water bomb) hanging under the vehicle until it is dropped
		static GameObject BombPrefab(bool explosive)
		{
			return EngineHost.Prefab(explosive ? "Bomb" : "WaterBomb", root =>
			{
				SphereCollider c = root.AddComponent<SphereCollider>();
				c.radius = 0.2f;
				c.isTrigger = true;
				Bomb b = root.AddComponent<Bomb>();
				b.notWater = explosive;
				b.power = explosive ? 50 : 1;
				b.explosion_range = explosive ? 8 : 10;
				b.layerMask = ~(1 << Kit.GuiLayer);
				b.emitter = Kit.Obj("Trail", root.transform).AddComponent<ParticleEmitter>();
				b.emitter.emit = false;
				root.AddComponent<AudioSource>().playOnAwake = false;
				ExplosionEffect e = Kit.Obj("Explosion", root.transform).AddComponent<ExplosionEffect>();
				e.fire_emitter = Kit.Obj("Fire", e.transform).AddComponent<ParticleEmitter>();
				e.smoke_emitter = Kit.Obj("Smoke", e.transform).AddComponent<ParticleEmitter>();
				e.fire_emitter.emit = e.smoke_emitter.emit = false;
				e.explosionPower = explosive ? 40 : 10;
				b.explosion_effect = e;
			});
		}
	}
}
