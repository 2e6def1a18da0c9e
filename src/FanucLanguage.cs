/*
 * Translates each kind of program statement into robot teach-pendant program text, line by line.
 * Every GetTranslation override returns a StatementTranslationData holding the statement, its
 * program line or lines and, for motions, a separate point declaration block with position and
 * orientation. Motion translations share two fields that remember the last tool and user frame
 * names. UTOOL_NUM and UFRAME_NUM lines therefore appear only when a name changes, and the output
 * depends on the order in which motions are translated. Routine header and footer methods wrap the
 * lines in /PROG ... /END, and every line ends with GetNewLineSymbol.
 */
using System;
using System.Globalization;
using VisualComponents.Create3D;
using PostProcessorAddon.Model;

namespace PostProcessorAddon.RobotLanguages
{
	/// <summary>
	/// Indentation is left to the statements themselves: each emitted line carries its own leading
	/// spaces and colon.
	/// </summary>
	public class FanucLanguage : RobotLanguageAbstract
	{
		/// <summary>
		/// Zero indentation means nesting adds nothing to a line; every statement line already
		/// starts with its own four spaces and colon.
		/// </summary>
		public override int IndentationSpace
		{
			get { return 0; }
		}

		public override char IndentationSign
		{
			get { return ' '; }
		}

		/// <summary>
		/// A break statement becomes an ABORT line; like the other non-motion statements, it has an
		/// empty point declaration.
		/// </summary>
		public override PostProcessorAddon.Model.StatementTranslationData GetTranslation(IBreakStatement statement)
		{
			string tText = "    :  ABORT ;" + GetNewLineSymbol();
			string tStatement = string.Empty;

			PostProcessorAddon.Model.StatementTranslationData sData = new PostProcessorAddon.Model.StatementTranslationData(statement, tText, tStatement);

			return sData;
		}

		/// <summary>
		/// The routine name is written with spaces turned into underscores, so a routine shown as
		/// 'Pick Part' is called as CALL Pick_Part. With no routine attached, a semicolon-led note
		/// is written instead of a CALL.
		/// </summary>
		public override PostProcessorAddon.Model.StatementTranslationData GetTranslation(ICallStatement statement)
		{
			//define your own call statements 
			string tRoutineName = string.Empty;
			string tText = string.Empty;
			string tStatement = string.Empty;

			if (statement.CallRoutine != null)
			{
				tRoutineName = statement.CallRoutine.ToString().Replace(" ", "_");
				tText = string.Format("    :  CALL {0}    ;", tRoutineName) + GetNewLineSymbol();
				tStatement = string.Empty;
			}
			else
				tText = string.Format(";Call of unknown Subroutine{0}", GetNewLineSymbol());

			Model.StatementTranslationData sData = new Model.StatementTranslationData(statement, tText, tStatement);
			return sData;
		}

		/// <summary>
		/// The comment text is written unchanged after the '!' marker.
		/// </summary>
		public override PostProcessorAddon.Model.StatementTranslationData GetTranslation(ICommentStatement statement)
		{
			string tText = string.Format("    :  !{0} ;", statement.Comment) + GetNewLineSymbol();
			string tStatement = string.Empty;

			PostProcessorAddon.Model.StatementTranslationData sData = new PostProcessorAddon.Model.StatementTranslationData(statement, tText, tStatement);

			return sData;
		}

		public override PostProcessorAddon.Model.StatementTranslationData GetTranslation(IDelayStatement statement)
		{
			// The delay is written with two decimals, right-aligned in six characters; 1.5 becomes
			// "  1.50", always with a point as the decimal separator.
			string tText = string.Format("    :  WAIT {0}", statement.Delay.ToString("0.00", CultureInfo.InvariantCulture).PadLeft(6, ' ')) + "(sec) ;" + GetNewLineSymbol();
			string tStatement = string.Empty;

			Model.StatementTranslationData sData = new Model.StatementTranslationData(statement, tText, tStatement);

			return sData;
		}

