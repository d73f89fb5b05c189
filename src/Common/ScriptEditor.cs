/*
 * A modal property-grid editor for the script body of an event property on a dynamically described
 * control. EditValue maps the edited property's name to its event property, then reads that
 * property's value and display name from the same DynamicTypeDescriptor. It also infers the
 * platform from which properties exist. All of this goes into a new ScriptData for the shared
 * dialog. OK returns the dialog's ScriptData; otherwise the base editor returns the value
 * unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using InstallDesigner.Properties;
using InstallDesigner.Scripts;

namespace InstallDesigner.Common
{
    /// <summary>
    /// Script editor
    /// </summary>
    public class ScriptEditor : UITypeEditor
    {
        /// <summary>
        /// A single dialog is reused for every edit made through this editor instance.
        /// </summary>
        ScriptEditForm scriptEditForm = new ScriptEditForm();

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(
            ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            DesignerPlatform platform = DesignerPlatform.Nsis;
            var eventType = "Unknown";
            var eventName = "<event>";

            // context.Instance must be a DynamicTypeDescriptor; any other object makes this line
            // throw.
            var props = (context.Instance as DynamicTypeDescriptor).Properties;
            // For example, "OnBackBody" maps to "OnBack". An unmapped name gives "Unknown!", which
            // matches no property, so that text becomes the event type shown.
            eventType = GetEventNameByEventType(context.PropertyDescriptor.Name);

            foreach (PropertyDescriptor item in props)
            {
                if (item.Name == eventType)
                {
                    // An unset event property yields an empty event name.
                    if (((DynamicTypeDescriptor.DynamicProperty)item).Value == null)
                    {
                        eventName = string.Empty;
                    }
                    else
                    {
                        eventName = ((DynamicTypeDescriptor.DynamicProperty)item).Value.ToString();
                    }

                    // The internal name is replaced by the display name of the event property.
                    eventType = ((DynamicTypeDescriptor.DynamicProperty)item).DisplayName;
                }

                // Platform is guessed from property names; if an object has both kinds, the one
                // met last in the loop decides.
                if (item.Name == "ExStyle")
                {
                    platform = DesignerPlatform.Nsis;
                }

                if (item.Name == "Anchors" || item.Name == "OnBackButtonClick")
                {
                    platform = DesignerPlatform.InnoSetup;
                }
            }

            // A new ScriptData is built, so the value passed in is not changed unless the dialog
            // is confirmed.
            ScriptData currentScript = new ScriptData
            {
                EventName = eventName,
                EventType = eventType,
                Platform = platform,
                Script = (value == null) ? null : (value as ScriptData).Script
            };

            scriptEditForm.ScriptData = currentScript;
            if (scriptEditForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                return scriptEditForm.ScriptData;
            }
            // On cancel, the base editor returns the original value, leaving the property
            // unchanged.
            return base.EditValue(context, provider, value);
        }

        /// <summary>
        /// Get Event name by event type
        /// </summary>
        /// <param name="eventType">Event type</param>
        /// <returns>Event name</returns>
        string GetEventNameByEventType(string eventType)
        {
            // Each known property name maps to the same name with the "Body" suffix removed.
            switch (eventType)
            {
                case "Script_OnClickBody":
                    return "Script_OnClick";
                case "OnBackBody":
                    return "OnBack";
                case "Script_OnChangeBody":
                    return "Script_OnChange";
                case "Script_OnKeyDownBody":
                    return "Script_OnKeyDown";
                case "Script_OnKeyUpBody":
                    return "Script_OnKeyUp";
                case "Script_OnKeyPressBody":
                    return "Script_OnKeyPress";
                case "OnCancelButtonClickBody":
                    return "OnCancelButtonClick";
                case "OnNextButtonClickBody":
                    return "OnNextButtonClick";
                case "OnBackButtonClickBody":
                    return "OnBackButtonClick";
                case "OnShouldSkipPageBody":
                    return "OnShouldSkipPage";
                case "OnDblClickBody":
                    return "OnDblClick";
                default:
                    return "Unknown!";
            }
        }
    }
}
