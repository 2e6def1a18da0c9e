/*
 * Supplies a single bool-typed placeholder setting, building a new list on every read.
 */
using System;
using System.Collections.Generic;

namespace PostProcessorAddon.RobotLanguages
{
	public class FanucSettings : IRobotLanguageSettings
	{
		public List<ISetting> Settings
		{
			get
			{
				return new List<ISetting>() {new Setting(){Description = "Test",Name = "SettingName",Type = true.GetType()}};
			}
		}
	}
}
