/*
 * Builds a readable, indented dump of an object graph into the shared builder using reflection,
 * with currentElementLevel as the indent depth. Serialize2 recurses into nested objects and
 * collection items. It raises the level before each nested part and lowers it afterwards, so every
 * call leaves the level as it found it.
 */
using System;
using System.Collections;
using System.Reflection;

namespace KLP.MELDARA
{
    public partial class DumpingMessage
    {
        /// <summary>
        /// Writes the element's type name and then its public fields and properties, one a line;
        /// objects and the items of collections go one level deeper.
        /// </summary>
        private string Serialize2(object element)
        {
            // Nulls, value types and strings are leaves: each prints on one line through
            // ObjectToString and is never walked. A string is caught here before the IEnumerable
            // test, so it is not split into its chars.
            if (element == null || element is ValueType || element is string)
            {
                AppendIndentedLine("{0}", ObjectToString(element));
                return builder.ToString();
            }

            AppendIndentedLine("{0}", element.GetType().Name);
            currentElementLevel++;

            // The items of a collection print one level under the type name, without member names.
            // A dictionary's items are key-value pairs, which are value types and so print as
            // leaves.
            if (element is IEnumerable)
            {
                foreach (object item in (IEnumerable)element)
                {
                    Serialize2(item);
                }
            }
            else
            {
                foreach (MemberInfo member in element.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
                {
                    FieldInfo field = member as FieldInfo;
                    PropertyInfo property = member as PropertyInfo;
                    // Only fields and non-indexed properties are printed. Methods, events and
                    // nested types also come back from GetMembers and are skipped, as are
                    // indexers, which need arguments to read.
                    if (field == null && (property == null || property.GetIndexParameters().Length > 0))
                        continue;

                    object value = field != null ? field.GetValue(element) : property.GetValue(element, null);
                    if (value == null || value is ValueType || value is string)
                    {
                        AppendIndentedLine("{0}: {1}", member.Name, ObjectToString(value));
                        continue;
                    }

                    AppendIndentedLine("{0}:", member.Name);
                    currentElementLevel++;
                    Serialize2(value);
                    currentElementLevel--;
                }
            }

            currentElementLevel--;
            // Returns the whole builder so far, not only the text for this element.
            return builder.ToString();
        }
    }
}
