/*
 * Renders an object as indented text. Each static Dump call builds a fresh instance, so the
 * StringBuilder and nesting level are never shared between calls, and then hands the element to
 * Serialize2. AppendIndentedLine writes one line at the current depth, and ObjectToString gives a
 * value's short form.
 */
using System;
using System.Collections;
using System.Text;

namespace KLP.MELDARA
{
    public partial class DumpingMessage
    {
        /// <summary>
        /// Nesting depth, multiplied by indentSize for padding: depth 3 with size 2 gives six
        /// spaces.
        /// </summary>
        private int currentElementLevel;
        private readonly int indentSize;
        private readonly StringBuilder builder;

        private DumpingMessage(int indentSize)
        {
            this.indentSize = indentSize;
            this.builder = new StringBuilder();
        }

        public static string Dump(object element)
        {
            return Dump(element, 2);
        }

        public static string Dump(object element, int indentSize)
        {
            var serializer = new DumpingMessage(indentSize);

            return serializer.Serialize2(element);
        }
        
        /// <summary>
        /// With no extra arguments, args is an empty array rather than null, so the text still goes
        /// through string.Format.
        /// </summary>
        private void AppendIndentedLine(string text, params object[] args)
        {
            string indent = new string(' ', this.currentElementLevel * this.indentSize);

            if (args != null)
                text = string.Format(text, args);

            this.builder.AppendLine(indent + text);
        }

        /// <summary>
        /// The order of checks matters: string is IEnumerable and would otherwise print "...", and
        /// DateTime is a value type that would otherwise print in full.
        /// </summary>
        private string ObjectToString(object targetObject)
        {
            if (targetObject == null)
                return "null";
            
            if (targetObject is DateTime)
                return ((DateTime)targetObject).ToShortDateString();
            
            if (targetObject is string)
                return string.Format("\"{0}\"", targetObject);
            
            if (targetObject is ValueType)
                return targetObject.ToString();
            
            if (targetObject is IEnumerable)
                return "...";
            
            return "{ }";
        }
    }
}
