// Stand-in for XNA Framework 3.1 (not the real library): a plain renderer.
// Clear fills the window's back buffer, SpriteBatch draws textures and strings with
// System.Drawing, and the 3D calls (vertex buffers, effects, DrawPrimitives) draw nothing.
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using D = System.Drawing;

namespace Microsoft.Xna.Framework.Graphics
{
    public struct Color
    {
        public uint PackedValue { get; set; }   // 0xAARRGGBB

        public Color(byte r, byte g, byte b) : this() { PackedValue = 0xFF000000u | ((uint)r << 16) | ((uint)g << 8) | b; }
        public Color(Vector4 v) : this()
        {
            PackedValue = ((uint)Byte(v.W) << 24) | ((uint)Byte(v.X) << 16) | ((uint)Byte(v.Y) << 8) | Byte(v.Z);
        }
        static byte Byte(float f) { return (byte)Math.Round(Math.Max(0f, Math.Min(1f, f)) * 255f); }
        internal Color(D.Color c) : this() { PackedValue = (uint)c.ToArgb(); }
        internal D.Color ToDrawing() { return D.Color.FromArgb((int)PackedValue); }

        public byte A { get { return (byte)(PackedValue >> 24); } }
        public byte R { get { return (byte)(PackedValue >> 16); } }
        public byte G { get { return (byte)(PackedValue >> 8); } }
        public byte B { get { return (byte)PackedValue; } }
        public Vector4 ToVector4() { return new Vector4(R / 255f, G / 255f, B / 255f, A / 255f); }

        public static Color Black { get { return new Color(D.Color.Black); } }
        public static Color Blue { get { return new Color(D.Color.Blue); } }
        public static Color CornflowerBlue { get { return new Color(D.Color.CornflowerBlue); } }
        public static Color Crimson { get { return new Color(D.Color.Crimson); } }
        public static Color DarkGreen { get { return new Color(D.Color.DarkGreen); } }
        public static Color DarkSlateBlue { get { return new Color(D.Color.DarkSlateBlue); } }
        public static Color Gold { get { return new Color(D.Color.Gold); } }
        public static Color Gray { get { return new Color(D.Color.Gray); } }
        public static Color Green { get { return new Color(D.Color.Green); } }
        public static Color LightCoral { get { return new Color(D.Color.LightCoral); } }
        public static Color LightGreen { get { return new Color(D.Color.LightGreen); } }
        public static Color Lime { get { return new Color(D.Color.Lime); } }
        public static Color Orange { get { return new Color(D.Color.Orange); } }
        public static Color PaleTurquoise { get { return new Color(D.Color.PaleTurquoise); } }
        public static Color Red { get { return new Color(D.Color.Red); } }
        public static Color SteelBlue { get { return new Color(D.Color.SteelBlue); } }
        public static Color Wheat { get { return new Color(D.Color.Wheat); } }
        public static Color White { get { return new Color(D.Color.White); } }
        public static Color WhiteSmoke { get { return new Color(D.Color.WhiteSmoke); } }
        public static Color Yellow { get { return new Color(D.Color.Yellow); } }
    }

    public enum CullMode { None, CullClockwiseFace }
    public enum PrimitiveType { LineList = 2, LineStrip, TriangleList }
    public enum BufferUsage { None, WriteOnly }
    public enum VertexElementFormat { Vector3 = 2, Color = 4 }
    public enum VertexElementMethod { Default }
    public enum VertexElementUsage { Position, Normal, Color }

    public struct VertexElement
    {
        public VertexElement(short stream, short offset, VertexElementFormat format, VertexElementMethod method, VertexElementUsage usage, byte usageIndex) { }
    }

    public struct VertexPositionColor
    {
        public Vector3 Position;
        public Color Color;
        public const int SizeInBytes = 16;
        public static readonly VertexElement[] VertexElements =
        {
            new VertexElement(0, 0, VertexElementFormat.Vector3, VertexElementMethod.Default, VertexElementUsage.Position, 0),
            new VertexElement(0, 12, VertexElementFormat.Color, VertexElementMethod.Default, VertexElementUsage.Color, 0)
        };
    }

