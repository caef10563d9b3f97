// Stand-in for ParadoxNotion's NodeCanvas API, written for this project: what running a task gives back.
namespace NodeCanvas.Framework
{
    public enum Status
    {
        Failure = 0,
        Success = 1,
        Running = 2,
        Resting = 3,
    }
}
