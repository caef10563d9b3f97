// Stand-in for ParadoxNotion's NodeCanvas API, written for this project: the editor attributes the
// tasks carry, plain; Name also names the task.
using System;

namespace ParadoxNotion.Design
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CategoryAttribute : Attribute
    {
        public readonly string category;
        public CategoryAttribute(string category) { this.category = category; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DescriptionAttribute : Attribute
    {
        public readonly string description;
        public DescriptionAttribute(string description) { this.description = description; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class NameAttribute : Attribute
    {
        public readonly string name;
        public readonly int priority;
        public NameAttribute(string name, int priority = 0) { this.name = name; this.priority = priority; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public readonly string title;
        public HeaderAttribute(string title) { this.title = title; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RequiredFieldAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class BlackboardOnlyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SliderFieldAttribute : Attribute
    {
        public readonly float min;
        public readonly float max;
        public SliderFieldAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ShowIfAttribute : Attribute
    {
        public readonly string fieldName;
        public readonly int checkValue;
        public ShowIfAttribute(string fieldName, int checkValue) { this.fieldName = fieldName; this.checkValue = checkValue; }
    }
}
