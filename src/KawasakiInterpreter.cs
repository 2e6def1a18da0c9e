/*
 * Writes a whole robot program to one file in a folder the user picks. Interpret shows the folder
 * dialog and returns false on cancel. Otherwise it builds the program blocks for the main routine
 * and every subroutine, followed by a .JOINTS section of point declarations, and saves both to
 * program.pg. The three properties must be set before Interpret runs, since the writing methods
 * read RobotProgramData and RobotLanguage directly. The language's new-line symbol ends every line
 * written here.
 */
using System.Windows.Forms;
using PostProcessorAddon.Model;
using System.IO;
using System.Collections.Generic;

namespace PostProcessorAddon.RobotLanguages
{
	public class KawasakiInterpreter : IRobotLanguageInterpreter
	{
		public RobotProgramData RobotProgramData { private get; set; }

		public IRobotLanguage RobotLanguage { private get; set; }

		public IRobotLanguageSettings Settings { private get; set; }

		public bool Interpret()
		{
			string output = string.Empty;
			
			FolderBrowserDialog fbd = new FolderBrowserDialog();
			DialogResult rFolder = fbd.ShowDialog();
			// The dialog's window is released at once; the chosen path stays readable.
			fbd.Dispose();

			//abort action
			if (rFolder == DialogResult.Cancel)
				return false;

			List<string> tListofMotions = new List<string>();
			
			output += WriteCallBlock(tListofMotions);
			
			output += WritePositionData();
			
			// The file name is fixed, so a second run into the same folder replaces the earlier
			// program.pg.
			File.WriteAllText(fbd.SelectedPath + "\\" + "program" + ".pg", output);

			return true;

		}

		/// <summary>
		/// The main routine comes first as '.PROGRAM name', and subroutines follow with '()' after
		/// their names, each closed by .END. The statements of each routine are passed to AddToText
		/// at level 1, and its return value replaces the text built so far.
		/// </summary>
		private string WriteCallBlock(List<string> listofMotionStatements)
		{
			int tLevel = 1;

			string tText = string.Empty;

			RoutineData tMainRoutine = RobotProgramData.MainRoutine;
			foreach (StatementTranslationData pStatement in tMainRoutine.Statements)
			{
				if (pStatement.IsMotionStatement)
				{
					listofMotionStatements.Add(pStatement.OriginalStatement.Name);
				}
			}

			tText += ".PROGRAM " + tMainRoutine.Name + RobotLanguage.GetNewLineSymbol();

			tText = RobotProgrammDataHelpers.AddToText(tText, tMainRoutine.Statements, tMainRoutine.Statements, tLevel, RobotLanguage);

			tText += ".END" + RobotLanguage.GetNewLineSymbol();

			// A blank line separates the main program from the subroutines only when there are
			// subroutines.
			if (RobotProgramData.Routines.Count > 0)
			{
				tText += RobotLanguage.GetNewLineSymbol();

				foreach (RoutineData pRoutine in RobotProgramData.Routines)
				{
					tText += ".PROGRAM " + pRoutine.Name + "()" + RobotLanguage.GetNewLineSymbol();

					tText = RobotProgrammDataHelpers.AddToText(tText, pRoutine.Statements, pRoutine.Statements, tLevel, RobotLanguage);

					tText += ".END" + RobotLanguage.GetNewLineSymbol();
				}
			}

			return tText;
		}

		/// <summary>
		/// Gathers the declaration part of every motion statement between .JOINTS and .END, taking
		/// the main routine first and then each subroutine in order. Non-motion statements add
		/// nothing.
		/// </summary>
		string WritePositionData()
		{
			string strPoints = string.Empty;
			strPoints = strPoints + ".JOINTS" + RobotLanguage.GetNewLineSymbol();

			foreach (StatementTranslationData pStatement in RobotProgramData.MainRoutine.Statements)
			{
				if (RobotProgrammDataHelpers.IsMotionStatement(pStatement.OriginalStatement))
				{
					strPoints += pStatement.TranslatedStatementDeclaration;
				}
			}

			foreach (RoutineData pRoutine in RobotProgramData.Routines)
			{
				foreach (StatementTranslationData pStatement in pRoutine.Statements)
				{
					if (RobotProgrammDataHelpers.IsMotionStatement(pStatement.OriginalStatement))
					{
						strPoints += pStatement.TranslatedStatementDeclaration;
					}
				}
			}
			strPoints = strPoints + ".END" + RobotLanguage.GetNewLineSymbol();
			return strPoints;
		}
	}
}
