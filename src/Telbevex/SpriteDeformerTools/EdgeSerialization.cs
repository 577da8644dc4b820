using System;

namespace Telbevex.SpriteDeformerTools
{
	/// <summary>
	/// Helper class for saving and loading edges serialized mesh
	/// </summary>
	[Serializable]
	public class EdgeSerialization
	{
		public int point1Index;
		public int point2index;

		/// <summary>
		/// Stores the edge as indices of its two points, for saving and loading.
		/// </summary>
		public EdgeSerialization(int p1, int p2)
		{
			point1Index = p1;
			point2index = p2;
		}
	}
}
