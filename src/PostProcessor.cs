/*
 * Ties one language, interpreter and settings type together: ExecuteProcess creates a language,
 * collects the robot's program data with it, hands data, language and settings to a new
 * interpreter and returns what Interpret returns. Settings is created on first read and then
 * reused by every run.
 */
using PostProcessorAddon.Model;
using VisualComponents.Create3D;

namespace PostProcessorAddon.RobotLanguages
{
    public class PostProcessor<RobotLanguage, RobotLanguageInterpreter, RobotLanguageSettings> : IPostProcessor where RobotLanguage : class, IRobotLanguage, new() where RobotLanguageInterpreter : class, IRobotLanguageInterpreter, new() where RobotLanguageSettings : class, IRobotLanguageSettings, new()
    {
        private IRobotLanguageSettings settings = null;

        public string Name { get; set; }

        public string ModulID { get; set; }

        public string NameExt { get; set; }

        public string Tag { get; set; }

        public IRobotLanguageSettings Settings
        {
            get
            {
                if (settings == null)
                {
                    settings = new RobotLanguageSettings();
                }
                return settings;
            }
        }

        /// <summary>
        /// A new language and interpreter are made on each call; only the settings object carries
        /// over between runs.
        /// </summary>
        public bool ExecuteProcess(IRobot robot)
        {
            RobotLanguage robotLanguage = new RobotLanguage();
            RobotProgramData robotProgramData = RobotProgramDataCollector.GetRobotProgramData(robotLanguage, robot);


            RobotLanguageInterpreter robotLanguageInterpreter = new RobotLanguageInterpreter();
            // All three properties are set before Interpret, which works from them.
            robotLanguageInterpreter.RobotProgramData = robotProgramData;
            robotLanguageInterpreter.RobotLanguage = robotLanguage;
            robotLanguageInterpreter.Settings = this.Settings;
            return robotLanguageInterpreter.Interpret();
        }
    }
}
