using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Data;

namespace Da.App
{
    /// Reads a path of fields or properties (the ConverterParameter, names between dots; empty: the value itself) off
    /// the bound value by reflection: the program's records hold their values in public fields, which a binding path
    /// cannot read. A list or content target gets the value as it is. A text target gets a plain value (text, number,
    /// date, enum) as it is, a union its case's name and any other record its type's name, never the record's ToString()
    /// (a %+A ToString recurses). A last name "*" gives the plain values of the value's members (and of their members) as
    /// "name: value" lines, for values of a type the view does not know.
    public class FieldConverter : IValueConverter
    {
        const BindingFlags Members = BindingFlags.Public | BindingFlags.Instance;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var names = ((string)parameter ?? "").Split('.', StringSplitOptions.RemoveEmptyEntries);
            foreach (var name in names)
            {
                if (value == null) return null;
                if (name == "*") return lines(value, "", 0).ToList();
                value = member(value, name);
            }
            return targetType == typeof(string) ? text(value) : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;

        static object member(object value, string name)
        {
            var type = value.GetType();
            try
            {
                var field = type.GetField(name, Members);
                if (field != null) return field.GetValue(value);
                var property = type.GetProperties(Members).FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0);
                return property?.GetValue(value);
            }
            catch (TargetInvocationException)
            {
                return null; // an option's Value when it is None, a union case's member read off another case
            }
        }

        static bool isPlain(object value) => value is string || value is bool || value is IFormattable;

        static string text(object value)
        {
            if (value == null || isPlain(value)) return value?.ToString();
            var type = value.GetType();
            if (type.DeclaringType != null && type.BaseType == type.DeclaringType) return type.Name; // a union case
            var tag = type.GetProperty("Tag", Members);
            var tags = type.GetNestedType("Tags");
            if (tag != null && tags != null)
            {
                var tagValue = tag.GetValue(value);
                var constant = tags.GetFields().FirstOrDefault(f => f.IsLiteral && Equals(f.GetRawConstantValue(), tagValue));
                if (constant != null) return constant.Name;
            }
            return type.Name;
        }

        static IEnumerable<string> lines(object value, string prefix, int depth)
        {
            if (value == null) yield break;
            if (isPlain(value) || value is IEnumerable)
            {
                if (depth == 0) yield return text(value);
                yield break;
            }
            var type = value.GetType();
            var fields = type.GetFields(Members).Select(f => (f.Name, (MemberInfo)f));
            var properties = type.GetProperties(Members).Where(p => p.GetIndexParameters().Length == 0 && p.Name != "Tag" && !p.Name.StartsWith("Is"))
                .Select(p => (p.Name, (MemberInfo)p));
            foreach (var (name, _) in fields.Concat(properties))
            {
                var memberValue = member(value, name);
                if (memberValue == null || isPlain(memberValue)) yield return $"{prefix}{name}: {memberValue}";
                else if (memberValue is IEnumerable) continue;
                else if (depth == 0 && text(memberValue) == memberValue.GetType().Name)
                    foreach (var line in lines(memberValue, $"{prefix}{name}.", depth + 1)) yield return line;
                else yield return $"{prefix}{name}: {text(memberValue)}";
            }
        }
    }
}
