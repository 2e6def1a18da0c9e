using System.Collections.Generic;

namespace PostProcessorAddon.RobotLanguages
{
	public class ABBSettings : IRobotLanguageSettings
	{
		/// <summary>
		/// ABBLanguage reads no settings, so the list is empty.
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