		/// <summary>
		/// A halt statement becomes a PAUSE line.
		/// </summary>
		public override PostProcessorAddon.Model.StatementTranslationData GetTranslation(IHaltStatement statement)
		{
			string tText = "    :  PAUSE ;" + GetNewLineSymbol();
			string tStatement = string.Empty;

			Model.StatementTranslationData sData = new Model.StatementTranslationData(statement, tText, tStatement);
			return sData;
		}

		/// <summary>
		/// The condition text gets a '$' prefix, and every '==' in the whole line becomes '='. A
		/// condition 'Ready==1' is written as IF ($Ready=1) THEN ;. The matching ELSE and ENDIF
		/// lines come from GetElse and GetEndIf.
		/// </summary>
		public override PostProcessorAddon.Model.StatementTranslationData GetTranslation(IIfStatement statement)
		{
			string tText = string.Format("    :  IF (${0}) THEN ;", statement.Condition.ToString()) + GetNewLineSymbol();
			tText = tText.Replace("==", "=");
			string tStatement = string.Empty;

			PostProcessorAddon.Model.StatementTranslationData sData = new PostProcessorAddon.Model.StatementTranslationData(statement, tText, tStatement);
			return sData;
		}

		/// <summary>
		/// A joint move is built from the first position of the statement only. Speed comes from a
		/// controller target filled from that position. Tool and frame lines are placed before the
		/// move when they changed, and the position becomes a separate declaration block.
		/// </summary>
		public override PostProcessorAddon.Model.StatementTranslationData GetTranslation(IJointMotionStatement statement)
		{
			IPositionFrame tPos = statement.Positions[0];

			IMotionTarget tMotionTarget = tPos.Controller.CreateTarget();
			VisualComponents.Create3D.PositionFrameHelper.FillTargetFromPosition(tMotionTarget, statement, tPos);

			// JointSpeed is written unrounded as a percentage, so 50 gives '50% FINE'.
			double tSpeed = tMotionTarget.JointSpeed;

			string tTargetPositionName = tPos.Name;

			// get position for roboguide
			Matrix tMatrix = tPos.Position;
			Vector3 tVec = tMatrix.GetWPR();

			// These defaults apply when the statement has no tool or base; their digits give frame
			// and tool number 1.
			string tBase = "Uframe1";
			string tTool = "Utool1";

			string tTooldata = "1";
			string tBasedata = "1";

			string stRsl = string.Empty;

			if (statement.Tool != null)
				tTool = statement.Tool.Name;

			if (statement.Base != null)
				tBase = statement.Base.Name;

			// TOOL set
			bool tToolChanged = CheckIfUserToolChanged(tTool);
			// Only the digits of the name count: 'Utool1' gives 1 and 'Tool 12b' gives 12.
			tTooldata = ExtractNumbers(tTool);
			if (tToolChanged == true)
				stRsl += string.Format("    :  UTOOL_NUM[GP1]={0} ;", tTooldata) + GetNewLineSymbol();

			// BASE set
			bool tUserFrameChanged = CheckIfUserFrameChanged(tBase);
			tBasedata = ExtractNumbers(tBase);
			if (tUserFrameChanged == true)
				stRsl += string.Format("    :  UFRAME_NUM[GP1]={0} ;", tBasedata) + GetNewLineSymbol();

			// Move
			string tRoboPointName = "P[" + tTargetPositionName.Split('P')[1] + "]";
			stRsl += "    :J " + tRoboPointName + " " + string.Format(CultureInfo.InvariantCulture, "{0}% FINE    ;", tSpeed);
			stRsl += GetNewLineSymbol();

			// Write the Point
			string stTargetPointString = tRoboPointName + "{" + GetNewLineSymbol() + "   GP1:" + GetNewLineSymbol();
			stTargetPointString += string.Format("	UF : {0}, UT : {1},		CONFIG : 'N U T, 0, 0, 0',", tBasedata, tTooldata) + GetNewLineSymbol();
			stTargetPointString += "	X =" + string.Format("{0}", tMatrix.Px.ToString("0.000", CultureInfo.InvariantCulture)).PadLeft(10, ' ');
			stTargetPointString += "  mm,	Y =" + string.Format("{0}", tMatrix.Py.ToString("0.000", CultureInfo.InvariantCulture)).PadLeft(10, ' ');
			stTargetPointString += "  mm,	Z =" + string.Format("{0}", tMatrix.Pz.ToString("0.000", CultureInfo.InvariantCulture)).PadLeft(10, ' ');
			stTargetPointString += "  mm," + GetNewLineSymbol();
			// W, P and R are the X, Y and Z parts of the vector from GetWPR, written in degrees.
			stTargetPointString += "	W =" + string.Format("{0}", tVec.X.ToString("0.000", CultureInfo.InvariantCulture)).PadLeft(10, ' ');
			stTargetPointString += " deg,	P =" + string.Format("{0}", tVec.Y.ToString("0.000", CultureInfo.InvariantCulture)).PadLeft(10, ' ');
			stTargetPointString += " deg,	R =" + string.Format("{0}", tVec.Z.ToString("0.000", CultureInfo.InvariantCulture)).PadLeft(10, ' ');
			stTargetPointString += " deg" + GetNewLineSymbol();
			stTargetPointString += "};" + GetNewLineSymbol();


			// The move and any tool or frame lines form the program text, and the point block is
			// passed as the declaration part.
			Model.StatementTranslationData sData = new Model.StatementTranslationData(statement, stRsl, stTargetPointString);
			return sData;
		}

