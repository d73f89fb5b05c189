/*
 * Provides a string converter for a property grid that passes values through unchanged and offers
 * one suggested value in a non-exclusive drop-down list. The suggestion is the component's script
 * name and the property's display name joined by an underscore. It is offered only when the grid's
 * instance is a DynamicTypeDescriptor whose component implements IScriptName; otherwise the single
 * suggestion is an empty string.
 */
using InstallDesigner.Controls;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Linq;

namespace InstallDesigner.Controls{
  public class OnClickConverter : StringConverter
  {
      /// <summary>
      /// Casts the incoming value to string and returns it as is; a null value passes through as
      /// null, and a non-string value throws InvalidCastException.
      /// </summary>
      public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
      {
          string objName = (string)value;
          return objName;
      }
     
      public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
      {
          string objName = (string)value;
          return objName;
      }

      public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
      {
          return true;
      }

      public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
      {
          return true;
      }

      /// <summary>
      /// False lets the user type any text in the grid, not only the suggested name.
      /// </summary>
      public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
      {
          return false;
      }

      public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
      {
          DynamicTypeDescriptor ddd = context.Instance as DynamicTypeDescriptor;
          string show = string.Empty;
          if (ddd != null && ddd.Component.GetType().GetInterfaces().Contains(typeof(IScriptName)))
          {
              // For example, script name "Button1" and display name "OnClick" produce the
              // suggestion "Button1_OnClick".
              show = string.Format("{0}_{1}", ((IScriptName)ddd.Component).GetScriptName(), context.PropertyDescriptor.DisplayName);
          }

          return new StandardValuesCollection(new string[] { show });
      }

      public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
      {
          return true;
      }
  }//end class
}
