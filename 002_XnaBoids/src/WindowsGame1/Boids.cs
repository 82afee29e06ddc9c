/*
 * Steers one team of BoidModel objects against an opposing team and scores their contacts. Every
 * few hundred calls it also turns the accumulated scores into a CSV log and a parameter copy from
 * high scorers to low scorers. Boids_8_Game is called with the team to move and the other team as
 * teamB. It adds points and penalties into each boid's Boids得点 and Boids減点 and returns the net
 * change. 得点集計8 takes counters owned by the caller. On every 513th call it ranks each type,
 * optionally appends a log, optionally runs the copy step, and then clears the scores.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using System.IO;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;//ﾛｸﾞ

using System.Windows.Forms;	// メッセージボックスを出す

namespace WindowsGame1
{
    class Boids
    {
        #region ★変数定義

        /// <summary>
        /// CSV file names for each team, fixed once in the constructor; every aggregation appends
        /// to the same file for the life of this instance.
        /// </summary>
        string teamA_LogName; //ﾛｸﾞ
        string teamB_LogName; //ﾛｸﾞ
        /// <summary>
        /// Both start false, so no log is written until the caller sets bLog作成A or bLog作成B.
        /// </summary>
        bool m_bLog作成A; //ﾛｸﾞ
        bool m_bLog作成B; //ﾛｸﾞ
        /// <summary>
        /// Not read inside this class; the log header takes F_Game.cBoids.stゲーム結果 instead.
        /// </summary>
        public string stゲーム結果;

        /// <summary>
        /// Evolution is on by default for both teams, unlike logging; 得点集計8 checks the flag that
        /// matches the team名 it is given.
        /// </summary>
        bool m_b進化A=true;
        bool m_b進化B=true;

        /// <summary>
        /// D3_カメラ視野角計算
        /// </summary>
        private readonly float ang90 = MathHelper.ToRadians(90.0f);
        /// <summary>
        /// Band boundaries for sorting a neighbour's minustheta into 45-degree sectors centred on
        /// 0, 45, 90, 135 and 180 degrees; ang90 separates front from back when a speed is chosen.
        /// </summary>
        private readonly float ang0225 = MathHelper.ToRadians(22.5f);
        private readonly float ang0675 = MathHelper.ToRadians(67.5f);
        private readonly float ang1125 = MathHelper.ToRadians(112.5f);
        private readonly float ang1575 = MathHelper.ToRadians(157.5f);
        /// <summary>
        /// Enemies beyond this angle are put straight into sector 0 without calling T_周囲角測定.
        /// </summary>
        private readonly float ang178 = MathHelper.ToRadians(178.0f);

        #endregion

        public Boids()
        {
            #region Constractor

            // Both names share one timestamp in yyMMdd_HHmmss form with an A or B prefix, so two
            // instances created in the same second would append to the same files.
            DateTime wk = DateTime.Now; //ﾛｸﾞ
            string stlog = wk.ToString("yyMMdd_HHmmss"); //ﾛｸﾞ
            teamA_LogName = "A" + stlog + ".csv"; //ﾛｸﾞ
            teamB_LogName = "B" + stlog + ".csv"; //ﾛｸﾞ

            #endregion
        }

        #region ★プロパティ

        /// <summary>
        /// Gates log output in 得点集計8 for team名 "A"; a plain field wrapper with no side effects.
        /// </summary>
        public  bool bLog作成A //ﾛｸﾞ
        {
            get { return m_bLog作成A; }
            set
            {
                this.m_bLog作成A = value;
            }
        }
        public bool bLog作成B //ﾛｸﾞ
        {
            get { return m_bLog作成B; }
            set
            {
                this.m_bLog作成B = value;
            }
        }
        /// <summary>
        /// Gates the copy-and-Boids進化 step in 得点集計8 for team "A"; b進化B does the same for "B".
        /// </summary>
        public bool b進化A
        {
            get { return m_b進化A; }
            set
            {
                this.m_b進化A = value;
            }
        }
        public bool b進化B
        {
            get { return m_b進化B; }
            set
            {
                this.m_b進化B = value;
            }
        }
        #endregion

        #region ★メソッド

        /// <summary>
        /// ゲーム結果
        /// </summary>
        /// <param name="team"></param>
        /// <param name="team名"></param>
        /// <param name="集計間隔"></param>
        /// <param name="世代"></param>
        public void 得点集計8(BoidModel[] team, string team名, ref int 集計間隔, ref int 世代)
        {
            #region C#版
            // 集計間隔 and 世代 belong to the caller and persist between calls. Starting from 0, the
            // counter reaches 513 on the 513th call. That triggers one aggregation, raises 世代 by
            // one and resets the counter to 0, so the work happens once every 513 calls.
            集計間隔++;
            if (512 < 集計間隔)
            {
                世代++;
                // One list per type, holding each boid's array index with snapshots of its score
                // and penalty; boids of any other type go into no list.
                System.Collections.ArrayList memolist羊 = new System.Collections.ArrayList();
                System.Collections.ArrayList memolist狼 = new System.Collections.ArrayList();
                System.Collections.ArrayList memolist犬 = new System.Collections.ArrayList();
                for (int i = 0; i < team.Length; i++)
                {
                    switch (team[i].Boidsタイプ)
                    {
                        case BoidModel.Boids種別.羊:
                            memolist羊.Add(new DNAmemo8(i, team[i].Boids得点, team[i].Boids減点));
                            break;
                        case BoidModel.Boids種別.狼:
                            memolist狼.Add(new DNAmemo8(i, team[i].Boids得点, team[i].Boids減点));
                            break;
                        case BoidModel.Boids種別.犬:
                            memolist犬.Add(new DNAmemo8(i, team[i].Boids得点, team[i].Boids減点));
                            break;
                    }
                }
                // Sorted by DNAmemo8's own comparison; later code treats index 0 as the weakest
                // entry and the last index as the strongest.
                memolist羊.Sort();
                memolist狼.Sort();
                memolist犬.Sort();
                //■ﾛｸﾞ
                int chgame_score=0;
                int h;
                DNAmemo8 dna;
                // The team score is the sum of 総得点 over all three lists, so only boids of the
                // three listed types count.
                for (h = 0; h < memolist羊.Count; h++)
                {
                    dna = (DNAmemo8)memolist羊[h];
                    chgame_score += dna.総得点;
                }
                for (h = 0; h < memolist狼.Count; h++)
                {
                    dna = (DNAmemo8)memolist狼[h];
                    chgame_score += dna.総得点;
                }
                for (h = 0; h < memolist犬.Count; h++)
                {
                    dna = (DNAmemo8)memolist犬[h];
                    chgame_score += dna.総得点;
                }
                // Logs only when the flag for the matching team is set; a team名 other than "A" or
                // "B" never logs or evolves.
                if((m_bLog作成A && "A"==team名)||(m_bLog作成B && "B"==team名))
                {
                    #region ■Boidsﾛｸﾞ作成-得点集計

                    string stLog = null; //ﾛｸﾞ
                    // The first line comes from F_Game.cBoids.stゲーム結果, followed by a summary row
                    // with team, timestamp, generation and team score.
                    stLog = F_Game.cBoids.stゲーム結果 + System.Environment.NewLine; //ﾛｸﾞ
                    DateTime wkDate = System.DateTime.Now; //ﾛｸﾞ
                    stLog += "チーム" + team名 + "," + wkDate.ToString("yyyy/MM/dd HH:mm:ss") + ",";
                    stLog += "ゲーム回数:" + string.Format("{0,8:d}", 世代) + ",";
                    stLog += "チーム得点:" + string.Format("{0,10:d}", chgame_score) + ",";
                    stLog += System.Environment.NewLine;

                    // The header has twelve columns, in the same order as each row written by
                    // 得点集計Log詳細出力.
                    stLog += "順位, タイプ, 総得点, index, 世代, 方位視角, 分離len, 整列len, 角度, 速度, 得点, 減点";
                    stLog += System.Environment.NewLine;

                    // Types are written in a fixed 羊, 狼, 犬 order, each block holding up to three
                    // top entries and ending with a blank line.
                    得点集計Log詳細出力(team,ref stLog, memolist羊);
                    得点集計Log詳細出力(team,ref stLog, memolist狼);
                    得点集計Log詳細出力(team,ref stLog, memolist犬);

                    string LogPath = null; //ﾛｸﾞ
                    // This block is only reached when team名 is "A" or "B", so LogPath is always
                    // set here.
                    if ("A" == team名 )
                    {
                        LogPath = Path.Combine(StorageContainer.TitleLocation, teamA_LogName); //ﾛｸﾞ
                    }else if("B" == team名	)
                    {
                        LogPath = Path.Combine(StorageContainer.TitleLocation, teamB_LogName); //ﾛｸﾞ
                    }
                    // Encoding.Default is the platform's default encoding, so how the Japanese
                    // text is stored in the file depends on the machine.
                    byte[] data = Encoding.Default.GetBytes(stLog); //ﾛｸﾞ
                    try
                    {
                        // Append mode creates the file on first use and adds each report to its
                        // end; FileShare.ReadWrite lets the file be open elsewhere while it is
                        // written.
                        using (FileStream fs = new FileStream(LogPath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                        {
                            fs.Write(data, 0, data.Length);
                            fs.Close();
                        }
                    }
                    catch (System.Exception e)
                    {
                    }

                    #endregion
                }

                //■進化
                if ((m_b進化A && "A" == team名) || (m_b進化B && "B" == team名))
                {
                    // Runs after logging, so the log shows parameters from before the copy; each
                    // type evolves only within its own list.
                    進化8(team, memolist羊);
                    進化8(team, memolist狼);
                    進化8(team, memolist犬);
                }

                // Scores are cleared only after logging and evolution have read them, so the next
                // 513-call period starts from zero.
                for (int i = 0; i < team.Length; i++)
                {
                    team[i].Boids得点 = 0;
                    team[i].Boids減点 = 0;
                }
                // Restarting at 0 makes the next aggregation fall another 513 calls later.
                集計間隔 = 0;
            }
            #endregion
        }

        /// <summary>
        /// ﾛｸﾞ詳細出力
        /// </summary>
        /// <param name="team"></param>
        /// <param name="Log"></param>
        /// <param name="memolist"></param>
        private static void 得点集計Log詳細出力(BoidModel[] team,ref string Log, System.Collections.ArrayList memolist)
        {
            // Walks down from the last (strongest) entry for at most three entries; for example,
            // Count 5 visits indices 4, 3 and 2.
            for (int indexwk = memolist.Count - 1; (indexwk >= memolist.Count - 3); indexwk--) // 上位3位
            {
                // With fewer than three entries the index goes negative: Count 2 visits 1 and 0
                // and then stops, and an empty list writes only the trailing blank line.
                if (0 > indexwk) { break; } // 少ないチーム
                DNAmemo8 dna = (DNAmemo8)memolist[indexwk];
                string sttype = null;
                switch (team[dna.index].Boidsタイプ)
                {
                    case BoidModel.Boids種別.羊: sttype = "羊"; break;
                    case BoidModel.Boids種別.狼: sttype = "狼"; break;
                    case BoidModel.Boids種別.犬: sttype = "犬"; break;
                }
                // Rank is 1 for the last entry, then 2 and 3 for the next ones.
                Log += string.Format("{0,8:d}", (memolist.Count - indexwk)) + ",";
                Log += sttype + ",";
                Log +=  string.Format("{0,8:d}", dna.総得点) + ",";
                Log +=  string.Format("{0,8:d}", dna.index) + ",";
                Log +=  string.Format("{0,8:d}", team[dna.index].Boids世代) + ",";
                // Angles are kept in radians and written in degrees; 可能角度rad gets six decimals and
                // the other fixed-point values the default two.
                Log +=  string.Format("{0,8:f}", MathHelper.ToDegrees(team[dna.index].Boids方位視角)) + ",";
                Log +=  string.Format("{0,8:f}", team[dna.index].Boids分離len) + ",";
                Log +=  string.Format("{0,8:f}", team[dna.index].Boids整列len) + ",";
                Log +=  string.Format("{0,8:f6}", MathHelper.ToDegrees(team[dna.index].可能角度rad)) + ",";
                Log +=  string.Format("{0,8:f}", team[dna.index].最高速度) + ",";
                Log +=  string.Format("{0,8:d}", dna.Boids得点) + ",";
                Log +=  string.Format("{0,8:d}", dna.Boids減点) + ",";
                Log += System.Environment.NewLine;
            }
            Log += System.Environment.NewLine;
        }

        /// <summary>
        /// 進化
        /// </summary>
        /// <param name="team"></param>
        /// <param name="memoList"></param>
        private static void 進化8(BoidModel[] team, System.Collections.ArrayList memoList)
        {
            // With at least 12 entries, the six overwritten boids (indices 0 to 5) and the three
            // sources (the last three) never overlap; Count 12 copies into 0–5 from 9–11.
            if (12 > memoList.Count) { return; } // 少ない場合は見送り
            // 小:0 <---> 大:memolist.Count-1
            DNAmemo8 dna下位 = (DNAmemo8)memoList[0];
            // The strongest entry supplies parameters to the three weakest, indices 0, 1 and 2.
            DNAmemo8 dna上位 = (DNAmemo8)memoList[memoList.Count - 1];
            ボイド_コピー(team, dna下位, dna上位);
            // Boids進化 is called on the overwritten boid after the copy, so the source boid's own
            // parameters stay unchanged.
            team[dna下位.index].Boids進化();

            dna下位 = (DNAmemo8)memoList[1];
            ボイド_コピー(team, dna下位, dna上位);
            team[dna下位.index].Boids進化();

            dna下位 = (DNAmemo8)memoList[2];
            ボイド_コピー(team, dna下位, dna上位);
            team[dna下位.index].Boids進化();

            dna下位 = (DNAmemo8)memoList[3];
            // The second-strongest entry supplies indices 3 and 4.
            dna上位 = (DNAmemo8)memoList[memoList.Count - 2];
            ボイド_コピー(team, dna下位, dna上位);
            team[dna下位.index].Boids進化();

            dna下位 = (DNAmemo8)memoList[4];
            ボイド_コピー(team, dna下位, dna上位);
            team[dna下位.index].Boids進化();

            dna下位 = (DNAmemo8)memoList[5];
            // The third-strongest entry supplies index 5; the middle of the list is left
            // untouched.
            dna上位 = (DNAmemo8)memoList[memoList.Count - 3];
            ボイド_コピー(team, dna下位, dna上位);
            team[dna下位.index].Boids進化();
        }

        private static void ボイド_コピー(BoidModel[] team, DNAmemo8 dna下位, DNAmemo8 dna上位)
        {
            // Copies six tuning values from the source boid to the target by array index; the
            // target's score, HP, position and type stay as they were.
            team[dna下位.index].Boids世代 = team[dna上位.index].Boids世代;
            team[dna下位.index].Boids方位視角 = team[dna上位.index].Boids方位視角;
            team[dna下位.index].Boids分離len = team[dna上位.index].Boids分離len;
            team[dna下位.index].Boids整列len = team[dna上位.index].Boids整列len;
            team[dna下位.index].可能角度rad = team[dna上位.index].可能角度rad;
            team[dna下位.index].最高速度 = team[dna上位.index].最高速度;
        }

        /// <summary>
        /// Boids_8_Game(Boids用)
        /// </summary>
        /// <param name="team"></param>
        /// <param name="teamB"></param>
        /// <param name="m_c"></param>
        /// <param name="bGame"></param>
        /// <param name="ワールド線球半径"></param>
        public int Boids_8_Game(BoidModel[] team, BoidModel[] teamB, int m_c, bool bGame,float ワールド線球半径)
        {
            // Net score change of this call: +1 for each prey contact or 羊 spacing bonus, −2 for
            // each other contact.
            int chgame_score = 0;

            // Per-boid working state is declared once and reset at the start of each boid's pass,
            // so values never carry from one boid to the next.
            float plustheta, minustheta, wkTheta;
            bool 目視線内 = false;
            float 同種距離min = float.MaxValue;
            float 同種角度rad = float.MaxValue;
            float 同種速度 = 0.0f;
            Vector3 同種前 = Vector3.Zero;
            float preferred_velocity = -1.0f;

            Vector3 結合position = Vector3.Zero;
            Vector3 vec2 = Vector3.Zero;

            int i結合 = 0;

            // Counts of crowding neighbours in eight directions; indices 0 to 7 match the
            // direction table used later (0 Up, 2 Right, 4 Down, 6 Left, odd indices the
            // diagonals).
            int[] i右上左 = new int[8] { 0, 0, 0, 0, 0, 0, 0, 0 };

            Vector3 src = Vector3.Zero;
            float i周囲_r = 1.0f;
            bool minExsistB = false;
            float dist_min_B = float.MaxValue;

            float 角度rad_B = 0.0f;

            float 分離距離 = float.MaxValue;
            float 分離距離rad = 0.0f;

            for (int i = 0; i < team.Length; i++)
            {
                // When bGame is true, boids with no HP take no part. HP is reduced inside this
                // pass, so a boid that drops to 0 is also skipped as a same-team neighbour later
                // in the same call.
                if (bGame && 0 >= team[i].m_HP) { continue; } // ｹﾞｰﾑ開始してて 体力 なし

                team[i].b衝突 = false;
                team[i].Boids_i分離 = 0;
                team[i].Boids_i整列 = 0;
                team[i].Boids_i結合 = 0;

                // ワールド球外
                if (ワールド線球半径 < team[i].pos.Length())
                {
                    // A boid outside the world sphere skips all sensing and scoring for this call
                    // and is only steered back toward the origin.
                    team[i].T_MovePosQ(Vector3.Zero, 0.0f, m_c);  // 中心へ戻れ
                    continue;
                }

                // The view sphere is moved to the current position before any intersection test;
                // each neighbour's sphere is moved just before its own test.
                team[i].Boids_bs視界.Center = team[i].pos;
                目視線内 = false;
                同種距離min = float.MaxValue;
                同種角度rad = float.MaxValue;
                同種速度 = 0.0f;
                同種前 = Vector3.Zero;
                preferred_velocity = -1.0f;
                結合position = Vector3.Zero;
                vec2 = Vector3.Zero;
                i結合 = 0;

                for (int k = 0; k < i右上左.Length; k++)
                {
                    i右上左[k] = 0;
                }

                // The default heading term is the boid's own Backward vector; it is replaced only
                // when crowding is detected.
                src = team[i].単位行列.Backward;
                i周囲_r = 1.0f;
                minExsistB = false;
                dist_min_B = float.MaxValue;
                角度rad_B = 0.0f;
                分離距離 = float.MaxValue;
                分離距離rad = 0.0f;

                #region=== ボイド-敵ボイド

                // Enemies are scanned first so that minExsistB is final before the same-team loop
                // decides whether to align and gather.
                for (int j = 0; j < teamB.Length; j++)
                {
                    if (bGame && 0 >= teamB[j].m_HP) { continue; } // ｹﾞｰﾑ開始してて 体力 なし

                    teamB[j].Boids_bs被視界.Center = teamB[j].pos;
                    if (team[i].Boids_bs視界.Intersects(teamB[j].Boids_bs被視界)) // 視線 内
                    {
                        Vector3 vecBB = teamB[j].pos - team[i].pos;
                        float distance = vecBB.Length(); // 距離

                        #region ---- 敵に接触っ

                        // Contact counts for any enemy whose sphere intersects the view sphere and
                        // is closer than 4, before and regardless of the view-angle test.
                        if (4 > distance)
                        {
                            team[i].b衝突 = true;
                            // Only 狼 touching 羊 and 犬 touching 狼 earn a point; every other
                            // contact, including being touched as prey, costs 2 points and 1 HP.
                            if ((BoidModel.Boids種別.狼 == team[i].Boidsタイプ && BoidModel.Boids種別.羊 == teamB[j].Boidsタイプ) || (BoidModel.Boids種別.犬 == team[i].Boidsタイプ && BoidModel.Boids種別.狼 == teamB[j].Boidsタイプ))
                            {
                                team[i].Boids得点++;
                                chgame_score++;
                            }
                            else
                            {
                                team[i].Boids減点 += 2;
                                team[i].m_HP -= 1;
                                chgame_score -= 2;
                            }
                        }

                        #endregion
                        
                        // An enemy counts as seen if its angle is within Boids方位視角 or it is within
                        // 4 units, so touching enemies are always seen.
                        team[i].T_方位角測定(vecBB, out wkTheta);
                        if (wkTheta <= team[i].Boids方位視角 || distance <= 4) // 近い or 視角内
                        {
                            目視線内 = true;

                            if ((BoidModel.Boids種別.狼 == team[i].Boidsタイプ && BoidModel.Boids種別.羊 == teamB[j].Boidsタイプ)
                                ||
                                (BoidModel.Boids種別.犬 == team[i].Boidsタイプ && BoidModel.Boids種別.狼 == teamB[j].Boidsタイプ))
                            {
                                // The chase target minimises distance times angle: 10 units at 0.5
                                // rad (5.0) wins over 6 units at 1.0 rad (6.0).
                                float distanceWkTheta = distance * wkTheta;

                                if (dist_min_B > distanceWkTheta)
                                {
                                    minExsistB = true;
                                    dist_min_B = distanceWkTheta;
                                    角度rad_B = wkTheta;
                                    i結合 = 1;
                                    // Only the current best target is kept; i結合 stays 1 and
                                    // 結合position holds that one enemy's position, not a sum.
                                    結合position = teamB[j].pos;
                                }
                            }
                            else
                            {
                                float boids分離len;
                                // For 羊 seeing 狼 and 狼 seeing 犬 the limit is 9999, so such threats
                                // join the crowding count at almost any seen distance; other pairs
                                // use the boid's own Boids分離len.
                                if (((team[i].Boidsタイプ == BoidModel.Boids種別.羊) && (BoidModel.Boids種別.狼 == teamB[j].Boidsタイプ)) || ((BoidModel.Boids種別.狼 == team[i].Boidsタイプ) && (BoidModel.Boids種別.犬 == teamB[j].Boidsタイプ)))
                                {
                                    boids分離len = 9999.0f;
                                }
                                else
                                {
                                    boids分離len = team[i].Boids分離len;
                                }

                                // Every neighbour inside the limit raises Boids_i分離 and i周囲_r, and
                                // the angle of the nearest one is kept for the speed choice.
                                if (distance < boids分離len)
                                {
                                    team[i].Boids_i分離++;
                                    if (分離距離 > distance)
                                    {
                                        分離距離 = distance;
                                        分離距離rad = wkTheta;
                                    }
                                    // In the enemy loop only, enemies almost straight behind are
                                    // counted in sector 0 without the extra angle measurement.
                                    if (ang178 < wkTheta)
                                    {
                                        i周囲_r += 0.1f;
                                        i右上左[0] += 1;
                                    }
                                    else
                                    {
                                        // minustheta picks a 45-degree band and the sign of
                                        // plustheta picks the side: minustheta of 80 degrees lands
                                        // in sector 2 with positive plustheta, and in sector 6
                                        // with zero or negative plustheta.
                                        team[i].T_周囲角測定(vecBB, out plustheta, out minustheta);

                                        i周囲_r += 0.1f;

                                        if (minustheta < ang0225)
                                        {
                                            i右上左[0] += 1;
                                        }
                                        else if (minustheta < ang0675)
                                        {
                                            if (0 < plustheta)
                                            {
                                                i右上左[1] += 1;
                                            }
                                            else
                                            {
                                                i右上左[7] += 1;
                                            }
                                        }
                                        else if (minustheta < ang1125)
                                        {
                                            if (0 < plustheta)
                                            {
                                                i右上左[2] += 1;
                                            }
                                            else
                                            {
                                                i右上左[6] += 1;
                                            }
                                        }
                                        else if (minustheta < ang1575)
                                        {
                                            if (0 < plustheta)
                                            {
                                                i右上左[3] += 1;
                                            }
                                            else
                                            {
                                                i右上左[5] += 1;
                                            }
                                        }
                                        else
                                        {
                                            i右上左[4] += 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                #endregion

                #region=== ボイド-ボイド

                // Same-team neighbours are scored and classified like enemies, but contact here
                // never earns a point.
                for (int j = 0; j < team.Length; j++)
                {
                    if (bGame && 0 >= team[j].m_HP) { continue; } // ｹﾞｰﾑ開始してて 体力 なし

                    // A boid never senses itself.
                    if (i != j)
                    {
                        team[j].Boids_bs被視界.Center = team[j].pos;
                        if (team[i].Boids_bs視界.Intersects(team[j].Boids_bs被視界)) // 視線 内
                        {
                            Vector3 vecBB = team[j].pos - team[i].pos;
                            float distance = vecBB.Length(); // 距離

                            #region ---- 同種に接触っ

                            // A 羊 near another 羊 at a distance strictly between 4 and 8 earns a
                            // point; exactly 4 counts as neither bonus nor contact.
                            if ((BoidModel.Boids種別.羊 == team[i].Boidsタイプ) && (BoidModel.Boids種別.羊 == team[j].Boidsタイプ) && (4 < distance) && (8 > distance)) // ゆるゆる
                            {
                                team[i].Boids得点++;
                                chgame_score++;
                            }

                            // Any same-team contact closer than 4 costs 2 points and 1 HP,
                            // whatever the types.
                            if (4 > distance)
                            {
                                team[i].b衝突 = true;
                                team[i].Boids減点 += 2;
                                team[i].m_HP -= 1;
                                chgame_score -= 2;
                            }

                            #endregion
                            team[i].T_方位角測定(vecBB, out wkTheta);
                            if (wkTheta <= team[i].Boids方位視角 || distance <= 4) // 近い or 視角内
                            {
                                目視線内 = true;
                                // Same-team neighbours always use the boid's own Boids分離len; those
                                // inside it only count toward crowding, never toward alignment or
                                // gathering.
                                if (distance < team[i].Boids分離len)
                                {
                                    team[i].Boids_i分離++;
                                    if (分離距離 > distance)
                                    {
                                        分離距離 = distance;
                                        分離距離rad = wkTheta;
                                    }

                                    team[i].T_周囲角測定(vecBB, out plustheta, out minustheta);

                                    i周囲_r += 0.1f;
                                    if (minustheta < ang0225)
                                    {
                                        i右上左[0] += 1;
                                    }
                                    else if (minustheta < ang0675)
                                    {
                                        if (0 < plustheta)
                                        {
                                            i右上左[1] += 1;
                                        }
                                        else
                                        {
                                            i右上左[7] += 1;
                                        }
                                    }
                                    else if (minustheta < ang1125)
                                    {
                                        if (0 < plustheta)
                                        {
                                            i右上左[2] += 1;
                                        }
                                        else
                                        {
                                            i右上左[6] += 1;
                                        }
                                    }
                                    else if (minustheta < ang1575)
                                    {
                                        if (0 < plustheta)
                                        {
                                            i右上左[3] += 1;
                                        }
                                        else
                                        {
                                            i右上左[5] += 1;
                                        }
                                    }
                                    else
                                    {
                                        i右上左[4] += 1;
                                    }
                                }
                                else
                                {
                                    // Alignment and gathering are skipped entirely once an enemy
                                    // target has been chosen.
                                    if (!minExsistB)
                                    {
                                        // Only the nearest same-type neighbour supplies the
                                        // heading and speed to follow; Boids_i整列 counts all of
                                        // them.
                                        if (team[i].Boidsタイプ == team[j].Boidsタイプ)
                                        {
                                            team[i].Boids_i整列++;
                                            if (同種距離min > distance)
                                            {
                                                同種距離min = distance;
                                                同種角度rad = wkTheta;
                                                同種前 = team[j].単位行列.Backward;
                                                同種速度 = team[j].速度;
                                            }
                                        }
                                        // Gathering sums the positions of same-type neighbours,
                                        // and a 犬 also gathers toward 羊 of its own team.
                                        if (team[i].Boidsタイプ == team[j].Boidsタイプ || (BoidModel.Boids種別.犬 == team[i].Boidsタイプ && BoidModel.Boids種別.羊 == team[j].Boidsタイプ))
                                        {
                                            i結合++;
                                            結合position += team[j].pos;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                #endregion

                // Stored before steering: 1 when a chase target exists, otherwise the number of
                // gathered neighbours.
                team[i].Boids_i結合 = i結合;

                // Steering happens only if at least one neighbour or enemy passed the view test.
                if (目視線内)
                {
                    #region=== 用地確保 45度ずつ1度回転

                    // i周囲_r starts at 1.0 and grows by 0.1 per crowding neighbour, so a value
                    // above 1.0 means at least one; three neighbours give 1.3, which later scales
                    // src.
                    if (1.0f < i周囲_r)
                    {
                        System.Collections.ArrayList memolist = new System.Collections.ArrayList();

                        for (int j = 0; j < i右上左.Length; j++)
                        {
                            memolist.Add(new AImemo(j, i右上左[j]));
                        }
                        // AImemo's own comparison orders the eight sector counts; the code takes
                        // the last entry as the most crowded and the first as the least.
                        memolist.Sort();

                        AImemo amemoW = (AImemo)memolist[i右上左.Length - 1];
                        // Looks at the sector opposite the most crowded one: index 6 gives (6 + 4)
                        // % 8 = 2.
                        int j0 = amemoW.index + 4;
                        j0 = j0 % 8;

                        int iMin = 0;

                        // The opposite sector is chosen only when it is empty; otherwise the first
                        // sorted sector is used.
                        if (0 == i右上左[j0])
                        {
                            iMin = j0;
                        }
                        else
                        {
                            AImemo amemo = (AImemo)memolist[0];
                            iMin = amemo.index;
                        }

                        // Diagonal directions are sums of two unit axes and are not normalised, so
                        // they are longer than the axis directions.
                        switch (iMin)
                        {
                            case 0: src = team[i].単位行列.Up; break;
                            case 1: src = team[i].単位行列.Up + team[i].単位行列.Right; break;
                            case 2: src = team[i].単位行列.Right; break;
                            case 3: src = team[i].単位行列.Down + team[i].単位行列.Right; break;
                            case 4: src = team[i].単位行列.Down; break;
                            case 5: src = team[i].単位行列.Down + team[i].単位行列.Left; break;
                            case 6: src = team[i].単位行列.Left; break;
                            case 7: src = team[i].単位行列.Up + team[i].単位行列.Left; break;
                        }

                        // When the nearest crowding neighbour is behind (angle over 90 degrees),
                        // 999 is passed to T_MoveV3; when it is ahead, 0 is passed.
                        if (分離距離rad > ang90)
                        {
                            preferred_velocity = 999.0f;
                        }
                        else
                        {
                            preferred_velocity = 0.0f;
                        }
                    }
                    else
                    {
                        // Without crowding, a chase target ahead gives 999 and one behind gives 0.
                        if (minExsistB)
                        {
                            if (角度rad_B > ang90)
                            {
                                preferred_velocity = 0.0f;
                            }
                            else
                            {
                                preferred_velocity = 999.0f;
                            }
                        }
                        else
                        {
                            // With no target, a same-type neighbour farther than Boids整列len gives
                            // 999 or 0 by the same front/back rule, and a closer one gives its own
                            // speed; if none was seen, preferred_velocity stays -1.
                            if (float.MaxValue != 同種距離min)
                            {
                                if (team[i].Boids整列len < 同種距離min)
                                {
                                    if (同種角度rad > ang90)
                                    {
                                        preferred_velocity = 0.0f;
                                    }
                                    else
                                    {
                                        preferred_velocity = 999.0f;
                                    }
                                }
                                else
                                {
                                    preferred_velocity = 同種速度;
                                }
                            }
                        }
                    }

                    // Averages the gathered positions and turns the offset into a unit direction;
                    // the zero check avoids normalising a zero vector.
                    if (i結合 != 0)
                    {
                        結合position /= i結合;
                        vec2 = 結合position - team[i].pos;
                        if (Vector3.Zero != vec2)
                        {
                            vec2.Normalize();
                        }
                    }

                    #endregion

                    // The final direction adds the scaled avoidance or default heading, the
                    // followed neighbour's Backward vector and the gathering direction; each term
                    // is zero when its case did not apply.
                    Vector3 vec = src * i周囲_r + 同種前 + vec2;
                    team[i].T_MoveV3(vec, preferred_velocity, m_c);
                }
                else
                {
                    // When nothing is seen, the boid is steered toward the origin with 0, the same
                    // as a boid outside the world sphere.
                    team[i].T_MovePosQ(Vector3.Zero, 0.0f, m_c);  // 中心へ戻れ
                }
            }

            return chgame_score;

        }

        /// <summary>
        /// ﾎﾞｲﾄﾞ移動
        /// </summary>
        /// <param name="team"></param>
        /// <param name="pos"></param>
        /// <param name="m_c"></param>
        public void Boids_move(BoidModel[] team, Vector3 pos, int m_c)
        {
            // Moves every boid that has HP toward pos with 999 and clears b衝突; unlike
            // Boids_8_Game, this skip does not depend on bGame.
            for (int i = 0; i < team.Length; i++)
            {
                if (0 >= team[i].m_HP) { continue; } // 体力 なし
                team[i].b衝突 = false;
                team[i].T_MovePosQ(pos, 999.0f, m_c);
            }
        }

        /// <summary>
        /// 最初から
        /// </summary>
        /// <param name="team"></param>
        public void Boids_NewGame(BoidModel[] team)
        {
            // Restores every boid's HP to m_HPmax, including boids at 0 or less, and calls 速度初期化
            // on each.
            for (int i = 0; i < team.Length; i++)
            {
                team[i].m_HP = team[i].m_HPmax;
                team[i].速度初期化();
            }
        }

        #endregion
    }
}