		/// <summary>
		/// A linear move follows the same steps as the joint move, but it takes CartesianSpeed and
		/// writes it in mm/sec, so 250 gives '250mm/sec FINE'.
		/// </summary>
		public override PostProcessorAddon.Model.StatementTranslationData GetTranslation(ILinearMotionStatement statement)
		{
			IPositionFrame tPos = statement.Positions[0];

			IMotionTarget tMotionTarget = tPos.Controller.CreateTarget();
			VisualComponents.Create3D.PositionFrameHelper.FillTargetFromPosition(tMotionTarget, statement, tPos);

			double tSpeed = tMotionTarget.CartesianSpeed;

			string tTargetPositionName = tPos.Name;

			// get position for roboguide
			Matrix tMatrix = tPos.Position;
			Vector3 tVec = tMatrix.GetWPR();

			string tBase = "Uframe1";
			string tTool = "Utool1";

			string tTooldata = "1";
			string tBasedata = "1";

			string stRsl = string.Empty;

			if (statement.Tool != null)
				tTool = statement.Tool.Name;

			if (statement.Base != null)
				tBase = statement.Base.Name;

			// TOOL set
			bool tToolChanged = CheckIfUserToolChanged(tTool);
			tTooldata = ExtractNumbers(tTool);
			if (tToolChanged == true)
				stRsl += string.Format("    :  UTOOL_NUM[GP1]={0} ;", tTooldata) + GetNewLineSymbol();

			// BASE set
			bool tUserFrameChanged = CheckIfUserFrameChanged(tBase);
			tBasedata = ExtractNumbers(tBase);
			if (tUserFrameChanged == true)
				stRsl += string.Format("    :  UFRAME_NUM[GP1]={0} ;", tBasedata) + GetNewLineSymbol();

			// Move

			string tRoboPointName = "P[" + tTargetPositionName.Split('P')[1] + "]";

			stRsl += "    :L " + tRoboPointName + " " + string.Format(CultureInfo.InvariantCulture, "{0}mm/sec FINE    ;", tSpeed);
			stRsl += GetNewLineSymbol();

			// Write the Point
			string stTargetPointString = tRoboPointName + "{" + GetNewLineSymbol() + "   GP1:" + GetNewLineSymbol();
			stTargetPointString += string.Format("	UF : {0}, UT : {1},		CONFIG : 'N U T, 0, 0, 0',", tBasedata, tTooldata) + GetNewLineSymbol();
			stTargetPointString += "	X =" + string.Format("{0}", tMatrix.Px.ToString("0.000", CultureInfo.InvariantCulture)).PadLeft(10, ' ');
			stTargetPointString += "  mm,	Y =" + string.Format("{0}", tMatrix.Py.ToString("0.000", CultureInfo.InvariantCulture)).PadLeft(10, ' ');
			stTargetPointString += "  mm,	Z =" + string.Format("{0}", tMatrix.Pz.ToString("0.000", CultureInfo.InvariantCulture)).PadLeft(10, ' ');
			stTargetPointString += "  mm," + GetNewLineSymbol();
			stTargetPointString += "	W =" + string.Format("{0}", tVec.X.ToString("0.000", CultureInfo.InvariantCulture)).PadLeft(10, ' ');
			stTargetPointString += " deg,	P =" + string.Format("{0}", tVec.Y.ToString("0.000", CultureInfo.InvariantCulture)).PadLeft(10, ' ');
			stTargetPointString += " deg,	R =" + string.Format("{0}", tVec.Z.ToString("0.000", CultureInfo.InvariantCulture)).PadLeft(10, ' ');
			stTargetPointString += " deg" + GetNewLineSymbol();
			stTargetPointString += "};" + GetNewLineSymbol();

			Model.StatementTranslationData sData = new Model.StatementTranslationData(statement, stRsl, stTargetPointString);
			return sData;

		}

