/*
 * xUnit tests that run Game1 through GameHarness and answer its two dialogs. Each Answer call
 * prepares a dialog's reply before the click that opens it: the action edits the controls, then
 * the dialog closes with OK if the flag is true or Cancel if it is false. The chain of Wait,
 * Click, Press, Until and Do then checks what reached the game. Shared statics and the current
 * culture are set back at the end of each test.
 */
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using WindowsGame1;
using Xunit;

/// <summary>The settings and performance dialogs, opened by Game1's buttons.</summary>
public class DialogTests
{
    static Color TrailEnd(BoidModel boid)
    {
        // The last vertex of a trail carries the background colour that Initialize blended toward.
        VertexPositionColor[] verts = (VertexPositionColor[])typeof(torbelix.軌跡2).GetField("verts", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(boid.m_軌跡);
        return verts[verts.Length - 1].Color;
    }

    [Fact]
    public void Settings_confirmed_reach_the_game_cancelled_ones_do_not_and_reinitialisation_restarts()
    {
        GameHarness.Run(g =>
        {
            Form1設定 d = null;
            Vector3 circle = Vector3.Zero;
            F_Game first = null;
            Color trailEnd = Color.White;
            g.Wait(1).Do(() =>
            {
                d = g.Field<Form1設定>("m_Form1設定");
                circle = F_Game.group.teamA[0].pos;
                GameHarness.Answer(d, () =>
                {
                    // Before any edit, the radius box shows the game's 280.
                    Assert.Equal("280", d.maskedTextBox1ワールド球半径.Text);
                    d.maskedTextBox1ワールド球半径.Text = "300";
                    d.checkBox1bGame.Checked = true;
                    d.maskedTextBox2iGameMax.Text = "2048";
                    d.checkBox_bLog作成B.Checked = true;
                    d.checkBox_b進化A.Checked = false;
                    d.checkBox2b描画.Checked = false;
                    // Random placement acts at once, so the first boid leaves its circle position
                    // even before OK is pressed.
                    GameHarness.PressButton(d, "乱数配置");
                }, true);
            })
            .Click(10, 10)
            .Do(() =>
            {
                Assert.Equal(300f, g.m_ワールド線球半径);
                Assert.True(g.D_bGame);
                Assert.Equal(2048, g.D_iGameMax);
                Assert.True(F_Game.cBoids.bLog作成B);
                Assert.False(F_Game.cBoids.b進化A);
                Assert.False(g.b描画);
                Assert.NotEqual(circle, F_Game.group.teamA[0].pos);
                GameHarness.Answer(d, () =>
                {
                    d.maskedTextBox1ワールド球半径.Text = "100";
                    d.checkBox1bGame.Checked = false;
                    d.checkBox_b進化A.Checked = true;
                    d.checkBox2b描画.Checked = true;
                }, false);
            })
            .Click(10, 10)
            .Do(() =>
            {
                // Cancelled edits leave every earlier value in place.
                Assert.Equal(300f, g.m_ワールド線球半径);
                Assert.True(g.D_bGame);
                Assert.False(F_Game.cBoids.b進化A);
                Assert.False(g.b描画);
                first = g.Sim;
                g.背景色 = Color.Black;
                GameHarness.Answer(d, () =>
                {
                    // Readies the reply for the colour picker that the next button opens.
                    GameHarness.AnswerNextDialog();
                    GameHarness.PressButton(d, "背景色...");
                    // Read while the settings dialog is still open, so the colour must already be
                    // applied before OK.
                    trailEnd = TrailEnd(F_Game.group.teamA[0]);
                    GameHarness.PressButton(d, "ゲーム初期化");
                }, true);
            })
            .Click(10, 10)
            .Do(() =>
            {
                // The picker returned black, the colour it was seeded with.
                Assert.Equal(Color.Black, trailEnd);
                // Reinitialisation replaced the simulation, and the flag was cleared again.
                Assert.NotSame(first, g.Sim);
                Assert.False(d.bゲーム初期化);
                g.D_bGame = false;
                F_Game.cBoids.bLog作成B = false;
                F_Game.cBoids.b進化A = true;
            });
        });
    }

    [Fact]
    public void Performance_confirmed_reaches_the_picked_boid_the_next_click_counts_and_cancel_leaves_it()
    {
        GameHarness.Run(g =>
        {
            BoidModel boid = null;
            Form2性能 d = null;
            g.Wait(1).Do(() =>
            {
                boid = F_Game.group.teamA[5];
                boid.pos = Vector3.Zero;
                boid.Copy_Init();
                d = g.Field<Form2性能>("m_Form2性能");
                GameHarness.Answer(d, () =>
                {
                    // Wolves come first in team A, 12 by default, so index 5 is a wolf.
                    Assert.StartsWith("チームA No.5 タイプ:狼", d.label2ボイド情報.Text);
                    d.maskedTextBox1視角.Text = "90";
                    d.maskedTextBox2分離距離.Text = "5.5";
                    d.maskedTextBox3整列距離.Text = "30";
                    d.maskedTextBox4角度.Text = "2";
                    d.maskedTextBox5速度.Text = "1.5";
                }, true);
            })
            .Click(400, 300).Wait(1)
            .Press(10, 40)
            .Click(60, 10)
            .Until(() => g.Sim.c > 0)
            .Do(() =>
            {
                // Entries given in degrees are stored as radians.
                Assert.Equal(MathHelper.ToRadians(90), boid.Boids方位視角);
                Assert.Equal(5.5f, boid.Boids分離len);
                Assert.Equal(30f, boid.Boids整列len);
                Assert.Equal(MathHelper.ToRadians(2), boid.可能角度rad);
                Assert.Equal(1.5f, boid.最高速度);
                GameHarness.Answer(d, () => d.maskedTextBox2分離距離.Text = "9", false);
            })
            .Click(10, 40)
            .Do(() =>
            {
                // Cancel kept 5.5 rather than 9.
                Assert.Equal(5.5f, boid.Boids分離len);
                // Under a decimal-comma culture, an unedited OK must still leave 5.5.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");   // a decimal comma
                GameHarness.Answer(d, () => { }, true);
            })
            .Click(10, 40)
            .Do(() =>
            {
                // Sets the culture to invariant, not back to whatever it was before.
                CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
                Assert.Equal(5.5f, boid.Boids分離len);
            });
        });
    }
}
