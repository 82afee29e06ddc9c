/*
 * Builds two boid meshes in code and draws them. The first is a two-colour icosahedron and the
 * second is a latitude-longitude sphere, coloured either with fixed colours or with colours the
 * caller passes in. Each Initialize method computes corner positions and writes one unindexed
 * triangle list. Every triangle gets its own three vertices and one normal from the base-class
 * helper NormalFromTriangle_法線設定, and the list is uploaded to a vertex buffer. Draw binds that
 * buffer and its declaration, then renders through the shared effect F_Game.BoidsEffect.effect, so
 * Initialize must run before the first Draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using torbelix;
namespace WindowsGame1
{
    /// <summary>
    /// Holds a fixed 60-vertex list of 20 faces. No vertex is shared between faces, so each face
    /// can carry its own flat normal and a single colour.
    /// </summary>
    class Boid20面体 : BoidModelTool
    {
       
        VertexDeclaration v宣言;
        /// <summary>
        /// CPU copy of the uploaded vertices, filled in face order, so entries 3k to 3k+2 belong to
        /// face k.
        /// </summary>
        VertexPositionNormalColor[] Vertices;
        VertexBuffer vバッファ;

        public Boid20面体()
        {
        }

        public void Initialize(GraphicsDeviceManager graphics,float r, Color C1, Color C2 )
        {
            // 20 faces × 3 unshared vertices = 60, and Draw's hard-coded primitive count of 20
            // depends on this.
            int 数 = 60;
            v宣言 = new VertexDeclaration(graphics.GraphicsDevice, VertexPositionNormalColor.VertexElements);
            vバッファ = new VertexBuffer(graphics.GraphicsDevice, typeof(VertexPositionNormalColor), 数, BufferUsage.WriteOnly);
            Vertices = new VertexPositionNormalColor[数];


            // φ ≈ 1.618 times r. The twelve points (0,±φr,±r), (±r,0,±φr) and (±φr,±r,0) are
            // icosahedron corners. With r = 1 every edge is 2 long, for example p0 to p4 gives 1 +
            // φ² + (φ−1)² = 4, and every corner lies √(1+φ²) ≈ 1.902 from the origin.
            float sq5_plus_1_over_2 = (float)((1.0 + Math.Sqrt(5.0)) / 2.0);
            sq5_plus_1_over_2 *= r;
            Vector3 p0 = new Vector3(0.0f, sq5_plus_1_over_2, r);

            Vector3 p2 = new Vector3(0.0f, sq5_plus_1_over_2, -r);

            Vector3 p1 = new Vector3(0.0f, -sq5_plus_1_over_2, r);

            Vector3 p3 = new Vector3(0.0f, -sq5_plus_1_over_2, -r);


            Vector3 p4 = new Vector3(r, 0.0f, sq5_plus_1_over_2);

            Vector3 p5 = new Vector3(r, 0.0f, -sq5_plus_1_over_2);

            Vector3 p6 = new Vector3(-r, 0.0f, sq5_plus_1_over_2);

            Vector3 p7 = new Vector3(-r, 0.0f, -sq5_plus_1_over_2);


            Vector3 p8 = new Vector3(sq5_plus_1_over_2, r, 0.0f);

            Vector3 p9 = new Vector3(sq5_plus_1_over_2, -r, 0.0f);

            Vector3 p10 = new Vector3(-sq5_plus_1_over_2, r, 0.0f);

            Vector3 p11 = new Vector3(-sq5_plus_1_over_2, -r, 0.0f);
            // The rotation about X by atan2(φ, 1) ≈ 58.3° has cos = 1/1.902 and sin = φ/1.902. It
            // sends p0 = (0, φr, r) to (0, 0, 1.902r) and p3 to (0, 0, −1.902r), so one pair of
            // opposite corners ends up on the Z axis.
            Matrix M = Matrix.Identity;

            

            //これでXYはみ出修正
            M = Matrix.CreateRotationX((float)Math.Atan2(sq5_plus_1_over_2, r));
            //回転して作ることでもうまくいく
          
            p0 = Vector3.Transform(p0, M);
            // Every corner gets the same matrix, so edge lengths and face shapes are kept and only
            // the orientation changes. All faces below must use the rotated points.
            p2 = Vector3.Transform(p2, M);
            p1 = Vector3.Transform(p1, M);
            p3 = Vector3.Transform(p3, M);

            p4 = Vector3.Transform(p4, M);
            p5 = Vector3.Transform(p5, M);
            p6 = Vector3.Transform(p6, M);
            p7 = Vector3.Transform(p7, M);

            p8 = Vector3.Transform(p8, M);
            p9 = Vector3.Transform(p9, M);
            p10 = Vector3.Transform(p10, M);
            p11 = Vector3.Transform(p11, M);

            // Write cursor into Vertices. Each face advances it by 3, and the 20 faces end it at
            // exactly 60.
            int i = 0;
            Vector3 n = Vector3.Zero;

            
            //三角1
            n = NormalFromTriangle_法線設定(p0, p6, p4);
            // The normal is computed once per face from its three corners in listed order and
            // stamped on all three vertices, which gives flat shading. The listed order is also
            // the winding the device sees when culling.
            Vertices[i++] = new VertexPositionNormalColor(p0, n, C1);
            Vertices[i++] = new VertexPositionNormalColor(p6, n, C1);
            Vertices[i++] = new VertexPositionNormalColor(p4, n, C1);
            


            //三角2
            n = NormalFromTriangle_法線設定(p0, p4, p8);
            Vertices[i++] = new VertexPositionNormalColor(p0, n, C1);
            Vertices[i++] = new VertexPositionNormalColor(p4, n, C1);
            Vertices[i++] = new VertexPositionNormalColor(p8, n, C1);
            


            //三角3
            n = NormalFromTriangle_法線設定(p0, p8, p2);
            Vertices[i++] = new VertexPositionNormalColor(p0, n, C1);
            Vertices[i++] = new VertexPositionNormalColor(p8, n, C1);
            Vertices[i++] = new VertexPositionNormalColor(p2, n, C1);
           
            


            //三角4
            n = NormalFromTriangle_法線設定(p0, p2, p10);
            Vertices[i++] = new VertexPositionNormalColor(p0, n, C1);
            Vertices[i++] = new VertexPositionNormalColor(p2, n, C1);
            Vertices[i++] = new VertexPositionNormalColor(p10, n, C1);
            

            //三角5
            n = NormalFromTriangle_法線設定(p0, p10, p6);
            Vertices[i++] = new VertexPositionNormalColor(p0, n, C1);
            Vertices[i++] = new VertexPositionNormalColor(p10, n, C1);
            Vertices[i++] = new VertexPositionNormalColor(p6, n, C1);
            

            //三角6
            n = NormalFromTriangle_法線設定(p3, p9, p1);
            // These five faces fan around p3, the corner rotated onto −Z, just as the first five
            // fan around p0.
            Vertices[i++] = new VertexPositionNormalColor(p3, n, C1);
            Vertices[i++] = new VertexPositionNormalColor(p9, n, C1);
            Vertices[i++] = new VertexPositionNormalColor(p1, n, C1);
            

            //三角7
            n = NormalFromTriangle_法線設定(p3, p1, p11);
            Vertices[i++] = new VertexPositionNormalColor(p3, n, C1);
            Vertices[i++] = new VertexPositionNormalColor(p1, n, C1);
            Vertices[i++] = new VertexPositionNormalColor(p11, n, C1);
           

            //三角8
            n = NormalFromTriangle_法線設定(p3, p11, p7);
            Vertices[i++] = new VertexPositionNormalColor(p3, n, C1);
            Vertices[i++] = new VertexPositionNormalColor(p11, n, C1);
            Vertices[i++] = new VertexPositionNormalColor(p7, n, C1);
            


            //三角11
            n = NormalFromTriangle_法線設定(p3, p7, p5);
            Vertices[i++] = new VertexPositionNormalColor(p3, n, C1);
            Vertices[i++] = new VertexPositionNormalColor(p7, n, C1);
            Vertices[i++] = new VertexPositionNormalColor(p5, n, C1);
            



            //三角19
            n = NormalFromTriangle_法線設定(p3, p5, p9);
            Vertices[i++] = new VertexPositionNormalColor(p3, n, C1);
            Vertices[i++] = new VertexPositionNormalColor(p5, n, C1);
            Vertices[i++] = new VertexPositionNormalColor(p9, n, C1);
            

            //三角20
            n = NormalFromTriangle_法線設定(p2, p5, p7);
            // The only C2 faces are this one and the next four. They chain around the loop p5, p7,
            // p11, p1, p9, and the other fifteen faces use C1.
            Vertices[i++] = new VertexPositionNormalColor(p2, n, C2);
            Vertices[i++] = new VertexPositionNormalColor(p5, n, C2);
            Vertices[i++] = new VertexPositionNormalColor(p7, n, C2);
            

            //三角12
            n = NormalFromTriangle_法線設定(p10, p7, p11);
            Vertices[i++] = new VertexPositionNormalColor(p10, n, C2);
            Vertices[i++] = new VertexPositionNormalColor(p7, n, C2);
            Vertices[i++] = new VertexPositionNormalColor(p11, n, C2);
            

            //三角9
            n = NormalFromTriangle_法線設定(p6, p11, p1);
            Vertices[i++] = new VertexPositionNormalColor(p6, n, C2);
            Vertices[i++] = new VertexPositionNormalColor(p11, n, C2);
            Vertices[i++] = new VertexPositionNormalColor(p1, n, C2);
            
        

            //三角17
            n = NormalFromTriangle_法線設定(p4, p1, p9);
            Vertices[i++] = new VertexPositionNormalColor(p4, n, C2);
            Vertices[i++] = new VertexPositionNormalColor(p1, n, C2);
            Vertices[i++] = new VertexPositionNormalColor(p9, n, C2);
           

            //三角10
            n = NormalFromTriangle_法線設定(p8, p9, p5);
            Vertices[i++] = new VertexPositionNormalColor(p8, n, C2);
            Vertices[i++] = new VertexPositionNormalColor(p9, n, C2);
            Vertices[i++] = new VertexPositionNormalColor(p5, n, C2);
            


            //三角13
            n = NormalFromTriangle_法線設定(p1, p4, p6);
            // The last five faces fill the gaps between the C2 faces and the fan around p0.
            Vertices[i++] = new VertexPositionNormalColor(p1, n, C1);
            Vertices[i++] = new VertexPositionNormalColor(p4, n, C1);
            Vertices[i++] = new VertexPositionNormalColor(p6, n, C1);
            

            //三角14
            n = NormalFromTriangle_法線設定(p9, p8, p4);
            Vertices[i++] = new VertexPositionNormalColor(p9, n, C1);
            Vertices[i++] = new VertexPositionNormalColor(p8, n, C1);
            Vertices[i++] = new VertexPositionNormalColor(p4, n, C1);
            


            //三角15
            n = NormalFromTriangle_法線設定(p5, p2, p8);
            Vertices[i++] = new VertexPositionNormalColor(p5, n, C1);
            Vertices[i++] = new VertexPositionNormalColor(p2, n, C1);
            Vertices[i++] = new VertexPositionNormalColor(p8, n, C1);
            

            //三角18
            n = NormalFromTriangle_法線設定(p7, p10, p2);
            Vertices[i++] = new VertexPositionNormalColor(p7, n, C1);
            Vertices[i++] = new VertexPositionNormalColor(p10, n, C1);
            Vertices[i++] = new VertexPositionNormalColor(p2, n, C1);
            

            //三角16
            n = NormalFromTriangle_法線設定(p11, p6, p10);
            Vertices[i++] = new VertexPositionNormalColor(p11, n, C1);
            Vertices[i++] = new VertexPositionNormalColor(p6, n, C1);
            Vertices[i++] = new VertexPositionNormalColor(p10, n, C1);
            

            // Uploads all 60 vertices. The buffer was made WriteOnly, so the Vertices array is the
            // readable copy.
            vバッファ.SetData(Vertices);
        }

        /// <summary>
        /// Sets no cull mode, so whatever the device currently has applies and each face's winding
        /// decides whether it shows.
        /// </summary>
        public void Draw(GraphicsDeviceManager graphics)
        {
            graphics.GraphicsDevice.VertexDeclaration = v宣言;
            // The stride is one VertexPositionNormalColor, which matches the declaration set
            // above.
            graphics.GraphicsDevice.Vertices[0].SetSource(vバッファ, 0, VertexPositionNormalColor.Size);

            // Uses the effect parameters as they stand at call time. Every pass of the current
            // technique redraws the whole mesh.
            F_Game.BoidsEffect.effect.Begin();


            foreach (var pass in F_Game.BoidsEffect.effect.CurrentTechnique.Passes)
            {
                pass.Begin();
                // 20 triangles starting at vertex 0 cover exactly the 60 vertices written by
                // Initialize.
                graphics.GraphicsDevice.DrawPrimitives(
                    PrimitiveType.TriangleList,
                    0,          // 開始頂点インデックス
                    20           // プリミティブの数
                  );
                pass.End();
            }  // 内部で使われているエフェクトも終了
            F_Game.BoidsEffect.effect.End();

        }

    }//────────<D_2っ球>─────────────────────────────────

    /// <summary>
    /// Sphere mesh built by Initialize or Initialize2. It keeps both the per-triangle list used for
    /// drawing and the shared corner positions that the face indices point into.
    /// </summary>
    class Boid色球 : BoidModelTool
    {
        VertexDeclaration decl_頂点宣言;
        VertexPositionNormalColor[] Vertices_頂点配列;
        VertexBuffer VB_頂点バッファ;
        /// <summary>
        /// Both Initialize methods set this to a sphere at the origin with the build radius.
        /// </summary>
        BoundingSphere 制限球;//オブジェクト同士が接触するか判定するとき、必要大きさを表す。

        /// <summary>
        /// Index 0 is one pole, then come 巻き数 rings of 分割数 points each, ring by ring, and the
        /// opposite pole is last.
        /// </summary>
        public Microsoft.Xna.Framework.Vector3[] oVertices_頂点配列;//姿勢を新しく作る関数で使う
        /// <summary>
        /// Stores three corner indices through Set and returns them as A, B and C. After
        /// initialization it holds only the last triangle written.
        /// </summary>
        public Face Faces_面; //姿勢を新しく作る関数で使う
        /// <summary>
        /// Starts at the field default of zero and is only ever incremented. It therefore equals
        /// 三角形数 after exactly one Initialize or Initialize2 call, and Draw uses it as the primitive
        /// count.
        /// </summary>
        public int face_面_Count; //三角形の数、面の数じゃないよ。

        public Boid色球()
        {
            //初期化すると重くなるので

        }

        public void Initialize(GraphicsDeviceManager graphics, int 円周, float 半径)//強い球
        {
            decl_頂点宣言 = new VertexDeclaration(graphics.GraphicsDevice, VertexPositionNormalColor.VertexElements);
            制限球 = new BoundingSphere(Vector3.Zero, 半径);


            int 分割数 = 円周;

            // Clamps the segment count to 4 to 1024, so 円周 = 2 gives 4 and 2000 gives 1024.
            if (円周 < 4) { 分割数 = 4; }
            if (円周 > 1024) { 分割数 = 1024; }
            // The latitude step equals the longitude step 2π/分割数, so 分割数/2 − 1 rings fit between
            // the poles. With 8 segments there are 3 rings at 45°, 90° and 135°, and the last ring
            // sits one step before the far pole.
            int 巻き数 = 分割数 / 2-1;
            //ここがミソ、三角形を何個作るか計算する。
            int 頂点数 = (巻き数 * 分割数) + 2;
            int 三角形数 = 巻き数 * 分割数 * 2;

            Vertices_頂点配列 = new VertexPositionNormalColor[三角形数 * 3];
            oVertices_頂点配列 = new Vector3[頂点数];

            int i, j, c, d, e;
            int 計数 = 0;
            float px, py, pz, sx, cx, rad;
            float 巻き角度_radian = (float)Math.PI * 2 / 分割数;
            float theta = 巻き角度_radian;
            float radian_y = 0;

            int 頂点 = 0;
            Color col = Color.Red;
            // Pole on +Z at index 0.
            oVertices_頂点配列[計数]= new Vector3(0, 0, 1 * 半径);
            計数++;

            rad = 巻き角度_radian; //辺の長さの合計÷2を足して三角錐を作ったのと同じ効果
            // Ring j lies at polar angle j steps from +Z. z is cos of that angle, the ring radius
            // is its sin, and the points go around from angle 0 in steps of theta.
            for (j = 1; j <= 巻き数; j++)
            {
                pz = (float)Math.Cos(rad);
                sx = (float)Math.Sin(rad);
                cx = radian_y;
                for (i = 0; i < 分割数; i++)
                {
                    px = (float)Math.Cos(cx) * sx;
                    py = (float)Math.Sin(cx) * sx;


                    oVertices_頂点配列[計数] = new Vector3(px * 半径, py * 半径, pz * 半径);
                    cx += theta;//横移動量
                    計数++;
                }
                rad += 巻き角度_radian; //縦移動量
            }
            // The far pole takes the last slot, index 頂点数 − 1, so 計数 ends at exactly 頂点数.
            oVertices_頂点配列[計数] = new Vector3(0, 0, -1 * 半径);
            計数++;

            Vector3 VaVector_spin軸;

            // Top fan of triangles (0, i, i+1), where the last one wraps to (0, 分割数, 1). Colours
            // alternate between blue and white by the parity of i.
            for (i = 1; i <= 分割数; i++)
            {
                c = (i == 分割数) ? 1 : i + 1;
                Faces_面.Set(0, i, c);  // 反時計回りになるように指定

                VaVector_spin軸 = NormalFromTriangle_法線設定(oVertices_頂点配列[Faces_面.A], oVertices_頂点配列[Faces_面.B], oVertices_頂点配列[Faces_面.C]);
                col = Color.Blue;
                if ((i % 2) == 0) { col = Color.White; }

                Vertices_頂点配列[頂点++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.A],  VaVector_spin軸, col);
                Vertices_頂点配列[頂点++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.B],  VaVector_spin軸, col);
                Vertices_頂点配列[頂点++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.C],  VaVector_spin軸, col);
                face_面_Count++;
            }


            // Ring i starts at index c. The loop joins ring i to ring i+1 and runs zero times when
            // 分割数 is 4, which leaves only the two caps.
            for (i = 1; i < 巻き数; i++)
            {
                c = (i - 1) * 分割数 + 1;
                for (j = 0; j < 分割数; j++)
                {

                    d = c + j;
                    // e is the same column on the next ring. f and g are the next column on each
                    // ring, wrapping at the seam. Example with 8 segments, ring 1, j = 7: d = 8, e
                    // = 16, f = 9, g = 1.
                    e = d + 分割数;
                    {

                        int f = ((j == (分割数 - 1))) ? (c + 分割数) : e + 1;
                        int g = ((j == (分割数 - 1))) ? c : d + 1;
                        // Each quad d, e, f, g is split into (d, e, f) and (d, f, g).
                        Faces_面.Set(d, e, f);

                        VaVector_spin軸 = NormalFromTriangle_法線設定(oVertices_頂点配列[Faces_面.A], oVertices_頂点配列[Faces_面.B], oVertices_頂点配列[Faces_面.C]);
                        col = Color.White;

                        Vertices_頂点配列[頂点++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.A],  VaVector_spin軸, col);
                        Vertices_頂点配列[頂点++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.B],  VaVector_spin軸, col);
                        Vertices_頂点配列[頂点++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.C],  VaVector_spin軸, col);
                        face_面_Count++;

                        Faces_面.Set(d, f, g);

                       VaVector_spin軸 = NormalFromTriangle_法線設定(oVertices_頂点配列[Faces_面.A], oVertices_頂点配列[Faces_面.B], oVertices_頂点配列[Faces_面.C]);
                        // Integer division picks the marked band. With 16 segments 巻き数 = 7 and 7/2
                        // = 3, so the red quads join ring 3 to ring 4, and ring 4 lies at 90°.
                        if (((巻き数 / 2) == i))
                        {
                            col = Color.Red;
                        }
                        else { col = Color.Gray; }


                        Vertices_頂点配列[頂点++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.A],  VaVector_spin軸, col);
                        Vertices_頂点配列[頂点++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.B],  VaVector_spin軸, col);
                        Vertices_頂点配列[頂点++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.C],  VaVector_spin軸, col);
                        face_面_Count++;

                    }
                }
            }
            // 計数 is reused as the far pole's index, and c is the first index of the last ring.
            // With 8 segments these are 25 and 17.
            計数 = 頂点数 - 1; c = ((巻き数 - 1) * 分割数) + 1;
            for (i = 0; i < 分割数; i++)
            {
                e = i + c;
                d = ((i == (分割数 - 1))) ? c : e + 1;
                // Lists the next corner before the current one, the reverse of the top fan, so
                // both caps wind the same way when each is viewed from outside. The last triangle
                // wraps to (pole, c, c + 分割数 − 1).
                Faces_面.Set(計数, d, e);

                VaVector_spin軸 = NormalFromTriangle_法線設定(oVertices_頂点配列[Faces_面.A], oVertices_頂点配列[Faces_面.B], oVertices_頂点配列[Faces_面.C]);
                col = Color.Green;
                // The parity is offset from the top cap, so the green faces fall on even i here.
                if ((i % 2) == 1) { col = Color.White; }

                Vertices_頂点配列[頂点++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.A],  VaVector_spin軸, col);
                Vertices_頂点配列[頂点++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.B],  VaVector_spin軸, col);
                Vertices_頂点配列[頂点++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.C],  VaVector_spin軸, col);
                face_面_Count++;
            }

            // This constructor takes the size in bytes: one vertex size times the 三角形数 × 3 list
            // entries.
            VB_頂点バッファ = new VertexBuffer(graphics.GraphicsDevice,
                VertexPositionNormalColor.Size * Vertices_頂点配列.Length,  // 配置バッファのサイズ = １頂点のサイズ × 頂点数
                                                                           // 作ると作らないは重さに関係してくる VertexBuffer.GetData() を使わなければ、宣言不要。
                BufferUsage.None);

            VB_頂点バッファ.SetData(Vertices_頂点配列);  // 用意した頂点情報を VertexBufferに渡す。位置 法線 色 テクスチャ座標


        }

        /// <summary>
        /// Same layout, counts and face order as Initialize, but with the poles on ±Y. Colours come
        /// from the caller: Col本体 for the top fan, Col後方 for the bottom fan, and a white/gray
        /// checkerboard between them.
        /// </summary>
        public void Initialize2(GraphicsDeviceManager graphics, int 円周, float 半径, Color Col本体, Color Col後方, Color Col赤道)
        {
            decl_頂点宣言 = new VertexDeclaration(graphics.GraphicsDevice, VertexPositionNormalColor.VertexElements);
            制限球 = new BoundingSphere(Vector3.Zero, 半径);


            int 分割数 = 円周;
            Vector3 VaVector_spin軸;

            if (円周 < 4) { 分割数 = 4; }
            if (円周 > 1024) { 分割数 = 1024; }
            int 巻き数 = 分割数 / 2 - 1;
            //ここがミソ、三角形を何個作るか計算する。
            int 頂点数 = (巻き数 * 分割数) + 2;
            int 三角形数 = 巻き数 * 分割数 * 2;

            Vertices_頂点配列 = new VertexPositionNormalColor[三角形数 * 3];
            oVertices_頂点配列 = new Vector3[頂点数];

            int i, j, c, d, e;
            int 計数 = 0;
            float px, py, pz, sx, cx, rad;
            float 巻き角度_radian = (float)Math.PI * 2 / 分割数;
            float theta = 巻き角度_radian;
            float radian_y = 0;

            int 頂点 = 0;
            Color col = Color.Red;
            // Pole on +Y at index 0.
            oVertices_頂点配列[計数] = new Vector3(0, 1 * 半径, 0);
            計数++;

            rad = 巻き角度_radian; //辺の長さの合計÷2を足して三角錐を作ったのと同じ効果
            for (j = 1; j <= 巻き数; j++)
            {
                // y takes the cos of the polar angle, and the ring runs around in the XZ plane.
                py = (float)Math.Cos(rad);
                sx = (float)Math.Sin(rad);
                cx = radian_y;
                for (i = 0; i < 分割数; i++)
                {
                    px = (float)Math.Cos(cx) * sx;
                    pz = (float)Math.Sin(cx) * sx;


                    oVertices_頂点配列[計数] = new Vector3(px * 半径, py * 半径, pz * 半径);
                    cx += theta;//横移動量
                    計数++;
                }
                rad += 巻き角度_radian; //縦移動量
            }
            oVertices_頂点配列[計数] = new Vector3(0, -1 * 半径, 0);
            計数++;

            for (i = 1; i <= 分割数; i++)
            {
                c = (i == 分割数) ? 1 : i + 1;
                Faces_面.Set(0, i, c);  // 反時計回りになるように指定

                VaVector_spin軸 = NormalFromTriangle_法線設定(oVertices_頂点配列[Faces_面.A], oVertices_頂点配列[Faces_面.B], oVertices_頂点配列[Faces_面.C]);
                col = Col本体;

                Vertices_頂点配列[頂点++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.A],  VaVector_spin軸, col);
                Vertices_頂点配列[頂点++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.B],  VaVector_spin軸, col);
                Vertices_頂点配列[頂点++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.C],  VaVector_spin軸, col);
                face_面_Count++;
            }


            for (i = 1; i < 巻き数; i++)
            {
                c = (i - 1) * 分割数 + 1;
                for (j = 0; j < 分割数; j++)
                {
                    // One colour covers both triangles of a quad, chosen by the parities of ring i
                    // and column j. Odd rings give white odd columns and gray even ones, and even
                    // rings swap that, which makes a checkerboard. On ring 巻き数/2 the odd columns
                    // take Col赤道 instead.
                    if ((i % 2) == 1)
                    {
                        if ((j % 2) == 1)
                        {
                            col = Color.White;
                            if (((巻き数 / 2) == i))
                            {
                                col = Col赤道;
                            }
                        }
                        else
                        {
                            col = Color.Gray;
                        }
                    }
                    else
                    {
                        if ((j % 2) == 1)
                        {
                            col = Color.Gray;
                            if (((巻き数 / 2) == i))
                            {
                                col = Col赤道;
                            }
                        }
                        else
                        {
                            col = Color.White;
                        }

                    }

                    d = c + j;
                    e = d + 分割数;
                    {

                        int f = ((j == (分割数 - 1))) ? (c + 分割数) : e + 1;
                        int g = ((j == (分割数 - 1))) ? c : d + 1;
                        Faces_面.Set(d, e, f);
                        VaVector_spin軸 = NormalFromTriangle_法線設定(oVertices_頂点配列[Faces_面.A], oVertices_頂点配列[Faces_面.B], oVertices_頂点配列[Faces_面.C]);

                        Vertices_頂点配列[頂点++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.A],  VaVector_spin軸, col);
                        Vertices_頂点配列[頂点++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.B],  VaVector_spin軸, col);
                        Vertices_頂点配列[頂点++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.C],  VaVector_spin軸, col);
                        face_面_Count++;

                        Faces_面.Set(d, f, g);
                        VaVector_spin軸 = NormalFromTriangle_法線設定(oVertices_頂点配列[Faces_面.A], oVertices_頂点配列[Faces_面.B], oVertices_頂点配列[Faces_面.C]);

                        Vertices_頂点配列[頂点++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.A],  VaVector_spin軸, col);
                        Vertices_頂点配列[頂点++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.B],  VaVector_spin軸, col);
                        Vertices_頂点配列[頂点++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.C],  VaVector_spin軸, col);
                        face_面_Count++;
                    }
                }
            }
            // Same far-pole fan as in Initialize, using the last ring that starts at c.
            計数 = 頂点数 - 1; c = ((巻き数 - 1) * 分割数) + 1;
            for (i = 0; i < 分割数; i++)
            {
                e = i + c;
                d = ((i == (分割数 - 1))) ? c : e + 1;
                Faces_面.Set(計数, d, e);

                VaVector_spin軸 = NormalFromTriangle_法線設定(oVertices_頂点配列[Faces_面.A], oVertices_頂点配列[Faces_面.B], oVertices_頂点配列[Faces_面.C]);
                // Every bottom-fan triangle gets the single colour Col後方.
                col = Col後方;

                Vertices_頂点配列[頂点++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.A],  VaVector_spin軸, col);
                Vertices_頂点配列[頂点++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.B],  VaVector_spin軸, col);
                Vertices_頂点配列[頂点++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.C],  VaVector_spin軸, col);
                face_面_Count++;
            }

            VB_頂点バッファ = new VertexBuffer(graphics.GraphicsDevice,
                VertexPositionNormalColor.Size * Vertices_頂点配列.Length,  // 配置バッファのサイズ = １頂点のサイズ × 頂点数
                                                                           // 作ると作らないは重さに関係してくる VertexBuffer.GetData() を使わなければ、宣言不要。
                BufferUsage.None);

            VB_頂点バッファ.SetData(Vertices_頂点配列);  // 用意した頂点情報を VertexBufferに渡す。位置 法線 色 テクスチャ座標


        }

        /// <summary>
        /// Turns culling off so every triangle shows regardless of its winding. Afterwards it sets
        /// CullClockwiseFace, not whatever mode the device had before.
        /// </summary>
        public void Draw(GraphicsDeviceManager graphics)
        {
            graphics.GraphicsDevice.RenderState.CullMode = CullMode.None;

            graphics.GraphicsDevice.VertexDeclaration = decl_頂点宣言;
            graphics.GraphicsDevice.Vertices[0].SetSource(VB_頂点バッファ, 0, VertexPositionNormalColor.Size);

            F_Game.BoidsEffect.effect.Begin();


            foreach (var pass in F_Game.BoidsEffect.effect.CurrentTechnique.Passes)
            {
                pass.Begin();
                graphics.GraphicsDevice.DrawPrimitives(
                    PrimitiveType.TriangleList,
                    0,          // 開始頂点インデックス
                    face_面_Count           // プリミティブの数
                  );
                pass.End();
            }  // 内部で使われているエフェクトも終了
            F_Game.BoidsEffect.effect.End();

            graphics.GraphicsDevice.RenderState.CullMode = CullMode.CullClockwiseFace;
        }

    }//────────<D_2っ球>─────────────────────────────────
}
