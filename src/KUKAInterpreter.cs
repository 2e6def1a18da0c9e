/*
 * Asks the user for an output folder and writes a KUKA-style program pair into it. PROG1.DAT holds
 * the declaration text of every motion statement, and PROG1.SRC holds the translated statements of
 * the main routine and each routine. The work relies on the RobotProgramData and RobotLanguage
 * properties, so both must be set before Interpret runs. The DAT file is written before the SRC
 * file, and each replaces any file of the same name.
 */
using System.CodeDom.Compiler;
using System.IO;
using System.Windows.Forms;
using PostProcessorAddon.Model;
using PostProcessorAddon.RobotLanguages;

namespace PostProcessorAddon.RobotLanguages
{
    public class KUKAInterpreter : IRobotLanguageInterpreter
    {
        /// <summary>
        /// This can be set from outside but not read from outside. Interpret dereferences it while
        /// writing both files, so it must be assigned before that call.
        /// </summary>
        public RobotProgramData RobotProgramData { private get; set; }

        public IRobotLanguage RobotLanguage { private get; set; }

        public IRobotLanguageSettings Settings { private get; set; }

        /// <summary>
        /// Returns false only when the dialog is cancelled, and then nothing is written. Otherwise
        /// both files are written and true is returned. Exceptions from File.WriteAllText propagate
        /// to the caller.
        /// </summary>
        public bool Interpret()
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            DialogResult res = folderBrowserDialog.ShowDialog();
            // The dialog's window is released at once; the chosen path stays readable.
            folderBrowserDialog.Dispose();
            if (res == DialogResult.Cancel)
                return false;
            
            WriteDATFile(folderBrowserDialog.SelectedPath);
            WriteSRCFile(folderBrowserDialog.SelectedPath);

            return true;
        }

        /// <summary>
        /// Builds the data file as one string. It starts with a fixed header naming the main
        /// routine and fixed external-declaration folds. Then comes the declaration text of each
        /// statement that IsMotionStatement accepts, main routine first and then each routine in
        /// list order. ENDDAT closes it.
        /// </summary>
        private void WriteDATFile(string folderPath)
        {
            string output = string.Empty;
            output += "&ACCESS RVP\n";
            output += "&PARAM EDITMASK = *\n";
            output += $"DEFDAT {RobotProgramData.MainRoutine.Header}\n";
            output += ";FOLD EXTERNAL DECLARATIONS;%{ PE}% MKUKATPBASIS,% CEXT,% VCOMMON,% P\n";
            output += ";FOLD BASISTECH EXT;%{ PE}% MKUKATPBASIS,% CEXT,% VEXT,% P\n";
            output += "EXT BAS(BAS_COMMAND  :IN,REAL: IN )\n";
            output += "DECL INT SUCCESS\n";
            output += ";ENDFOLD (BASISTECH EXT)\n";
            output += ";FOLD USER EXT;%{ E}% MKUKATPUSER,% CEXT,% VEXT,% P\n";
            output += ";Make your modifications here\n\n";
            output += ";ENDFOLD (USER EXT)\n";
            output += ";ENDFOLD (EXTERNAL DECLARATIONS)\n\n";

            foreach(StatementTranslationData statementData in RobotProgramData.MainRoutine.Statements)
            {
                if (RobotProgrammDataHelpers.IsMotionStatement(statementData.OriginalStatement))
                    output += statementData.TranslatedStatementDeclaration;
            }

            foreach (RoutineData routine in RobotProgramData.Routines)
            {
                foreach (StatementTranslationData statementData in routine.Statements)
                {
                    if (RobotProgrammDataHelpers.IsMotionStatement(statementData.OriginalStatement))
                        output += statementData.TranslatedStatementDeclaration;
                }
            }

            output += "\nENDDAT";

            // The folder path is joined with a backslash, so the file lands directly in the chosen
            // folder under a fixed name.
            File.WriteAllText(folderPath + "\\PROG1.DAT", output);
        }

        /// <summary>
        /// Writes the main routine as a DEF line, a fixed INI fold, its translated statements and
        /// its footer. Then it appends each routine's header, statements and footer in list order,
        /// each starting at indentation zero.
        /// </summary>
        private void WriteSRCFile(string folderPath)
        {
            string output = string.Empty;
            int indentation = 0;

            // MainRoutine
            output += $"DEF {RobotProgramData.MainRoutine.Header}()\n";

            // Init
            output += "\n";
            output += ";FOLD INI\n";
            output += "CONTINUE\n";
            output += "IF NOT $ON_PATH THEN\n";
            output += "  ;FOLD BASISTECH INI\n";
            output += "    GLOBAL INTERRUPT DECL 3 WHEN $STOPMESS == TRUE DO IR_STOPM()\n";
            output += "    INTERRUPT ON 3\n";
            output += "    BAS(#INITMOV,0 )\n";
            output += "  ;ENDFOLD (BASISTECH INI)\n";
            output += "  ;FOLD USER INI\n";
            output += "    ;Make your modifications here\n\n";
            output += "  ;ENDFOLD (USER INI)\n";
            output += "ENDIF\n";
            output += ";ENDFOLD (INI)\n\n";

            // AddToText returns the whole extended text, so its result replaces output instead of
            // being appended to it.
            output = RobotProgrammDataHelpers.AddToText(output, RobotProgramData.MainRoutine.Statements, RobotProgramData.MainRoutine.Statements, indentation, RobotLanguage);
            
            output += RobotProgramData.MainRoutine.Footer;

            // Routines
            output += "\n";
            indentation = 0;
            foreach (RoutineData routine in RobotProgramData.Routines)
            {
                output += routine.Header;
                output = RobotProgrammDataHelpers.AddToText(output, routine.Statements, routine.Statements, indentation, RobotLanguage);
                output += routine.Footer;
            }

            File.WriteAllText(folderPath + "\\PROG1.SRC", output);
        }
    }
}
