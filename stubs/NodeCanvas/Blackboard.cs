// Stand-in for ParadoxNotion's NodeCanvas API, written for this project: the graph's blackboard, plain;
// the host sets the tasks' parameters itself.
namespace NodeCanvas.Framework
{
    public class Blackboard
    {
    }
}
