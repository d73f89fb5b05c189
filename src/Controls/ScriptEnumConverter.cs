/*
 * Shows enum members in a property grid by the text of their DescriptionAttribute and turns that
 * text back into the enum value. Members without a description fall back to their own name in both
 * directions, so the converter works only between the enum and plain strings.
 */
using InstallDesigner.Controls;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing.Design;
using System.Windows.Forms.Design;


namespace InstallDesigner.Controls{
  class ScriptEnumConverter : EnumConverter {
    private Type enumType;

    public ScriptEnumConverter(Type type) : base(type) {
      enumType = type;
    }

    public override bool CanConvertTo(ITypeDescriptorContext context, Type destType) {
      return destType == typeof(string);
    }

    public override Object ConvertTo(ITypeDescriptorContext context, 
      System.Globalization.CultureInfo culture, Object value, Type destType) {
      // Finds the enum field whose name matches value and reads its DescriptionAttribute; this
      // expects value to be a defined member of the enum.
      DescriptionAttribute attr = (DescriptionAttribute)
        Attribute.GetCustomAttribute(enumType.GetField(Enum.GetName(enumType, value)),
        typeof(DescriptionAttribute));
      if (attr != null) {
        return attr.Description;
      } else return value.ToString();
    }
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType) {
      return srcType == typeof(string);
    }

    public override Object ConvertFrom(ITypeDescriptorContext context, 
      System.Globalization.CultureInfo culture, Object value) {
      // Scans every public field for a description that matches the text exactly, so the first
      // member with matching text wins.
      foreach (FieldInfo fi in enumType.GetFields()) {
        DescriptionAttribute attr = (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));
        if (attr != null && ((string)value == attr.Description)) {
          return Enum.Parse(enumType, fi.Name);
        }
      }
      // No description matched, so the text is parsed as a member name; Enum.Parse throws if it is
      // neither a name nor a number.
      return Enum.Parse(enumType, (string)value);
    }
  }
}
