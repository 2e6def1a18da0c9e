using System.Collections.Generic;
using VisualComponents.Create3D;

namespace PostProcessorAddon.RobotLanguages
{
    /// <summary>
    /// Exposes one boolean setting named "SettingName" with the description "Test". Each read of
    /// Settings builds a new list, so changes made to a returned setting are not kept.
    /// </summary>
    class KawasakiSettings : IRobotLanguageSettings
    {
        public List<ISetting> Settings
        {
            get
            {
                return new List<ISetting>()
                {
                    new Setting()
                    {
                        Description = "Test",
                        Name = "SettingName",
                        Type = false.GetType()
                    }
                };
            }
        }
    }
}
