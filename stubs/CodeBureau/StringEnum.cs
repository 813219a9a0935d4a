/*
 * Stand-in for the third-party CodeBureau StringEnum helper, which no package registry serves:
 * the StringValue attribute that gives an enum member a display text, and GetStringValue that
 * reads it back (null when the member carries none). Only the members the program calls.
 */
using System;
using System.Reflection;

namespace CodeBureau
{
    [AttributeUsage(AttributeTargets.Field)]
    public class StringValueAttribute : Attribute
    {
        public StringValueAttribute(string value)
        {
            Value = value;
        }

        public string Value { get; private set; }
    }

    public static class StringEnum
    {
        public static string GetStringValue(Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            if (field == null)
            {
                return null;
            }
            var attrs = (StringValueAttribute[])field.GetCustomAttributes(typeof(StringValueAttribute), false);
            return attrs.Length > 0 ? attrs[0].Value : null;
        }
    }
}