		/// <summary>
		/// Each schema position of the path becomes its own linear move line and point block, both
		/// appended in path order. Tool and base come from the statement, so after the first
		/// position the change checks return false. The tool and frame lines therefore appear at
		/// most once per path.
		/// </summary>
		public override PostProcessorAddon.Model.StatementTranslationData GetTranslation(IPathStatement statement)
		{
			string stRsl = string.Empty;
			string stTargetPointString = string.Empty;
			int index = 0;
			foreach (IPositionFrame tFrame in statement.SchemaPositions)
			{
				IMotionTarget tMotionTarget = tFrame.Controller.CreateTarget();

				statement.GetSchemaValue(index, "Position");
				tMotionTarget.TargetMatrix = tFrame.TransformationInReference;
				tMotionTarget.GetAllJointValues();

				// MaxSpeed is read by position index, and the index is advanced right after so the
				// next frame reads its own entry.
				object tObjectMaxSpeed = statement.GetSchemaValue(index, "MaxSpeed");
				index++;

				VisualComponents.Create3D.PositionFrameHelper.FillTargetFromPosition(tMotionTarget, statement, tFrame);

				string tTargetPositionName = tFrame.Name;

				// get position for roboguide
				Matrix tMatrix = tFrame.Position;
				Vector3 tVec = tMatrix.GetWPR();

				string tBase = "Uframe1";
				string tTool = "Utool1";

				string tTooldata = "1";
				string tBasedata = "1";

				if (statement.Tool != null)
					tTool = statement.Tool.Name;

				if (statement.Base != null)
					tBase = statement.Base.Name;

				// TOOL set
				bool tToolChanged = CheckIfUserToolChanged(tTool);
				tTooldata = ExtractNumbers(tTool);
				if (tToolChanged == true)
					stRsl += string.Format("    :  UTOOL_NUM[GP1]={0} ;", tTooldata) + GetNewLineSymbol();

				// BASE set
				bool tUserFrameChanged = CheckIfUserFrameChanged(tBase);
				tBasedata = ExtractNumbers(tBase);
				if (tUserFrameChanged == true)
					stRsl += string.Format("    :  UFRAME_NUM[GP1]={0} ;", tBasedata) + GetNewLineSymbol();

				// Move
				string tRoboPointName = "P[" + tTargetPositionName.Split('P')[1] + "]";

				// The speed is the raw MaxSpeed schema value, written unrounded.
				stRsl += "    :L " + tRoboPointName + " " + string.Format(CultureInfo.InvariantCulture, "{0}mm/sec FINE    ;", tObjectMaxSpeed);
				stRsl += GetNewLineSymbol();

				// Write the Point
				stTargetPointString += tRoboPointName + "{" + GetNewLineSymbol() + "   GP1:" + GetNewLineSymbol();
				stTargetPointString += string.Format("	UF : {0}, UT : {1},		CONFIG : 'N U T, 0, 0, 0',", tBasedata, tTooldata) + GetNewLineSymbol();
				stTargetPointString += "	X =" + string.Format("{0}", tMatrix.Px.ToString("0.000", CultureInfo.InvariantCulture)).PadLeft(10, ' ');
				stTargetPointString += "  mm,	Y =" + string.Format("{0}", tMatrix.Py.ToString("0.000", CultureInfo.InvariantCulture)).PadLeft(10, ' ');
				stTargetPointString += "  mm,	Z =" + string.Format("{0}", tMatrix.Pz.ToString("0.000", CultureInfo.InvariantCulture)).PadLeft(10, ' ');
				stTargetPointString += "  mm," + GetNewLineSymbol();
				stTargetPointString += "	W =" + string.Format("{0}", tVec.X.ToString("0.000", CultureInfo.InvariantCulture)).PadLeft(10, ' ');
				stTargetPointString += " deg,	P =" + string.Format("{0}", tVec.Y.ToString("0.000", CultureInfo.InvariantCulture)).PadLeft(10, ' ');
				stTargetPointString += " deg,	R =" + string.Format("{0}", tVec.Z.ToString("0.000", CultureInfo.InvariantCulture)).PadLeft(10, ' ');
				stTargetPointString += " deg" + GetNewLineSymbol();
				stTargetPointString += "};" + GetNewLineSymbol();

			}

			Model.StatementTranslationData sData = new Model.StatementTranslationData(statement, stRsl, stTargetPointString);
			return sData;

		}

