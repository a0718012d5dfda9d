namespace com.u3d.bases.task
{
    /// <summary>A piece of work handed to a TaskCallback when it is done.</summary>
    public class Task
    {
    }
}