    public class VertexDeclaration
    {
        public VertexDeclaration(GraphicsDevice device, VertexElement[] elements) { }
    }

    public class VertexBuffer
    {
        public VertexBuffer(GraphicsDevice device, Type vertexType, int count, BufferUsage usage) { }
        public VertexBuffer(GraphicsDevice device, int sizeInBytes, BufferUsage usage) { }
        /// <summary>
        /// Keeps nothing from data, where XNA copies the vertices into the buffer.
        /// </summary>
        public void SetData<T>(T[] data) where T : struct { }
    }

    public class VertexStream
    {
        public void SetSource(VertexBuffer buffer, int offset, int stride) { }
    }

    public class RenderState
    {
        public CullMode CullMode { get; set; }
        public bool DepthBufferEnable { get; set; }
        public bool AlphaBlendEnable { get; set; }
        public bool AlphaTestEnable { get; set; }
    }

    public struct Viewport
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;
        public float MinDepth;
        public float MaxDepth;

        /// <summary>Screen point (pixels, depth 0..1) back to the space that world*view*projection maps from.</summary>
        public Vector3 Unproject(Vector3 source, Matrix projection, Matrix view, Matrix world)
        {
            Matrix inv = Matrix.Invert(world * view * projection);
            float x = (source.X - X) / Width * 2f - 1f;
            float y = 1f - (source.Y - Y) / Height * 2f;
            float z = (source.Z - MinDepth) / (MaxDepth - MinDepth);
            Vector3 p = Vector3.Transform(new Vector3(x, y, z), inv);
            float w = x * inv.M14 + y * inv.M24 + z * inv.M34 + inv.M44;
            return p / w;
        }
    }

    public class GraphicsDevice : IDisposable
    {
        internal D.Bitmap BackBuffer;
        internal D.Graphics Canvas;

        internal GraphicsDevice(int width, int height) { Resize(width, height); }

        internal void Resize(int width, int height)
        {
            width = Math.Max(1, width);
            height = Math.Max(1, height);
            if (Canvas != null) { Canvas.Dispose(); BackBuffer.Dispose(); }
            BackBuffer = new D.Bitmap(width, height);
            Canvas = D.Graphics.FromImage(BackBuffer);
            Canvas.TextRenderingHint = D.Text.TextRenderingHint.AntiAlias;
            Viewport = new Viewport { Width = width, Height = height, MaxDepth = 1f };
        }

        /// <summary>
        /// Set only by Resize here; XNA's GraphicsDevice.Viewport can also be set by the game.
        /// </summary>
        public Viewport Viewport { get; private set; }
        public RenderState RenderState { get; } = new RenderState();
        public VertexDeclaration VertexDeclaration { get; set; }
        public VertexStream[] Vertices { get; } = { new VertexStream() };

        public void Clear(Color color) { Canvas.Clear(color.ToDrawing()); }
        public void DrawPrimitives(PrimitiveType type, int startVertex, int primitiveCount) { }

        public void Dispose() { Canvas.Dispose(); BackBuffer.Dispose(); }
    }

    public class Texture2D
    {
        internal readonly D.Bitmap Bitmap;
        internal Texture2D(D.Bitmap bitmap) { Bitmap = bitmap; }
        public int Width { get { return Bitmap.Width; } }
        public int Height { get { return Bitmap.Height; } }
    }

    public class SpriteFont
    {
        internal readonly D.Font Font;
        internal SpriteFont(D.Font font) { Font = font; }
    }

    public class SpriteBatch
    {
        readonly GraphicsDevice device;
        public SpriteBatch(GraphicsDevice graphicsDevice) { device = graphicsDevice; }
        /// <summary>
        /// Begin and End do nothing, and Draw and DrawString paint straight onto the back buffer;
        /// XNA by default queues sprites until End and throws InvalidOperationException for a draw
        /// outside Begin and End.
        /// </summary>
        public void Begin() { }
        public void End() { }

        /// <summary>Draws the texture at its size, each channel multiplied by the tint, as XNA does.</summary>
        public void Draw(Texture2D texture, Vector2 position, Color color)
        {
            Vector4 t = color.ToVector4();
            ImageAttributes tint = new ImageAttributes();
            tint.SetColorMatrix(new ColorMatrix(new[]
            {
                new[] { t.X, 0, 0, 0, 0 }, new[] { 0, t.Y, 0, 0, 0 }, new[] { 0, 0, t.Z, 0, 0 },
                new[] { 0, 0, 0, t.W, 0 }, new[] { 0f, 0, 0, 0, 1 }
            }));
            device.Canvas.DrawImage(texture.Bitmap, new D.Rectangle((int)position.X, (int)position.Y, texture.Width, texture.Height),
                0, 0, texture.Width, texture.Height, D.GraphicsUnit.Pixel, tint);
        }

        public void DrawString(SpriteFont font, string text, Vector2 position, Color color)
        {
            using (D.SolidBrush brush = new D.SolidBrush(color.ToDrawing()))
            {
                device.Canvas.DrawString(text, font.Font, brush, position.X, position.Y);
            }
        }
    }

    public class EffectParameter
    {
        internal object Value;
        public void SetValue(Matrix value) { Value = value; }
        public void SetValue(Vector4 value) { Value = value; }
        public void SetValue(float value) { Value = value; }
    }

    public class EffectPass
    {
        public void Begin() { }
        public void End() { }
    }

    public class EffectTechnique
    {
        internal EffectTechnique(int passes)
        {
            for (int i = 0; i < passes; i++) Passes.Add(new EffectPass());
        }
        public List<EffectPass> Passes { get; } = new List<EffectPass>();
    }

    /// <summary>A name lookup that gives null for an unknown name, as XNA's effect collections do.</summary>
    public class EffectCollection<T> where T : class
    {
        internal readonly Dictionary<string, T> Items = new Dictionary<string, T>();
        public T this[string name] { get { T item; Items.TryGetValue(name, out item); return item; } }
    }

    /// <summary>An effect read from .fx source: its techniques (with their passes) and its global parameters.</summary>
    public class Effect
    {
        internal Effect(string source)
        {
            // Only declarations of these scalar, vector, matrix, int and bool types that start a
            // line become parameters, so a texture, sampler, array or indented declaration is
            // missing and the indexer gives null for it, where XNA lists the compiled effect's
            // parameters.
            foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(source,
                @"^(?:uniform\s+|shared\s+)?(?:float|float2|float3|float4|float4x4|float3x3|int|bool)\s+(\w+)\s*(?::\s*\w+\s*)?(?:=[^;]*)?;",
                System.Text.RegularExpressions.RegexOptions.Multiline))
            {
                Parameters.Items[m.Groups[1].Value] = new EffectParameter();
            }
            string[] parts = System.Text.RegularExpressions.Regex.Split(source, @"\btechnique\s+");
            for (int i = 1; i < parts.Length; i++)
            {
                string name = System.Text.RegularExpressions.Regex.Match(parts[i], @"^\w+").Value;
                int passes = System.Text.RegularExpressions.Regex.Matches(parts[i], @"\bpass\s+\w+").Count;
                Techniques.Items[name] = new EffectTechnique(passes);
            }
        }
        public EffectCollection<EffectParameter> Parameters { get; } = new EffectCollection<EffectParameter>();
        public EffectCollection<EffectTechnique> Techniques { get; } = new EffectCollection<EffectTechnique>();
        /// <summary>
        /// Null until the game sets it, where XNA starts it at the effect's first technique.
        /// </summary>
        public EffectTechnique CurrentTechnique { get; set; }
        public void Begin() { }
        public void End() { }
    }
}
