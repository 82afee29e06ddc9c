/*
 * Runs the game twice in one process. The first run changes the world radius, flags, background
 * colour, a team speed and one boid, then exits with Escape to save. The second run starts from
 * that saved text and must show every value again.
 */
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WindowsGame1;
using Xunit;

/// <summary>What one run saves to XnaBoids.config on exit, the next start loads.</summary>
public class PersistenceTests
{
    [Fact]
    public void The_next_start_loads_the_group_flags_colour_and_team_set_up_saved_on_exit()
    {
        GameHarness first = null;
        string saved = GameHarness.Run(g => g.Wait(1).Do(() =>
        {
            first = g;
            g.m_ワールド線球半径 = 300f;
            g.D_bGame = true;
            g.D_iGameMax = 777;
            F_Game.cBoids.bLog作成B = true;
            F_Game.cBoids.b進化A = false;
            g.背景色 = Color.Black;
            g.m_team.f速度A羊 = 0.55f;
            BoidModel boid = F_Game.group.teamA[4];
            boid.pos = new Vector3(1, 2, 3);
            boid.Boids分離len = 9.25f;
            boid.Boids世代 = 3;
        }).Key(Keys.Escape));

        // These values are flipped away from what was saved, so the second run can match them only
        // by loading the config.
        first.D_bGame = false;
        first.D_iGameMax = 1024;
        F_Game.cBoids.bLog作成B = false;
        F_Game.cBoids.b進化A = true;

        GameHarness.Run(g => g.Wait(1).Do(() =>
        {
            Assert.Equal(300f, g.m_ワールド線球半径);
            Assert.True(g.D_bGame);
            Assert.Equal(777, g.D_iGameMax);
            Assert.True(F_Game.cBoids.bLog作成B);
            Assert.False(F_Game.cBoids.b進化A);
            Assert.Equal(Color.Black, g.背景色);
            Assert.Equal(0.55f, g.m_team.f速度A羊);
            Assert.Equal(48, g.m_team.ボイド数A());
            BoidModel boid = F_Game.group.teamA[4];
            Assert.Equal(new Vector3(1, 2, 3), boid.pos);
            Assert.Equal(9.25f, boid.Boids分離len);
            Assert.Equal(3, boid.Boids世代);
            // Puts the flags back afterwards so later tests in the same process do not start with
            // them set.
            g.D_bGame = false;
            F_Game.cBoids.bLog作成B = false;
            F_Game.cBoids.b進化A = true;
        }), saved);
    }
}
