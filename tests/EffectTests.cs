/*
 * Scene tests for three effect scripts, each run through Play's helpers and Host frames and judged
 * only by what can be seen: whether the mesh is enabled, positions, material alpha, particle time
 * and the sounds logged in Host.Played. Six frames add 0.1 s to the particle time, so one frame
 * stands for about a sixtieth of a second.
 */
using UnityEngine;
using Xunit;

public class EffectTests
{
    /// <summary>
    /// Reads the alpha of the flash material's _TintColor, the only value the flash test checks.
    /// </summary>
    static float Alpha(BulletEffect flash)
    {
        return flash.renderer.material.GetColor("_TintColor").a;
    }

    [Fact]
    public void ArrowPointShowsInItsWindowsWithOneSoundEachAndBobs()
    {
        Play.Start();
        ArrowPoint arrow = Play.Find<ArrowPoint>();
        // Play.Start has already run three frames, so the arrow stays hidden through frame 53 and
        // is showing by frame 73.
        Play.Frames(50);
        Assert.False(arrow.m_selfMesh.enabled);
        Play.Frames(20);
        Assert.True(arrow.m_selfMesh.enabled);
        float y = arrow.transform.position.y;
        Assert.NotEqual(4f, y);
        Play.Frames(5);
        Assert.NotEqual(y, arrow.transform.position.y);
        Play.Frames(35);
        // With a value given, Assert.Single counts matches, so the show sound plays once per
        // showing window and not once per frame.
        Assert.Single(Host.Played, "arrow_show");
        Play.Frames(100);
        Assert.False(arrow.m_selfMesh.enabled);
        // Hidden after 100 more frames and back after 180, with a second arrow_show, so the
        // windows repeat.
        Play.Frames(180);
        Assert.True(arrow.m_selfMesh.enabled);
        Assert.Equal(2, Host.Played.FindAll(c => c == "arrow_show").Count);
    }

    [Fact]
    public void BulletEffectFlashesAndFadesAlsoWithTimeStopped()
    {
        UIInputControl ui = Play.Start();
        BulletEffect flash = Play.Find<BulletEffect>();
        Play.Shoot(ui);
        // One frame after the shot the alpha is 0.425, and ten frames later it has faded to zero
        // or below.
        Assert.Equal(0.425f, Alpha(flash), 3);
        Play.Frames(10);
        Assert.True(Alpha(flash) <= 0);

        ui.pause_Item();
        // With the time scale at 0 the flash is shown directly, and the test asks only for an
        // alpha just under 0.5 after 20 frames.
        flash.Show();
        Play.Frames(20);
        Assert.InRange(Alpha(flash), 0.45f, 0.499f);
    }

    [Fact]
    public void SpinTrailWindAndParticlesFollowPlayAndTime()
    {
        UIInputControl ui = Play.Enter();
        Transform spin = Play.Find<BulletRoate>().transform;
        BulletWei trail = Play.Find<BulletWei>();
        Rigidbody smoke = Play.Find<Wind>().rigidbody;
        ParticleSystem fire = Play.Find<UnpauseParticleSystem>().GetComponent<ParticleSystem>();
        float z = trail.transform.position.z;
        Vector3 v = smoke.velocity;
        // Before the start button only the particles run, while the trail and the wind keep their
        // values.
        Play.Frames(30);
        Assert.Equal(0.5f, fire.time, 3);
        Assert.True(fire.isPlaying);
        Assert.Equal(z, trail.transform.position.z);
        Assert.Equal(v, smoke.velocity);

        ui.Start_Item();
        Play.Frames(6);
        float spun = spin.localEulerAngles.z;
        // Six playing frames add 0.1 s to the particles, 1 to the trail's z and 0.05 to the wind's
        // x.
        Assert.Equal(0.6f, fire.time, 3);
        Assert.Equal(z + 1f, trail.transform.position.z, 3);
        Assert.Equal(v.x + 0.05f, smoke.velocity.x, 3);
        ui.pause_Item();
        Play.Frames(6);
        // Paused, the spin keeps its angle but the particles still gain 0.1 s.
        Assert.Equal(spun, spin.localEulerAngles.z);
        Assert.Equal(0.7f, fire.time, 3);
        ui.resume_Item();
        ui.slow_Item();
        Play.Frames(6);
        // Slowed, the engine's scaled step and the script's rest add up to the real 0.1 s.
        Assert.Equal(0.8f, fire.time, 3);
        Play.Frames(120);
        Assert.True(trail == null);

        BulletWei shortTrail = new GameObject("Short").AddComponent<BulletWei>();
        shortTrail.m_lifeTime = 100;
        shortTrail.m_dist = 0.5f;
        // A new trail with m_dist 0.5 is gone within 20 frames although m_lifeTime is 100, so the
        // distance ends it first.
        Play.Frames(20);
        Assert.True(shortTrail == null);
    }
}
