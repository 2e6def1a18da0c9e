/*
 * Contract for an interpreter that is given program data, a language and settings through
 * write-only properties, then runs Interpret, which returns a bool.
 */
using PostProcessorAddon.Model;

namespace PostProcessorAddon.RobotLanguages
{
    public interface IRobotLanguageInterpreter
    {
        RobotProgramData RobotProgramData { set; }
        IRobotLanguage RobotLanguage { set; }
        IRobotLanguageSettings Settings { set; }
        bool Interpret();
    }
}
