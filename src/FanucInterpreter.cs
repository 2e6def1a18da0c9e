using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using PostProcessorAddon.Model;

namespace PostProcessorAddon.RobotLanguages
{
	/// <summary>
	/// Writes one TP program, named after its routine, per routine: the main routine first, then the subroutines.
	/// FanucLanguage leaves the main-routine wrappers empty, so every routine takes its header and footer from
	/// GetRoutineHeader and GetRoutineFooter.
	/// </summary>
	public class FanucInterpreter : IRobotLanguageInterpreter
	{
		public RobotProgramData RobotProgramData { private get; set; }

		public IRobotLanguage RobotLanguage { private get; set; }

		public IRobotLanguageSettings Settings { private get; set; }

		/// <summary>
		/// Returns false when the folder dialog is cancelled, before anything is written.
		/// </summary>
		public bool Interpret()
		{
			FolderBrowserDialog fbd = new FolderBrowserDialog();
			DialogResult rFolder = fbd.ShowDialog();
			// The dialog's window is released at once; the chosen path stays readable.
			fbd.Dispose();

			//abort action
			if (rFolder == DialogResult.Cancel)
				return false;

			List<RoutineData> tRoutines = new List<RoutineData>() { RobotProgramData.MainRoutine };
			tRoutines.AddRange(RobotProgramData.Routines);

			foreach (RoutineData pRoutine in tRoutines)
			{
				string tText = RobotLanguage.GetRoutineHeader(pRoutine.Name);
				tText += "/MN" + RobotLanguage.GetNewLineSymbol();
				// Each Fanuc line carries its own prefix, so the statements take no indentation.
				tText = RobotProgrammDataHelpers.AddToText(tText, pRoutine.Statements, pRoutine.Statements, 0, RobotLanguage);

				// The point blocks of the routine's motion statements, in the order of the moves.
				tText += "/POS" + RobotLanguage.GetNewLineSymbol();
				foreach (StatementTranslationData pStatement in pRoutine.Statements)
				{
					if (pStatement.IsMotionStatement)
						tText += pStatement.TranslatedStatementDeclaration;
				}
				tText += RobotLanguage.GetRoutineFooter(pRoutine.Name);

				File.WriteAllText(fbd.SelectedPath + "\\" + pRoutine.Name + ".ls", tText);
			}

			return true;
		}
	}
}
