using System.Collections.Generic;

namespace PostProcessorAddon.Model
{
    /// <summary>
    /// A robot program as a language translated it: the main routine and the subroutines.
    /// </summary>
    public class RobotProgramData
    {
        public RoutineData MainRoutine { get; set; }

        public List<RoutineData> Routines { get; } = new List<RoutineData>();
    }

    /// <summary>
    /// Statements holds every statement of the routine in program order, those inside IF, ELSE and WHILE blocks
    /// included.
    /// </summary>
    public class RoutineData
    {
        public string Name { get; set; }

        public string Header { get; set; }

        public string Footer { get; set; }

        public List<StatementTranslationData> Statements { get; set; }
    }
}
