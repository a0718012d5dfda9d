/*
 * Contract for objects that fill themselves from one XMLNode.
 */
namespace Com.Game.Module.Story
{
	public interface IParseNode
	{
		void ParseNode(XMLNode node);
	}
}
