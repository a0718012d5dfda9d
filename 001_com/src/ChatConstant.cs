/*
 * Holds string constants for chat text: dollar-delimited tokens such as $int$ and $goods$, and
 * plain link identifiers such as roleName and findPath. All are compile-time constants, so any
 * assembly that uses them copies the values in at build time.
 */
using XLua;
[Hotfix(HotfixFlag.Stateless)]
public class ChatConstant
{

    public const string intTag = "$int$";

    public const string colorintTag = "$colorint$";

    public const string stringTag = "$string$";

    public const string roleTag = "$role$";

    public const string role_none_color = "$role_none_color$";

    public const string goodsTag = "$goods$";

    /// <summary>
    /// The field name and its value differ; the token text is "$goods_num$".
    /// </summary>
    public const string goodsListTag = "$goods_num$";

    public const string monsterTag = "$mon$";

    public const string polishTag = "$polish$";

    public const string colorTag = "$color$";

    public const string findPathTag = "$findPath$";
    /// <summary>
    /// Follows the same dollar-delimited pattern as the tags above, though its name has no Tag
    /// suffix.
    /// </summary>
    public const string skill = "$skill$";


    public const string LINK_TAG_ROLE = "roleName";

    public const string LINK_TAG_SILK_ROAD = "silk_roads";

    public const string LINK_TAG_GUILD_HIRING = "guild_hiring";

    public const string LINK_TAG_LOVE_VIEW = "love_view";

    public const string LINK_TAG_FINDPATH = "findPath";

    /// <summary>
    /// Unlike most link tags here, the value is the constant's own name.
    /// </summary>
    public const string LINK_TAG_CONVOY_HELP = "LINK_TAG_CONVOY_HELP";

    public const string LINK_TAG_ZONEMOMENT = "ZoneMoment";

    //聊天PK邀请
    public const string LINK_TAG_PKINVITE = "pk_invite";
    public const string LINK_TAG_OPENVIEW = "openview";

    public const string LINK_TAG_EQUIPT = "showEquipt";
    public const string LINK_TAG_ITEM = "SHOWITEM";

    public const string SURPRISE_TAG_HEFL = "surprise_chest";

    public const string LINK_TAG_RED_PACKET_REPLAY = "LINK_TAG_RED_PACKET_REPLAY";

}