		/// <summary>
		/// The message text is placed inside the brackets unchanged.
		/// </summary>
		public override PostProcessorAddon.Model.StatementTranslationData GetTranslation(IPrintStatement statement)
		{
			string stRsl = string.Format("    :  MESSAGE[{0}] ;", statement.Message) + GetNewLineSymbol();
			string stTargetPointString = string.Empty;

			Model.StatementTranslationData sData = new Model.StatementTranslationData(statement, stRsl, stTargetPointString);

			return sData;

		}

		/// <summary>
		/// Setting a base writes nothing here; frame numbers reach the program only through the
		/// UFRAME_NUM lines emitted before motions.
		/// </summary>
		public override PostProcessorAddon.Model.StatementTranslationData GetTranslation(ISetBaseStatement statement)
		{
			string stRsl = string.Empty;
			string stTargetPointString = string.Empty;

			return new Model.StatementTranslationData(statement, stRsl, stTargetPointString);
		}

		/// <summary>
		/// Produces a system variable assignment: property 'Speed' with expression '10' gives ':
		/// $Speed=10 ;'.
		/// </summary>
		public override PostProcessorAddon.Model.StatementTranslationData GetTranslation(ISetPropertyStatement statement)
		{
			string tStat = string.Empty;
			tStat = tStat + "    : " + "$" + statement.TargetPropertyName + "=" + statement.TargetValueExpression + " ;" + GetNewLineSymbol();

			string stTargetPointString = string.Empty;
			return new Model.StatementTranslationData(statement, tStat, stTargetPointString);
		}

		/// <summary>
		/// A true input value waits for ON and false waits for OFF; the port number is written as
		/// given.
		/// </summary>
		public override PostProcessorAddon.Model.StatementTranslationData GetTranslation(IWaitDigitalInputStatement statement)
		{
			// WAIT DI[10]=OFF    ;
			string tValue = "ON";
			if (!statement.InputValue)
				tValue = "OFF";


			string stRsl = string.Format("    :  WAIT DI[{0}]={1}    ;", statement.InputPort, tValue) + GetNewLineSymbol();

			string stTargetPointString = string.Empty;
			return new Model.StatementTranslationData(statement, stRsl, stTargetPointString);

		}

