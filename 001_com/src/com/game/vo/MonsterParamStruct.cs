/*
 * Parameter object carrying a single monster id and no behaviour.
 */
namespace com.game.vo
{
    public class MonsterParamStruct
    {
        public uint MonsterId;
    }
}
