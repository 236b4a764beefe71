// Does Unity's part: builds the level from the game's scripts, runs its frames and presses its buttons.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Level
{
    public GameObject robot, car, robotControls, carControls, youlose, robotCamera, carCamera, particle, heli, soldier, tank, cube, follower, probe;
    public Dictionary<string, GameObject> buttons = new();
    public Rigidbody rigi;
    public Animator anim;
    public CharacterScript ch;
    public TronCharacterScript tron;
    public GroundChecker gc;
    public JumpScript jump;
    public KickScript kick;
    public FlyingScript fly;
    public FlyUpScript up;
    public FlyDown down;
    public Shooting gun;
    public GunChanger gunChanger;
    public TransformScript transformer;
    public CarDamage carDamage;
    public HeliScript heliScript;
    public HeliSpawn spawn;

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged", string layer = "Default")
    {
        var g = new GameObject(name);
        g.tag = tag;
        g.layer = LayerMask.NameToLayer(layer);
        g.transform.SetParent(parent?.transform);
        g.transform.position = new Vector3(x, y, z) + (parent == null ? Vector3.zero : parent.transform.position);
        return g;
    }

    static T Part<T>(string name, GameObject parent) where T : Component, new() => Make(name, parent).AddComponent<T>();

    static GameObject Gun(string name, GameObject parent, float x, float y, float z)
    {
        var g = Make(name, parent, x, y, z);
        g.AddComponent<LineRenderer>();
        g.AddComponent<Light>();
        g.AddComponent<ParticleSystem>();
        g.AddComponent<AudioSource>();
        return g;
    }

    public Level()
    {
        Engine.Clear();
        Make("Ground", null, 0, -1, 0, "Ground").AddComponent<BoxCollider>().size = new Vector3(2000, 2, 2000);
        var canvas = Make("Canvas");
        robotControls = Make("RobotControls", canvas);
        carControls = Make("CarControls", canvas);
        youlose = Make("Youlose", canvas);
        foreach (var n in new[] { "Jump", "Kick", "Punch", "Fly", "FlyUp", "FlyDown", "Shoot", "Gun" })
            buttons[n] = Make(n, robotControls);
        buttons["Transform"] = Make("Transform", canvas);

        robot = Make("Megatron", null, 0, 1, 0, "Player", "Hero");
        rigi = robot.AddComponent<Rigidbody>();
        robot.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        anim = robot.AddComponent<Animator>();
        ch = robot.AddComponent<CharacterScript>();
        ch.HealthBar = Part<Image>("RobotHealth", canvas);
        tron = robot.AddComponent<TronCharacterScript>();
        tron.HealthBar = Part<Image>("TronHealth", canvas);
        ch.Controls = tron.Controls = robotControls;
        ch.Youlose = tron.Youlose = youlose;
        gc = robot.AddComponent<GroundChecker>();
        jump = robot.AddComponent<JumpScript>();
        gc.anim = jump.anim = anim;
        gc.jumpscript = jump;
        gc.rayheight = 3;
        gc.par1 = Part<ParticleSystem>("Dust1", robot);
        gc.par2 = Part<ParticleSystem>("Dust2", robot);
        gc.par3 = Part<ParticleSystem>("Dust3", robot);
        gc.explosion = jump.groundImpact = Part<GroundImpact>("GroundImpact", robot).gameObject;
        jump.player = rigi;
        jump.ch = ch;
        jump.gc = gc;
        jump.Megatron2 = robot.transform;
        jump.booster1 = Part<ParticleSystem>("Booster1", robot);
        jump.booster2 = Part<ParticleSystem>("Booster2", robot);
        kick = robot.AddComponent<KickScript>();
        kick.anim = anim;
        fly = robot.AddComponent<FlyingScript>();
        fly.Tron = robot;
        fly.rigi = rigi;
        fly.anim = anim;
        fly.burner1 = Part<ParticleSystem>("Burner1", robot);
        fly.burner2 = Part<ParticleSystem>("Burner2", robot);
        fly.FlyUp = buttons["FlyUp"];
        fly.FlyDown = buttons["FlyDown"];
        fly.Punch = buttons["Punch"];
        fly.Kick = buttons["Kick"];
        fly.Jump = buttons["Jump"];
        up = fly.FlyUp.AddComponent<FlyUpScript>();
        up.tron = robot.transform;
        down = fly.FlyDown.AddComponent<FlyDown>();
        down.tron = robot.transform;
        Make("ShootPoint", robot, 0, 0, 0, "ShootPoint");
        gun = Gun("Gun", robot, 0, 0.5f, 0.5f).AddComponent<Shooting>();
        gun.damagePerShot = 50;
        gun.button = buttons["Shoot"].AddComponent<Button>();
        gun.Particle = Make("Particle", gun.gameObject, 0, 0, 0.5f);
        gunChanger = buttons["Gun"].AddComponent<GunChanger>();

        car = Make("TransformerCar", null, 0, 1, -5, "Player", "Hero");
        car.AddComponent<Rigidbody>();
        car.AddComponent<BoxCollider>().size = new Vector3(2, 2, 4);
        Part<Animator>("CarBody", car);
        carDamage = car.AddComponent<CarDamage>();
        carDamage.HealthBar = Part<Image>("CarHealth", canvas);
        carDamage.Controls = carControls;
        carDamage.Youlose = youlose;
        Make("ShootPoint", car, 0, 0, 0, "ShootPoint");
        robotCamera = Make("RobotCamera", null, 0, 5, -10, "MainCamera");
        robotCamera.AddComponent<Camera>();
        carCamera = Make("CarCamera", null, 0, 4, -8, "MainCamera");
        carCamera.AddComponent<Camera>();
        transformer = buttons["Transform"].AddComponent<TransformScript>();
        transformer.Megatron = robot;
        transformer.TransformerCar = car;
        transformer.CarControls = carControls;
        transformer.RobotControls = robotControls;
        transformer.RobotCamera = robotCamera;
        transformer.CarCamera = carCamera;
        transformer.MegatronMissile = Make("MegatronMissile", robot);
        transformer.particle = particle = Part<ParticleSystem>("TransformParticle", car).gameObject;
        foreach (var o in new[] { youlose, fly.FlyUp, fly.FlyDown, gun.Particle, car, carControls, carCamera, particle })
            o.SetActive(false);

        probe = Make("ReflectionProbe");
        probe.AddComponent<ReflectionProbe>();
        probe.AddComponent<RFX4_RealtimeReflection>();
        Make("FPS").AddComponent<RFX4_FPS>();

        heli = Make("Helicopter", null, 0, 1.5f, 300, "Enemy", "HeliZone");
        heli.AddComponent<Rigidbody>().useGravity = false;
        heli.AddComponent<BoxCollider>().size = new Vector3(4, 2, 4);
        heli.AddComponent<ParticleSystem>();
        heli.AddComponent<bl_MiniMapItem>();
        heliScript = heli.AddComponent<HeliScript>();
        heliScript.speed = 30;
        heliScript.mat = Part<Renderer>("HeliBody", heli).gameObject;
        heliScript.Surrender = Make("Surrender", heli);
        heliScript.helirotate = Part<HeliRotation>("Rotor", heli);
        heliScript.helishoot = new HeliShoot[4];
        for (int i = 0; i < 4; i++)
        {
            heliScript.helishoot[i] = Gun("HeliGun", heli, i % 2 * 2 - 1, -0.5f, i / 2 - 2).AddComponent<HeliShoot>();
            heliScript.helishoot[i].damagePerShot = 0.01f;
        }
        heli.SetActive(false);
        spawn = Make("HeliSpawn").AddComponent<HeliSpawn>();
        spawn.heli = heli;
        spawn.spawnPoints = new[] { Make("SpawnPoint", null, 0, 1.5f, 300).transform, Make("SpawnPoint", null, 0, 1.5f, 350).transform };
        foreach (var p in spawn.spawnPoints)
            p.rotation = Quaternion.Euler(0, 180, 0);

        soldier = Make("Soldier", null, 0, 1, 20, "Untagged", "Testing");
        tank = Make("Tank", null, 0, 1, 30, "Untagged", "Testing");
        soldier.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        tank.AddComponent<BoxCollider>().size = new Vector3(3, 2, 5);
        soldier.AddComponent<Rigidbody>();
        foreach (var o in new[] { soldier, tank })
        {
            o.AddComponent<Renderer>();
            o.AddComponent<EnemyScript>();
        }
        soldier.AddComponent<EnemyDamageEffect>().fire = Part<ParticleSystem>("Fire", soldier);
        tank.AddComponent<TankDamageEffect>().fire = Part<ParticleSystem>("Fire", tank);

        cube = Make("Cube", null, 10, 1, 20);
        follower = Make("Follower", null, 10, 1, 0);
        var f = follower.AddComponent<FollowingCubeNav>();
        f.cube = cube.transform;
        f.megatron = robot;
        f.nav = follower.AddComponent<NavMeshAgent>();
        Make("ScoreReport").AddComponent<ScoreReport>();
    }
}

