/*
 * Supplies two boolean settings, named Modul and SettingName1, built as a new list on each read of
 * Settings.
 */
using System;
using System.Collections.Generic;

namespace PostProcessorAddon.RobotLanguages
{
    public class KUKASettings : IRobotLanguageSettings
    {

        public List<ISetting> Settings
        {
            get
            {
                return new List<ISetting>() {
                    new Setting() { Description = "TestModul", Name = "Modul",Type = false.GetType() } ,
                    new Setting() { Description = "Test1", Name = "SettingName1",Type = false.GetType() }
                };
            }
        }
    }
}
