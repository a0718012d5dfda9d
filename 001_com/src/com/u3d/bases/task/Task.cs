namespace com.u3d.bases.task
{
    public class Task
    {
    }
}