		/// <summary>
		/// A return statement yields no text and no declaration.
		/// </summary>
		public override PostProcessorAddon.Model.StatementTranslationData GetTranslation(IReturnStatement statement)
		{
			string stRsl = string.Empty;
			string stTargetPointString = string.Empty;
			return new Model.StatementTranslationData(statement, stRsl, stTargetPointString);
		}

		/// <summary>
		/// The output state maps true to ON and false to OFF, so port 3 set to false gives
		/// DO[3]=OFF.
		/// </summary>
		public override PostProcessorAddon.Model.StatementTranslationData GetTranslation(ISetDigitalOutputStatement statement)
		{
			string stEnumVal = "ON";
			if (!statement.OutputValue)
				stEnumVal = "OFF";

			string tStatement = string.Format("    :  DO[{0}]={1} ;", statement.OutputPort, stEnumVal) + GetNewLineSymbol();
			string tStatementOnTxt = string.Empty;

			PostProcessorAddon.Model.StatementTranslationData sData = new PostProcessorAddon.Model.StatementTranslationData(statement, tStatement, tStatementOnTxt);

			return sData;

		}

		/// <summary>
		/// Setting a tool writes nothing; tool numbers come out only as UTOOL_NUM lines before
		/// motions.
		/// </summary>
		public override PostProcessorAddon.Model.StatementTranslationData GetTranslation(ISetToolStatement statement)
		{
			string stRsl = string.Empty;
			string stTargetPointString = string.Empty;
			return new Model.StatementTranslationData(statement, stRsl, stTargetPointString);
		}

		/// <summary>
		/// As with IF, the condition gets a '$' prefix and '==' becomes '='; the loop is closed by
		/// GetEndWhile.
		/// </summary>
		public override PostProcessorAddon.Model.StatementTranslationData GetTranslation(IWhileStatement statement)
		{
			string tText = string.Format("    :  WHILE (${0}) DO ;", statement.Condition) + GetNewLineSymbol();
			tText = tText.Replace("==", "=");
			string tStatement = string.Empty;

			PostProcessorAddon.Model.StatementTranslationData sData = new PostProcessorAddon.Model.StatementTranslationData(statement, tText, tStatement);
			return sData;
		}

		/// <summary>
		/// This function is responisible for retrieving the charter string for a new line in the ouput text file
		/// The standard output is for windows "\r\n", but you can also use "\n" for linux
		/// </summary>
		/// <returns>String together with newline character</returns>
		public override string GetNewLineSymbol() { return "\r\n"; }

		/// <summary>
		/// This function will return the get the part of the program representing the head of the routine
		/// </summary>
		/// <returns>string containing the statement for the beginning of the routine</returns>
		public override string GetRoutineHeader(string routineName)
		{
			// generate the header
			string text = string.Empty;

			// The same clock reading feeds CREATE and MODIFIED, so both stamps are identical. The
			// year keeps its last two digits through Substring(2), and month, day, hour, minute
			// and second are padded to two digits.
			DateTime dt = DateTime.Now;
			text += "/PROG " + routineName + GetNewLineSymbol();
			text += "/ATTR" + GetNewLineSymbol();
			text += "OWNER = MNEDITOR;" + GetNewLineSymbol();
			text += "COMMENT = \"RSL generated Program\";" + GetNewLineSymbol();
			text += "PROG_SIZE = 64000;" + GetNewLineSymbol();
			text += "CREATE = DATE " + string.Format("{0}", dt.Year).Substring(2) + "-" + string.Format("{0}", dt.Month).PadLeft(2, '0') + "-" + string.Format("{0}", dt.Day).PadLeft(2, '0') + "  TIME " + string.Format("{0}", dt.Hour).PadLeft(2, '0') + ":" + string.Format("{0}", dt.Minute).PadLeft(2, '0') + ":" + string.Format("{0}", dt.Second).PadLeft(2, '0') + ";" + GetNewLineSymbol();
			text += "MODIFIED = DATE " + string.Format("{0}", dt.Year).Substring(2) + "-" + string.Format("{0}", dt.Month).PadLeft(2, '0') + "-" + string.Format("{0}", dt.Day).PadLeft(2, '0') + "  TIME " + string.Format("{0}", dt.Hour).PadLeft(2, '0') + ":" + string.Format("{0}", dt.Minute).PadLeft(2, '0') + ":" + string.Format("{0}", dt.Second).PadLeft(2, '0') + ";" + GetNewLineSymbol();
			text += "FILE_NAME =" + routineName + ";" + GetNewLineSymbol();
			text += "VERSION = 0;";
			text += GetNewLineSymbol();

			return text;
		}

