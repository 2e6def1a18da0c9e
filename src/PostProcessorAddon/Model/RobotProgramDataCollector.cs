using System.Collections.Generic;
using PostProcessorAddon.RobotLanguages;
using VisualComponents.Create3D;

namespace PostProcessorAddon.Model
{
    public static class RobotProgramDataCollector
    {
        /// <summary>
        /// Translates the robot's main routine and subroutines with one language, in program order.
        /// </summary>
        public static RobotProgramData GetRobotProgramData(IRobotLanguage robotLanguage, IRobot robot)
        {
            IRoutine mainRoutine = robot.Program.MainRoutine;
            RobotProgramData robotProgramData = new RobotProgramData();
            robotProgramData.MainRoutine = new RoutineData()
            {
                Name = mainRoutine.Name,
                Header = robotLanguage.GetMainRoutineHeader(),
                Footer = robotLanguage.GetMainRoutineFooter(),
                Statements = GetTranslations(robotLanguage, mainRoutine.Statements)
            };

            foreach (IRoutine routine in robot.Program.SubRoutines)
            {
                // Calls write the spaces of a routine's name as underscores, so the routine is named the same way.
                string name = routine.Name.Replace(" ", "_");
                robotProgramData.Routines.Add(new RoutineData()
                {
                    Name = name,
                    Header = robotLanguage.GetRoutineHeader(name),
                    Footer = robotLanguage.GetRoutineFooter(name),
                    Statements = GetTranslations(robotLanguage, routine.Statements)
                });
            }
            return robotProgramData;
        }

        /// <summary>
        /// Each statement is followed by the statements of its blocks. The dynamic argument picks the language's
        /// overload for the statement's own kind at run time, and the IStatement fallback for a kind without one.
        /// </summary>
        private static List<StatementTranslationData> GetTranslations(IRobotLanguage robotLanguage, List<IStatement> statements)
        {
            List<StatementTranslationData> translations = new List<StatementTranslationData>();
            foreach (IStatement statement in statements)
            {
                translations.Add(robotLanguage.GetTranslation((dynamic)statement));
                translations.AddRange(GetTranslations(robotLanguage, RobotProgrammDataHelpers.GetBlockStatements(statement)));
            }
            return translations;
        }
    }
}
