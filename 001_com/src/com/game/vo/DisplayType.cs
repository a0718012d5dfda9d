using com.u3d.bases.display;

namespace com.game.vo
{
    /// <summary>Display kinds under the names the vos use: an npc person is the server's npc (its own id is the server's, its row is NpcId).</summary>
    public static class DisplayType
    {
        public const int NpcPerson = EntityType.ET_SERVER_NPC;
    }
}
