namespace Extensions
{
    using System;

    /// <summary>
    /// The text shown for an enum member; ToLabelName reads it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class LabelAttribute : Attribute
    {
        public string Label { get; private set; }

        public int Order { get; private set; }

        public LabelAttribute(string label, int order = 0)
        {
            Label = label;
            Order = order;
        }
    }

    public static class LabelAttributeExtensions
    {
        /// <summary>
        /// The member's label, or its name when it has none.
        /// </summary>
        public static string ToLabelName(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attribute = field == null ? null : (LabelAttribute)Attribute.GetCustomAttribute(field, typeof(LabelAttribute));
            return attribute == null ? value.ToString() : attribute.Label;
        }
    }
}
