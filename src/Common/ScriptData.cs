using System;
using InstallDesigner.Scripts;
using Newtonsoft.Json;

namespace InstallDesigner.Common
{
    /// <summary>
    /// Script data
    /// </summary>
    [Serializable]
    public class ScriptData
    {
        /// <summary>
        /// Script
        /// </summary>
        public string Script { get; set; }

        /// <summary>
        /// Event Name
        /// </summary>
        [JsonIgnore]
        public string EventName { get; set; }
        
        /// <summary>
        /// Event Type
        /// </summary>
        [JsonIgnore]
        public string EventType { get; set; }
        
        /// <summary>
        /// Platform
        /// </summary>
        [JsonIgnore]
        public DesignerPlatform Platform { get; set; }

        /// <summary>
        /// Convert to string
        /// </summary>
        /// <returns>String value</returns>
        public override string ToString()
        {
            // Returns a short preview for the property grid: anything longer than 22 characters
            // after trimming is cut to 22 characters plus "...".
            if (string.IsNullOrEmpty(this.Script))
            {
                return string.Empty;
            }

            var stringValue = Script.Trim();
            if (stringValue.Length <= 22)
            {
                return stringValue;
            }
            
            return stringValue.Substring(
                0, Math.Min(stringValue.Length, 22)) + "...";
        }
    }
}
