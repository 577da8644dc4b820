using UnityEngine;

namespace Telbevex.SpriteDeformerTools
{
	/// <summary>
	/// Helper class for working with <see cref="Edge"/>
	/// </summary>
	public class EdgeDivider
	{
		/// <summary>
		/// Splitting point position
		/// </summary>
		public Vector2 position;
		/// <summary>
		/// Edge that should be splitted
		/// </summary>
		public Edge edge;
		
		
		/// <summary>
		/// A parameterless constructor, usable when the fields are set afterwards.
		/// </summary>
		public EdgeDivider() {}

		/// <summary>
		/// New helper for edge division 
		/// </summary>
		/// <param name="position">Position of the sliting point </param>
		/// <param name="edge">Edge that should be splitted</param>
		public EdgeDivider(Vector2 position, Edge edge)
		{
			this.position = position;
			this.edge = edge;
		}
	}
}
