namespace Telbevex.SpriteDeformerTools
{
	/// <summary>
	/// An edge of the deformed sprite's mesh.
	/// </summary>
	public class Edge
	{
	}
}
