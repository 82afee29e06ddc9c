/*
 * Per-vertex position, normal and color, with a matching vertex declaration and byte stride for
 * XNA vertex buffers.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace torbelix
{
	/// <summary>
	/// Custom vertex structure for position, normal and color.
	/// </summary>
    public struct VertexPositionNormalColor
	{
		public Vector3 Position;
		public Vector3 Normal;
        public Color Color;
		/// <summary>
		/// Offsets follow the field order: Position at byte 0, Normal at 12 and Color at 24, all in
		/// stream 0.
		/// </summary>
		public static readonly VertexElement[] VertexElements = new VertexElement[]
		{
            new VertexElement(0, 0, VertexElementFormat.Vector3, VertexElementMethod.Default,VertexElementUsage.Position, 0),
            new VertexElement( 0, sizeof(float) * 3, VertexElementFormat.Vector3, VertexElementMethod.Default, VertexElementUsage.Normal, 0 ),
            new VertexElement( 0, sizeof(float) * 3 * 2, VertexElementFormat.Color, VertexElementMethod.Default, VertexElementUsage.Color, 0 )
		};
        /// <summary>
        /// Two Vector3 values take 24 bytes and a packed Color takes 4 more, giving a stride of 28.
        /// </summary>
        public static readonly int Size = sizeof(float) * 3 * 2 + 4;

        public VertexPositionNormalColor(Vector3 position, Vector3 normal, Color color)
        {
            Position = position;
            Normal = normal;
            Color = color;
        }

	}
}
