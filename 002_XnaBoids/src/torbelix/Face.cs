/*
 * A triangle of three vertex indices; Set stores them as a, c, b, reversing the given order.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace torbelix
{
	public struct Face
	{
		public void Set(int a, int b, int c)
		{
			A = a;		B = c;		C = b;
		}
		public int A;
		public int B;
		public int C;
	}
}
