/*
 * Drives Game1 through GameHarness.Run scripts, where each chained step runs on a later frame and
 * keys and clicks arrive as window events. Assertions read private Game1 fields by reflection, the
 * current view name and counters in the window title. Every test starts without a config file, so
 * the world is built as on a first start.
 */
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using WindowsGame1;
using Xunit;
using Vector3 = Microsoft.Xna.Framework.Vector3;

/// <summary>Start, run and pause, views, picking and keys, through Game1's window.</summary>
public class GameTests
{
    /// <summary>
    /// Reads the number after "name:" in the title; for a title holding "Update:42", Counter(title,
    /// "Update") is 42.
    /// </summary>
    static int Counter(string title, string name) { return int.Parse(Regex.Match(title, name + @":(\d+)").Groups[1].Value); }

    [Fact]
    public void Start_opens_the_paused_world_view_space_runs_it_and_escape_saves_on_exit()
    {
        string title = null;
        // The title is captured while paused so the Update counter can be shown to grow once Space
        // starts the run; the Assert.Fail after Escape is reached only if the game keeps running.
        string saved = GameHarness.Run(g => g.Wait(2)
            .Do(() =>
            {
                Assert.Equal("ワールド表示", g.View);
                Assert.False(g.Field<bool>("bゲーム進行"));
                Assert.Equal(96, F_Game.group.teamA.Length + F_Game.group.teamB.Length);
                title = g.Window.Title;
            })
            .Key(Keys.Space)
            .Until(() => g.Sim.c > 2)
            .Do(() => Assert.True(Counter(g.Window.Title, "Update") > Counter(title, "Update")))
            .Do(() => Assert.True(Counter(g.Window.Title, "スレッドF") > 0))
            .Click(80, 10)
            .Do(() => Assert.False(g.Field<bool>("bゲーム進行")))
            .Key(Keys.Escape)
            .Do(() => Assert.Fail("Escape did not exit")));
        // Exiting with Escape wrote a config that holds the F_group element.
        Assert.Contains("<F_group", saved);
    }

    [Fact]
    public void Tab_and_the_view_button_cycle_the_views_skipping_empty_and_dead_teams()
    {
        // Tab moves from the world view to team A's unit view. PageUp sets the shown unit to 1,
        // and two PageDown steps from 1 wrap to teamA.Length - 1; with every team-A boid at zero
        // HP the index stays there. The clicks at (80,40) and (130,10) hit on-screen buttons. Once
        // team B's counts are zeroed and the game rebuilt, two Tabs come back to the world view.
        GameHarness.Run(g => g.Wait(1)
            .Key(Keys.Tab).Do(() => Assert.Equal("ユニット表示A", g.View))
            .Key(Keys.PageUp).Do(() => Assert.Equal(1, g.Field<int>("表示ユニットNoA")))
            .Key(Keys.PageDown).Key(Keys.PageDown).Do(() => Assert.Equal(F_Game.group.teamA.Length - 1, g.Field<int>("表示ユニットNoA")))
            .Do(() => { g.D_bGame = true; foreach (BoidModel b in F_Game.group.teamA) b.m_HP = 0; })
            .Key(Keys.PageUp).Key(Keys.PageDown).Do(() => Assert.Equal(F_Game.group.teamA.Length - 1, g.Field<int>("表示ユニットNoA")))
            .Key(Keys.Insert).Do(() => Assert.False(g.Field<bool>("bカメラ_unit追随")))
            .Click(80, 40).Do(() => Assert.True(g.Field<bool>("bカメラ_unit追随")))
            .Click(130, 10).Do(() => Assert.Equal("ユニット表示B", g.View))
            .Key(Keys.Tab).Do(() => Assert.Equal("ワールド表示", g.View))
            .Key(Keys.Tab).Do(() => Assert.Equal("ユニット表示B", g.View))
            .Key(Keys.Tab)
            .Do(() => { g.D_bGame = false; g.m_team.iボイド数B狼 = g.m_team.iボイド数B犬 = g.m_team.iボイド数B羊 = 0; g.D_ゲーム初期化(); })
            .Key(Keys.Tab).Key(Keys.Tab).Do(() => Assert.Equal("ワールド表示", g.View)));
    }

    [Fact]
    public void Up_key_and_wheel_zoom_and_right_drag_turns_the_world_camera()
    {
        // The world camera starts at distance 750; Up and a wheel notch of 120 shorten it, and a
        // 50-pixel right-button drag turns angY off zero.
        GameHarness.Run(g => g.Wait(1)
            .Do(() => Assert.Equal(750f, g.Field<torbelix.カメラ>("カメラ_ワールド").len))
            .Key(Keys.Up).Do(() => Assert.True(g.Field<torbelix.カメラ>("カメラ_ワールド").len < 750f))
            .Do(() => g.Wheel(120)).Do(() => Assert.True(g.Field<torbelix.カメラ>("カメラ_ワールド").len < 700f))
            .Drag(400, 300, 450, 300).Do(() => Assert.NotEqual(0f, g.Field<torbelix.カメラ>("カメラ_ワールド").angY)));
    }

    [Fact]
    public void A_paused_click_picks_the_boid_under_the_mouse_and_a_running_one_picks_nothing()
    {
        // Unit 5 of team A is put at the origin, and the mouse at the window centre (400,300) then
        // hovers it. A paused click selects it as team 1, unit 5, while after Space a click over
        // unit 7 leaves the pick at 5.
        GameHarness.Run(g => g.Wait(1)
            .Do(() => { F_Game.group.teamA[5].pos = Vector3.Zero; F_Game.group.teamA[5].Copy_Init(); })
            .MoveTo(400, 300).Do(() => Assert.Equal(5, g.Field<int>("mUnitNo")))
            .Click(400, 300).Wait(1)
            .Do(() =>
            {
                Assert.Equal(1, g.Field<int>("pTeamNo"));
                Assert.Equal(5, g.Field<int>("pUnitNo"));
                Assert.True(g.Field<bool>("b_ボタン4"));
            })
            .Key(Keys.Space).Do(() => F_Game.group.teamA[7].pos = Vector3.Zero)
            .Click(400, 300).Do(() => Assert.Equal(5, g.Field<int>("pUnitNo"))));
    }

    [Fact]
    public void Delete_toggles_drawing_and_Home_rebuilds_the_teams_that_チーム情報_names()
    {
        // Home rebuilds the teams from m_team. Team A gets 2 wolves, 1 dog and 3 sheep in that
        // order, so index 2 is the dog with separation 7.5 and index 3 is the first sheep.
        GameHarness.Run(g => g.Wait(1)
            .Key(Keys.Delete).Do(() => Assert.False(g.b描画))
            .Key(Keys.Delete).Do(() => Assert.True(g.b描画))
            .Do(() =>
            {
                g.m_team.iボイド数A狼 = 2; g.m_team.iボイド数A犬 = 1; g.m_team.iボイド数A羊 = 3;
                g.m_team.iボイド数B狼 = 0; g.m_team.iボイド数B犬 = 0; g.m_team.iボイド数B羊 = 4;
                g.m_team.f分離距離A犬 = 7.5f;
            })
            .Key(Keys.Home)
            .Do(() =>
            {
                Assert.Equal(new[] { "狼", "狼", "犬", "羊", "羊", "羊" }, System.Array.ConvertAll(F_Game.group.teamA, b => b.Boidsタイプ.ToString()));
                Assert.Equal(4, F_Game.group.teamB.Length);
                Assert.Equal(7.5f, F_Game.group.teamA[2].Boids分離len);
                Assert.Equal(190f, F_Game.group.teamA[3].pos.Y);
            }));
    }
}
