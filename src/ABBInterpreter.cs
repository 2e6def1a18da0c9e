using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using PostProcessorAddon.Model;

namespace PostProcessorAddon.RobotLanguages
{
    /// <summary>
    /// Writes one RAPID module, named after the main routine, into a folder the user picks. File.WriteAllText
    /// replaces a file with that name.
    /// </summary>
    public class ABBInterpreter : IRobotLanguageInterpreter
    {
        public RobotProgramData RobotProgramData { private get; set; }

        public IRobotLanguage RobotLanguage { private get; set; }

        public IRobotLanguageSettings Settings { private get; set; }

        /// <summary>
        /// Cancel returns false with nothing written.
        /// </summary>
        public bool Interpret()
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            DialogResult res = folderBrowserDialog.ShowDialog();
            // The dialog's window is released at once; the chosen path stays readable.
            folderBrowserDialog.Dispose();
            if (res == DialogResult.Cancel)
                return false;

            string programName = RobotProgramData.MainRoutine.Name;
            List<RoutineData> routines = new List<RoutineData>() { RobotProgramData.MainRoutine };
            routines.AddRange(RobotProgramData.Routines);

            // The declarations of every statement come first, main routine first and then each routine in list
            // order.
            string output = RobotLanguage.GetProgramHeader(programName);
            foreach (RoutineData routine in routines)
            {
                foreach (StatementTranslationData statementData in routine.Statements)
                    output += statementData.TranslatedStatementDeclaration;
            }

            foreach (RoutineData routine in routines)
            {
                output += routine.Header;
                output = RobotProgrammDataHelpers.AddToText(output, routine.Statements, routine.Statements, 1, RobotLanguage);
                output += routine.Footer;
            }
            output += RobotLanguage.GetProgramFooter(programName);

            File.WriteAllText(folderBrowserDialog.SelectedPath + "\\" + programName + ".mod", output);
            return true;
        }
    }
}
