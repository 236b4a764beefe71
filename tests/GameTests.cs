/*
 * Runs a Level through Engine.Run and Engine.Frame and checks how the game behaves: jumping,
 * flight, turning into a car, the laser gun, the helicopter's chase and defeat, spawning, damage
 * and losing, following, the FPS label, the reflection probe and score reporting. Each test builds
 * its own Level, acts on buttons or components, advances the engine, then asserts on positions,
 * active flags, animator state and health bars. Tests share static state such as
 * ScoreManager.score, PlayerPrefs, Time.timeScale, Engine.labels and Engine.reports, so parallel
 * test running is turned off.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Builds a Level and runs it for 0.1 before handing it back, so tests act on a level that has
    /// already had frames; Jump and Spawning build their own because they depend on what happens
    /// from construction.
    /// </summary>
    static Level Start()
    {
        var L = new Level();
        Engine.Run(0.1f);
        return L;
    }

    /// <summary>
    /// Counts how many of the named buttons are active, e.g. 2 for "FlyUp" and "FlyDown" while
    /// flying.
    /// </summary>
    static int Shown(Level L, params string[] buttons) => buttons.Count(b => L.buttons[b].activeSelf);

    [Fact]
    public void Jump()
    {
        var L = new Level();
        L.robot.transform.position = new Vector3(0, 10, 0);
        L.soldier.transform.position = new Vector3(5, 1, 0);
        Engine.Frame();
        // A click right after the first frame must not start a jump; only after Run(2) does a
        // click set JumpBool.
        L.jump.OnClick();
        Assert.False(L.anim.GetBool("JumpBool"));
        Engine.Run(2);
        L.jump.OnClick();
        Assert.True(L.anim.GetBool("JumpBool"));
        Engine.Run(0.65f);
        // Within 0.65 of the jump the robot climbs above y 40 from its start at 10.
        Assert.True(L.robot.transform.position.y > 40);
        Engine.Run(0.4f);
        Assert.Equal(1, L.jump.counter);
        Engine.Run(3);
        // About 4 after the jump, JumpBool is cleared and counter is back to 0, the three
        // particles play and the soldier has been pushed past x 5.
        Assert.False(L.anim.GetBool("JumpBool") || L.jump.counter != 0);
        Assert.True(L.gc.par1.isPlaying && L.gc.par2.isPlaying && L.gc.par3.isPlaying && L.soldier.transform.position.x > 5);
    }

    [Fact]
    public void Kick()
    {
        var L = Start();
        L.kick.OnClick();
        Assert.Equal("strike", L.anim.state);
    }

    [Fact]
    public void Flight()
    {
        var L = Start();
        foreach (var on in new[] { true, false })
        {
            L.fly.OnClick();
            // Seven values are checked together: the first click turns gravity off, sets drag 20,
            // shows both fly buttons, hides the three attack buttons, starts both burners and sets
            // Flybool; the second click reverses every one.
            Assert.Equal((!on, on ? 20 : 0, on ? 2 : 0, on ? 0 : 3, on, on, on), (L.rigi.useGravity, L.rigi.drag, Shown(L, "FlyUp", "FlyDown"), Shown(L, "Punch", "Kick", "Jump"), L.fly.burner1.isPlaying, L.fly.burner2.isPlaying, L.anim.GetBool("Flybool")));
        }
    }

    [Fact]
    public void FlyUpAndDown()
    {
        var L = Start();
        L.fly.OnClick();
        L.up.buttonpress(null);
        Engine.Run(1);
        L.up.buttonpressN(null);
        Engine.Run(0.5f);
        // Holding up for 1 lifts the robot to y 101, and holding down for 1 brings it back to 1,
        // so each direction moves it 100.
        Assert.Equal(101, L.robot.transform.position.y, 1);
        L.down.buttonpress(null);
        Engine.Run(1);
        L.down.buttonpressN(null);
        Engine.Run(0.5f);
        Assert.Equal(1, L.robot.transform.position.y, 1);
    }

    [Fact]
    public void Transform()
    {
        var L = Start();
        var stood = L.robot.transform.position;
        // The car appears exactly where the robot stood, with robot-side objects off and car-side
        // ones on; the particle comes back on within 0.55.
        L.transformer.onClick();
        Assert.Equal(stood, L.car.transform.position);
        Assert.False(L.robot.activeSelf || L.robotControls.activeSelf || L.robotCamera.activeSelf || L.particle.activeSelf);
        Assert.True(L.car.activeSelf && L.carControls.activeSelf && L.carCamera.activeSelf);
        Engine.Run(0.55f);
        Assert.True(L.particle.activeSelf);
        // Moving the car first checks that the robot reappears at the car's position, not its old
        // one.
        L.car.transform.position = stood = new Vector3(5, 1, 5);
        L.transformer.onClick();
        Assert.Equal(stood, L.robot.transform.position);
        Assert.True(L.robot.activeSelf && L.robotControls.activeSelf && L.robotCamera.activeSelf);
        Assert.False(L.car.activeSelf || L.carControls.activeSelf || L.carCamera.activeSelf);
    }

    [Fact]
    public void GunChanger()
    {
        var L = Start();
        // Each click flips shift.
        L.gunChanger.OnClick();
        Assert.True(L.gunChanger.shift);
        L.gunChanger.OnClick();
        Assert.False(L.gunChanger.shift);
    }

    [Fact]
    public void LaserBurnsSoldierThenTank()
    {
        var L = Start();
        int score = ScoreManager.score;
        var soldier = L.soldier.GetComponent<EnemyDamageEffect>();
        var tank = L.tank.GetComponent<TankDamageEffect>();
        // Each ShootSettings call hits the next target: the first leaves the soldier at 50 health
        // with fire playing, and the beam and light are on.
        L.gun.ShootSettings();
        Assert.True(L.soldier.GetComponent<EnemyScript>().enemyHealth == 50 && soldier.currentHealth == 50 && soldier.fire.isPlaying && L.gun.gunLine.enabled && L.gun.GetComponent<Light>().enabled);
        Engine.Run(0.25f);
        // Beam and light switch off within 0.25, while Particle stays active until somewhere
        // before 1.85 in all.
        Assert.False(L.gun.gunLine.enabled || L.gun.GetComponent<Light>().enabled || !L.gun.Particle.activeSelf);
        Engine.Run(1.6f);
        Assert.False(L.gun.Particle.activeSelf);
        // The second shot kills the soldier: it is hidden, its collider is off and the score rises
        // by 10.
        L.gun.ShootSettings();
        Assert.False(L.soldier.activeSelf || L.soldier.GetComponent<Collider>().enabled);
        Assert.Equal(score + 10, ScoreManager.score);
        L.gun.ShootSettings();
        Assert.True(tank.currentHealth == 50 && tank.fire.isPlaying);
        // The fourth shot leaves both targets black and the tank's collider off; the beam end then
        // sits at z 100.5.
        L.gun.ShootSettings();
        Assert.True(L.soldier.GetComponent<Renderer>().material.color.Equals(Color.black) && L.tank.GetComponent<Renderer>().material.color.Equals(Color.black));
        Assert.False(L.tank.GetComponent<Collider>().enabled);
        Assert.Equal(100.5f, L.gun.gunLine.GetPosition(1).z, 3);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void HelicopterChasesHaltsAndIsBeaten(bool bullet)
    {
        var L = Start();
        var heli = L.heliScript;
        L.soldier.SetActive(false);
        L.tank.SetActive(false);
        // The bullet case starts the helicopter at z 79, the laser case at 120; after Run(2) both
        // must be 79 to 80.01 from the robot.
        L.heli.transform.position = new Vector3(0, 1.5f, bullet ? 79 : 120);
        L.heli.SetActive(true);
        Engine.Run(2);
        Assert.InRange(Vector3.Distance(L.heli.transform.position, L.robot.transform.position), 79, 80.01f);
        int score = ScoreManager.score;
        var b = new GameObject("Bullet");
        b.AddComponent<BoxCollider>();
        b.tag = "BulletH";
        // The bullet is active only in the bullet case, and one Frame lets its BulletH tag reach
        // the helicopter; otherwise four laser shots do the job.
        b.SetActive(bullet);
        b.transform.position = L.heli.transform.position;
        Engine.Frame();
        for (int i = 0; i < 4 && !bullet; i++)
            L.gun.ShootSettings();
        // Defeat disables every gun and the rotor, removes the minimap item and shortens the beam
        // to under z 90.
        Assert.True(heli.helishoot.All(s => !s.enabled) && !heli.helirotate.enabled && L.heli.GetComponent<bl_MiniMapItem>() == null && L.gun.gunLine.GetPosition(1).z < 90);
        Assert.Equal(Color.black, heli.mat.GetComponent<Renderer>().material.color);
        Assert.Equal(score + 10, PlayerPrefs.GetFloat("Score"));
        // The beaten helicopter stays active until between 7.9 and 8.1 after defeat.
        Engine.Run(7.9f);
        Assert.True(L.heli.activeSelf);
        Engine.Run(0.2f);
        Assert.False(L.heli.activeSelf);
    }

    [Fact]
    public void HelicopterGunsFireOnlyInRangeWhileTimeRuns()
    {
        var L = Start();
        // With the script off the helicopter stays put, so only range and time scale decide
        // firing: at z 90 nothing is hurt, and at 79 with timeScale 0 the health bar stays full.
        L.heliScript.enabled = false;
        L.heli.transform.position = new Vector3(0, 1.5f, 90);
        L.heli.SetActive(true);
        Engine.Run(0.5f);
        Time.timeScale = 0;
        L.heli.transform.position = new Vector3(0, 1.5f, 79);
        Engine.Run(0.5f);
        Assert.Equal(1, L.ch.HealthBar.fillAmount);
        Time.timeScale = 1;
        Engine.Run(0.5f);
        Assert.True(L.ch.HealthBar.fillAmount < 1 && L.tron.HealthBar.fillAmount < 1);
        L.transformer.onClick();
        Engine.Run(0.5f);
        Assert.True(L.carDamage.HealthBar.fillAmount < 1);
    }

    [Fact]
    public void Rotor()
    {
        var L = Start();
        L.heliScript.enabled = false;
        L.heli.SetActive(true);
        Engine.Frame();
        // After one frame the rotor faces along x.
        Assert.Equal(1, L.heliScript.helirotate.transform.forward.x, 3);
    }

    [Fact]
    public void Spawning()
    {
        var L = new Level();
        float start = Time.time;
        GameObject copy = null;
        // Frames are stepped for up to 4 until an Enemy-tagged copy exists; it must appear about 3
        // after construction.
        while (copy == null && Time.time - start < 4)
        {
            Engine.Frame();
            copy = GameObject.FindGameObjectWithTag("Enemy");
        }
        Assert.InRange(Time.time - start, 2.98f, 3.02f);
        // The copy takes the pose of one spawn point, and its guns and rotor are children of the
        // copy itself.
        Assert.Contains(L.spawn.spawnPoints, p => p.position.Equals(copy.transform.position) && p.rotation.Equals(copy.transform.rotation));
        var heli = copy.GetComponent<HeliScript>();
        Assert.True(heli.helishoot.All(s => s.transform.parent == copy.transform) && heli.helirotate.transform.parent == copy.transform);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void DamageAndLosing(bool car)
    {
        var L = Start();
        if (car)
        {
            L.transformer.onClick();
            var b = new GameObject("Shot");
            b.AddComponent<BoxCollider>().isTrigger = true;
            // Bullet and EFoot each cost the car 0.01 of its bar while Untagged costs nothing;
            // moving the trigger to y 100 between tags ends the contact so the next tag counts
            // anew.
            foreach (var (tag, loss) in new[] { ("Bullet", 0.01f), ("EFoot", 0.01f), ("Untagged", 0) })
            {
                float fill = L.carDamage.HealthBar.fillAmount;
                b.tag = tag;
                b.transform.position = L.car.transform.position;
                Engine.Frame();
                Assert.Equal(fill - loss, L.carDamage.HealthBar.fillAmount, 4);
                b.transform.position = new Vector3(0, 100, 0);
                Engine.Frame();
            }
            L.carDamage.TakeDamage(1, Vector3.zero);
        }
        else
            L.ch.TakeDamage(1, Vector3.zero);
        // A fatal hit plays Die1 and hides the controls; youlose shows between 2.9 and 3.1 later,
        // with timeScale 0.
        Assert.Equal("Die1", (car ? L.car.GetComponentInChildren<Animator>() : L.anim).state);
        Assert.False((car ? L.carControls : L.robotControls).activeSelf);
        Engine.Run(2.9f);
        Assert.False(L.youlose.activeSelf);
        Engine.Run(0.2f);
        Assert.True(Time.timeScale == 0 && L.youlose.activeSelf);
    }

    [Fact]
    public void Following()
    {
        var L = Start();
        float before = Vector3.Distance(L.follower.transform.position, L.cube.transform.position);
        Engine.Run(1);
        // After 1 the agent's destination is the cube and the follower is more than 3 closer.
        Assert.Equal(L.cube.transform.position, L.follower.GetComponent<UnityEngine.AI.NavMeshAgent>().destination);
        Assert.True(Vector3.Distance(L.follower.transform.position, L.cube.transform.position) < before - 3);
    }

    [Fact]
    public void FpsLabel()
    {
        Start();
        Engine.Run(1);
        // The only label's text from index 5 on must parse to 60 or 61.
        Assert.InRange(int.Parse(Engine.labels.Single().Substring(5)), 60, 61);
    }

    [Fact]
    public void ReflectionProbe()
    {
        var L = Start();
        var cam = L.robotCamera.transform.position;
        // The probe mirrors the camera through y 0.
        Assert.Equal(new Vector3(cam.x, -cam.y, cam.z), L.probe.transform.position);
    }

    [Fact]
    public void ScoreReport()
    {
        PlayerPrefs.SetFloat("Score", 7.9f);
        Start();
        // A stored score of 7.9 is reported as 7, with its fraction dropped.
        Assert.Equal(("LEADERBOARD_ID", 7L), Engine.reports[^1]);
        PlayerPrefs.SetFloat("Score", 0);
        int reports = Engine.reports.Count;
        Start();
        // With the score at 0, starting adds no report.
        Assert.Equal(reports, Engine.reports.Count);
    }
}