public static class Program
{
    static void Hold(Action<BaseEventData> press, Action<BaseEventData> release)
    {
        press(new BaseEventData());
        Engine.Run(1);
        release(new BaseEventData());
    }

    public static void Main()
    {
        var L = new Level();
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var w = line.Trim().Split(' ');
            var press = new Dictionary<string, (string button, Action click)>
            {
                ["jump"] = ("Jump", L.jump.OnClick),
                ["kick"] = ("Kick", L.kick.OnClick),
                ["fly"] = ("Fly", L.fly.OnClick),
                ["up"] = ("FlyUp", () => Hold(L.up.buttonpress, L.up.buttonpressN)),
                ["down"] = ("FlyDown", () => Hold(L.down.buttonpress, L.down.buttonpressN)),
                ["shoot"] = ("Shoot", L.gun.ShootSettings),
                ["gun"] = ("Gun", L.gunChanger.OnClick),
                ["transform"] = ("Transform", L.transformer.onClick),
            };
            if (press.TryGetValue(w[0], out var p))
            {
                if (L.buttons[p.button].activeInHierarchy)
                    p.click();
                else
                    Console.WriteLine("The " + p.button + " button is hidden.");
            }
            else if (w[0] == "wait" && w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var s))
                Engine.Run(s);
            else if (w[0] == "restart")
            {
                L = new Level();
                Engine.Frame();
            }
            else
                Console.WriteLine("Commands: jump, kick, fly, up, down, shoot, gun, transform, wait S, restart");
            var report = Engine.reports.Count > 0 ? Engine.reports[^1].ToString() : "none";
            Console.WriteLine($"t={Time.time:F2} robot={L.robot.transform.position} grounded={L.gc.isGrounded} health robot={L.ch.HealthBar.fillAmount:F2} tron={L.tron.HealthBar.fillAmount:F2} car={L.carDamage.HealthBar.fillAmount:F2} score={ScoreManager.score} report={report} {string.Join(" ", Engine.labels)}");
        }
    }
}
