using System.Collections.Generic;

namespace PostProcessorAddon.RobotLanguages
{
	public class URSettings : IRobotLanguageSettings
	{
		/// <summary>
		/// URLanguage reads no settings, so the list is empty.
		/// </summary>
		public List<ISetting> Settings
		{
			get
			{
				return new List<ISetting>();
			}
		}
	}
}
