// Stand-in for ParadoxNotion's NodeCanvas API, written for this project: a task parameter. It holds its
// value; the host sets it as a graph's blackboard would.
namespace NodeCanvas.Framework
{
    public abstract class BBParameter
    {
        /// <summary>
        /// True once a value has been given to the parameter.
        /// </summary>
        public bool isDefined { get; protected set; }
    }

    public class BBParameter<T> : BBParameter
    {
        private T content;

        public BBParameter() { }

        public BBParameter(T value)
        {
            this.value = value;
        }

        public T value
        {
            get => content;
            set
            {
                content = value;
                isDefined = true;
            }
        }

        /// <summary>
        /// True when no value was given or the value is null.
        /// </summary>
        public bool isNoneOrNull => !isDefined || content == null;

        public static implicit operator BBParameter<T>(T value) => new BBParameter<T>(value);

        public override string ToString() => isDefined ? content?.ToString() ?? "null" : "NONE";
    }
}
