/*
 * xUnit tests that run F_Game steps on its simulation thread and check movement, scoring and
 * evolution, CSV logging, game rounds and trail publishing. NewGame builds a dog-free setup from
 * the default team values with game mode off. Step hands one step to the thread and spins until
 * the counter c has advanced and bThread is clear. F_Game.group and F_Game.cBoids are static and
 * shared, so tests that change their flags set them back.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using WindowsGame1;
using Xunit;

/// <summary>Steps, scoring and evolution, game mode and the trails: F_Game and Boids as the program joins them.</summary>
public class BoidsTests
{
    static F_Game NewGame(int a狼, int a羊, int b狼, int b羊)
    {
        チーム情報 team = new チーム情報();
        team.デフォルト値マルチコア();
        team.iボイド数A狼 = a狼; team.iボイド数A犬 = 0; team.iボイド数A羊 = a羊;
        team.iボイド数B狼 = b狼; team.iボイド数B犬 = 0; team.iボイド数B羊 = b羊;
        F_Game game = new F_Game(team.ボイド数A(), team.ボイド数B());
        game.bGame = false;
        game.Initialize(team);
        return game;
    }

    /// <summary>One step on the simulation thread, as Game1.Update hands it on.</summary>
    static void Step(F_Game game)
    {
        int before = game.c;
        game.Update();
        // The step may already be finished by the time Update returns, which is why either
        // condition passes.
        Assert.True(game.bThread || game.c > before, "busy from the hand-over on, so that the next frame starts no second step");
        // SpinUntil has no timeout here, so a step that never finishes hangs the test.
        SpinWait.SpinUntil(() => game.c > before && !game.bThread);
    }

    static void Place(BoidModel boid, float x, float y, float z)
    {
        boid.pos = new Vector3(x, y, z);
        boid.単位行列 = Matrix.Identity;
        boid.Copy_Init();
    }

    [Fact]
    public void A_step_moves_the_boids_turns_a_crowded_boid_toward_the_emptiest_side_and_keeps_a_lone_one_on_its_heading()
    {
        // The neighbours lie about 4.61 and 4.30 away, both inside the sheep separation distance
        // 6, hence Boids_i分離 of 2. Both sit at positive Y, so turning down means turning toward
        // the empty side.
        F_Game game = NewGame(0, 3, 0, 0);
        BoidModel[] team = F_Game.group.teamA;
        Place(team[0], 0, 0, 0);
        Place(team[1], 0, 3, 3.5f);
        Place(team[2], 0, 3.5f, 2.5f);
        Step(game);
        team[0].Copy_Update();
        Assert.NotEqual(Vector3.Zero, team[0].pos);
        Assert.Equal(2, team[0].Boids_i分離);
        Assert.True(team[0].単位行列.Backward.Y < 0, "turned toward the empty side below");

        game = NewGame(2, 1, 0, 0);
        game.ワールド線球半径 = 280;
        team = F_Game.group.teamA;   // 0, 1 狼 in each other's cohesion, 2 羊 seeing them ahead
        Place(team[0], 0, 0, 0);
        Place(team[1], 10, 0, 0);
        Place(team[2], 0, 0, -30);
        Step(game);
        team[2].Copy_Update();
        // The wolves are 10 apart, within the wolf 整列距離 of 20. The sheep's heading keeps an X of 0
        // to three decimals, so it does not turn on this step.
        Assert.Equal(0f, team[2].単位行列.Backward.X, 3);
    }

    [Fact]
    public void Evolution_copies_the_best_parameters_over_the_worst_six_only_where_it_is_on_and_12_or_more()
    {
        F_Game.cBoids.b進化A = true;
        NewGame(11, 12, 0, 0);
        BoidModel[] team = F_Game.group.teamA;   // 0..10 狼, 11..22 羊
        for (int i = 0; i < team.Length; i++) { team[i].Boids得点 = i * 10; team[i].Boids減点 = 5; }
        team[22].Boids世代 = 5; team[21].Boids世代 = 3; team[20].Boids世代 = 1;
        team[22].Boids分離len = 10f;
        team[10].Boids世代 = 7;
        int interval = 512, gen = 0;
        F_Game.cBoids.得点集計8(team, "A", ref interval, ref gen);

        // Sheep are 11..22 with totals 10i - 5. The worst six (11..16) get generations 6, 6, 6, 4,
        // 4, 2. This matches the best three (generations 5, 3, 1) each copied over three, two and
        // one of them with their generation plus one. Sheep 17 keeps 0.
        Assert.Equal(new[] { 6, 6, 6, 4, 4, 2, 0 }, team.Skip(11).Take(7).Select(b => b.Boids世代));
        Assert.InRange(team[11].Boids分離len, 9.599f, 10.401f);   // 96% to 104%, float rounding aside
        // Eleven wolves are under the twelve needed, so none of them evolves.
        Assert.All(team.Take(10), b => Assert.Equal(0, b.Boids世代));   // 11 wolves: no evolution
        Assert.All(team, b => Assert.Equal(0, b.Boids得点));
        Assert.Equal(0, interval);

        F_Game.cBoids.b進化A = false;
        for (int i = 0; i < team.Length; i++) team[i].Boids得点 = 1000 - i;
        interval = 512;
        F_Game.cBoids.得点集計8(team, "A", ref interval, ref gen);
        // With evolution off, the generations stay as the first call left them.
        Assert.Equal(new[] { 6, 6, 6, 4, 4, 2, 0 }, team.Skip(11).Take(7).Select(b => b.Boids世代));
        F_Game.cBoids.b進化A = true;
    }

    [Fact]
    public void The_ranking_is_appended_to_a_csv_only_for_a_team_whose_log_is_on()
    {
        string dir = StorageContainer.TitleLocation;
        foreach (string f in Directory.GetFiles(dir, "*.csv")) File.Delete(f);
        NewGame(0, 12, 0, 12);
        F_Game.cBoids.bLog作成A = true;
        F_Game.cBoids.bLog作成B = false;
        F_Game.group.teamA[3].Boids得点 = 9;
        int intervalA = 512, intervalB = 512, gen = 0;
        F_Game.cBoids.得点集計8(F_Game.group.teamA, "A", ref intervalA, ref gen);
        F_Game.cBoids.得点集計8(F_Game.group.teamB, "B", ref intervalB, ref gen);
        F_Game.cBoids.bLog作成A = false;

        string log = File.ReadAllText(Directory.GetFiles(dir, "A*.csv").Single());
        // The row shows rank 1, type 羊, score 9 and boid index 3.
        Assert.Matches(@"\s+1,羊,\s+9,\s+3,", log);
        Assert.Empty(Directory.GetFiles(dir, "B*.csv"));
    }

    [Fact]
    public void A_game_runs_its_steps_then_sends_the_teams_home_shows_the_result_and_starts_the_next_round()
    {
        F_Game game = NewGame(0, 2, 0, 2);
        game.bGame = true;
        game.iGameMax = 3;
        BoidModel dead = F_Game.group.teamB[0];
        dead.m_HP = 0;
        Vector3 deadPos = dead.pos;
        for (int i = 0; i < 3; i++) Step(game);
        Assert.Equal(3, game.iGame);
        Assert.Null(game.stGame結果);

        Step(game);
        float startY = F_Game.group.teamA[0].pos.Y;
        // Sheep turn 3 degrees a step, so the U-turn alone takes 60 of these 200 steps.
        for (int i = 0; i < 200; i++) Step(game);   // a U-turn at 3 degrees a step, then upward
        Assert.Matches("ゲーム1 回 : .*(勝利|引き分け)", game.stGame結果);
        Assert.True(F_Game.group.teamA[0].pos.Y > startY, "team A heads for (0, 320, 0)");
        // A boid with HP 0 is not moved while the round ends.
        Assert.Equal(deadPos, dead.pos);

        while (game.iGame回数 == 1) Step(game);
        Assert.Null(game.stGame結果);
        Assert.Equal(0, game.iGame);
        // The next round restores full HP.
        Assert.Equal(dead.m_HPmax, dead.m_HP);
    }

    static Vector3[] Trail(BoidModel boid)
    {
        const BindingFlags all = BindingFlags.NonPublic | BindingFlags.Instance;
        Vector3[] copy = (Vector3[])typeof(torbelix.軌跡2).GetField("m_copy_pos", all).GetValue(boid.m_軌跡);
        int head = (int)typeof(torbelix.軌跡2).GetField("m_copy先頭", all).GetValue(boid.m_軌跡);
        // Uses the same newest-first index as 軌跡2.SetData.
        return Enumerable.Range(0, copy.Length).Select(i => copy[(head - i + copy.Length) % copy.Length]).ToArray();
    }

    [Fact]
    public void The_trail_publishes_the_recent_positions_newest_first_only_after_Copy_Update()
    {
        F_Game game = NewGame(0, 1, 0, 0);
        BoidModel boid = F_Game.group.teamA[0];
        Vector3[] seen = new Vector3[5];
        for (int i = 0; i < seen.Length; i++)
        {
            int before = game.c;
            game.Update();
            seen[i] = boid.pos;
            SpinWait.SpinUntil(() => game.c > before && !game.bThread);
        }
        // Until Copy_Update is called directly, the published copy lags one step: its newest entry
        // is the fourth recorded position, not the fifth.
        Assert.Equal(seen[3], Trail(boid)[0]);
        boid.Copy_Update();
        Assert.Equal(seen.Reverse(), Trail(boid).Take(5));
    }
}
