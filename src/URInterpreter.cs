/*
 * Writes a script file: after the user picks a folder, it renders the main routine and then every
 * other routine as def blocks using the language's statement text, appends a call to the main
 * routine, and writes the result to UR.script in that folder. RobotProgramData, RobotLanguage and
 * Settings can only be set from outside, and the first two must be set before Interpret runs.
 */
using PostProcessorAddon.Model;
using VisualComponents.Create3D;

namespace PostProcessorAddon.RobotLanguages
{
    internal class URInterpreter : IRobotLanguageInterpreter
    {
        public RobotProgramData RobotProgramData
        {
            private get;
            set;
        }

        public IRobotLanguage RobotLanguage
        {
            private get;
            set;
        }
        public IRobotLanguageSettings Settings
        {
            private get;
            set;
        }

        public bool Interpret()
        {
            System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            
            // The dialog's window is released once it has answered; the chosen path stays readable.
            using (folderBrowserDialog)
            {
                // Cancel returns false and writes nothing; any other result goes on to write the
                // file.
                if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    return false;
            }

            string path = folderBrowserDialog.SelectedPath;
            string str = string.Empty;
            
            
            RoutineData routineData = RobotProgramData.MainRoutine;
            str += writeUrScript(routineData);
            foreach (RoutineData routine in RobotProgramData.Routines)
            {
                str += writeUrScript(routine);
            }
            // The last line calls the main routine, after all the definitions.
            str += routineData.Name + "()" + RobotLanguage.GetNewLineSymbol();
            // WriteAllText replaces any existing UR.script in that folder.
            System.IO.File.WriteAllText(path + "\\UR.script", str);
            return true;
        }

        private string writeUrScript(RoutineData routine)
        {
            string str = string.Empty;
            // Statement lines sit one level inside the def block.
            int _indentation = 1;
            str += "def " + routine.Name + "():" + RobotLanguage.GetNewLineSymbol();
            str = RobotProgrammDataHelpers.AddToText(str, routine.Statements, routine.Statements, _indentation, RobotLanguage);
            str += "end #" + routine.Name + RobotLanguage.GetNewLineSymbol();
            // These two line breaks, after the one ending the end line, leave two blank lines
            // between routines.
            str += RobotLanguage.GetNewLineSymbol() + RobotLanguage.GetNewLineSymbol();
            return str;
        }
    }
}
