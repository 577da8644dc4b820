// Stand-in for the sprite-deformer tools package's Edge, whose EdgeDivider and EdgeSerialization
// are in src/: empty, because nothing uses a member of it.
namespace Telbevex.SpriteDeformerTools
{
	/// <summary>
	/// An edge of the deformed sprite's mesh.
	/// </summary>
	public class Edge
	{
	}
}
