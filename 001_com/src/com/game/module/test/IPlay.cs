namespace com.game.module.test
{
    public interface IPlay
    {
    }
}