		/// <summary>
		/// This function will return the representation of the footer for the routine
		/// </summary>
		/// <returns>a string containing the ending of the routine</returns>
		public override string GetRoutineFooter(string routineName)
		{
			// /END closes each routine, matching the /PROG line written by GetRoutineHeader.
			return "/END" + GetNewLineSymbol();
		}

		/// <summary>
		/// Get the part of the statement that represents the Else part
		/// </summary>
		/// <returns>The string containing the statement for the else</returns>
		public override string GetElse()
		{
			string text = string.Empty;

			text += "    :  ELSE ;" + GetNewLineSymbol();
			return text;
		}

		/// <summary>
		/// Get the part of the statement that represents the end of if part
		/// </summary>
		/// <returns>The string containg the statement for ending a if statement</returns>
		public override string GetEndIf()
		{
			string text = string.Empty;

			text += "    :  ENDIF ;" + GetNewLineSymbol();
			return text;
		}


		/// <summary>
		/// Closes a loop opened by the WHILE line from the while translation.
		/// </summary>
		public override string GetEndWhile()
		{
			string text = string.Empty;

			text += "    :  ENDWHILE ;" + GetNewLineSymbol();
			return text;
		}

		#region private vars
		/// <summary>
		/// These hold the last frame and tool names seen by any motion of this instance. 'init'
		/// makes the first comparison report a change unless a name is literally 'init'. The values
		/// are never reset here, so they carry across routines translated by the same instance.
		/// </summary>
		string previousUserFrameName = "init";
		string previousUserToolName = "init";

		/// <summary>
		/// Returns true when the name differs from the one stored by the previous call, then stores
		/// it. Two moves in 'Uframe2' in a row give true, then false.
		/// </summary>
		bool CheckIfUserFrameChanged(string baseName)
		{
			bool tChanged = false;
			if (previousUserFrameName != baseName)
				tChanged = true;

			previousUserFrameName = baseName;
			return tChanged;
		}

		/// <summary>
		/// Same rule as the frame check, applied to tool names, with its own stored name.
		/// </summary>
		bool CheckIfUserToolChanged(string toolName)
		{
			bool tChanged = false;
			if (previousUserToolName != toolName)
				tChanged = true;

			previousUserToolName = toolName;
			return tChanged;
		}

		/// <summary>
		/// Keeps every character that char.IsNumber accepts, in order, and drops the rest, so
		/// 'Frame1a2' gives '12'. An empty name, or one with no digits, gives an empty string,
		/// which then appears as an empty number in the output lines.
		/// </summary>
		string ExtractNumbers(string strValue)
		{
			string strTemp = string.Empty;
			
			if(strValue.Length == 0)
			{
				return "";
			}

			foreach (char c in strValue.ToCharArray())
			{
				if (char.IsNumber(c))
					strTemp += c.ToString();
			}

			if (strTemp == string.Empty)
				return "";

			return strTemp;
		}
		#endregion
		/// <summary>
		/// The main routine and the program as a whole get no extra header or footer; only the
		/// per-routine /PROG and /END lines wrap the text.
		/// </summary>
		public override string GetMainRoutineFooter()
		{
			return string.Empty;
		}

		public override string GetMainRoutineHeader()
		{
			return string.Empty;
		}

		public override string GetProgramFooter(string programName)
		{
			return string.Empty;
		}

		public override string GetProgramHeader(string programName)
		{
			return string.Empty;
		}

	}
}
