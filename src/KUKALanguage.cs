using System.Globalization;
using PostProcessorAddon.Model;
using VisualComponents.Create3D;

namespace PostProcessorAddon.RobotLanguages
{
    /// <summary>
    /// Translates simulation statements into KUKA KRL text for KUKAInterpreter. Motions write a PTP or LIN line to
    /// a named point, and the point's E6POS declaration goes into PROG1.DAT.
    /// </summary>
    public class KUKALanguage : RobotLanguageAbstract
    {
        public override int IndentationSpace { get { return 2; } }
        public override char IndentationSign { get { return ' '; } }

        /// <summary>
        /// A frame aggregate: X, Y and Z from the matrix, A about Z, B about Y and C about X from its rotation.
        /// </summary>
        private string GetFrame(Matrix matrix)
        {
            Vector3 wpr = matrix.GetWPR();
            return string.Format(CultureInfo.InvariantCulture, "{{X {0:0.###},Y {1:0.###},Z {2:0.###},A {3:0.###},B {4:0.###},C {5:0.###}}}",
                matrix.Px, matrix.Py, matrix.Pz, wpr.Z, wpr.Y, wpr.X);
        }

        private string GetPointDeclaration(string pointName, IPositionFrame positionFrame)
        {
            return string.Format("DECL E6POS {0}={1}", pointName, GetFrame(positionFrame.Position)) + GetNewLineSymbol();
        }

        public override StatementTranslationData GetTranslation(IBreakStatement statement)
        {
            return new StatementTranslationData(statement, "EXIT" + GetNewLineSymbol(), string.Empty);
        }

        public override StatementTranslationData GetTranslation(ICallStatement statement)
        {
            // A call without a routine writes a placeholder comment instead of a call.
            string str = string.Format(";Call of unknown Subroutine{0}", GetNewLineSymbol());
            if (statement.CallRoutine != null)
                str = string.Format("{0}()", statement.CallRoutine.ToString().Replace(" ", "_")) + GetNewLineSymbol();

            return new StatementTranslationData(statement, str, string.Empty);
        }

        public override StatementTranslationData GetTranslation(ICommentStatement statement)
        {
            return new StatementTranslationData(statement, string.Format(";{0}", statement.Comment) + GetNewLineSymbol(), string.Empty);
        }

        public override StatementTranslationData GetTranslation(IDelayStatement statement)
        {
            return new StatementTranslationData(statement, string.Format(CultureInfo.InvariantCulture, "WAIT SEC {0}", statement.Delay) + GetNewLineSymbol(), string.Empty);
        }

        public override StatementTranslationData GetTranslation(IHaltStatement statement)
        {
            return new StatementTranslationData(statement, "HALT" + GetNewLineSymbol(), string.Empty);
        }

        public override StatementTranslationData GetTranslation(IIfStatement statement)
        {
            return new StatementTranslationData(statement, string.Format("IF {0} THEN", statement.Condition) + GetNewLineSymbol(), string.Empty);
        }

        /// <summary>
        /// A PTP to the first position, named after that position.
        /// </summary>
        public override StatementTranslationData GetTranslation(IJointMotionStatement statement)
        {
            IPositionFrame positionFrame = statement.Positions[0];
            string str = string.Format("PTP {0}", positionFrame.Name) + GetNewLineSymbol();

            return new StatementTranslationData(statement, str, GetPointDeclaration(positionFrame.Name, positionFrame));
        }

        public override StatementTranslationData GetTranslation(ILinearMotionStatement statement)
        {
            IPositionFrame positionFrame = statement.Positions[0];
            string str = string.Format("LIN {0}", positionFrame.Name) + GetNewLineSymbol();

            return new StatementTranslationData(statement, str, GetPointDeclaration(positionFrame.Name, positionFrame));
        }

        /// <summary>
        /// One LIN and one declaration per schema position, named by the statement name followed by the point name.
        /// </summary>
        public override StatementTranslationData GetTranslation(IPathStatement statement)
        {
            string str = string.Empty;
            string adds = string.Empty;
            foreach (IPositionFrame positionFrame in statement.SchemaPositions)
            {
                string pointName = statement.Name + positionFrame.Name;
                str += string.Format("LIN {0}", pointName) + GetNewLineSymbol();
                adds += GetPointDeclaration(pointName, positionFrame);
            }

            return new StatementTranslationData(statement, str, adds);
        }

        public override StatementTranslationData GetTranslation(IPrintStatement statement)
        {
            return new StatementTranslationData(statement, string.Format("MsgNotify(\"{0}\")", statement.Message) + GetNewLineSymbol(), string.Empty);
        }

        public override StatementTranslationData GetTranslation(IReturnStatement statement)
        {
            return new StatementTranslationData(statement, "RETURN" + GetNewLineSymbol(), string.Empty);
        }

        /// <summary>
        /// A relative frame is joined onto the current one with KRL's geometric operator.
        /// </summary>
        public override StatementTranslationData GetTranslation(ISetBaseStatement statement)
        {
            return new StatementTranslationData(statement, string.Format(statement.IsRelative ? "$BASE=$BASE:{0}" : "$BASE={0}", GetFrame(statement.Position)) + GetNewLineSymbol(), string.Empty);
        }

        public override StatementTranslationData GetTranslation(ISetDigitalOutputStatement statement)
        {
            string str = string.Format("$OUT[{0}]={1}", statement.OutputPort, statement.OutputValue ? "TRUE" : "FALSE") + GetNewLineSymbol();

            return new StatementTranslationData(statement, str, string.Empty);
        }

        public override StatementTranslationData GetTranslation(ISetPropertyStatement statement)
        {
            string str = string.Format("{0}={1}", statement.TargetPropertyName, statement.TargetValueExpression) + GetNewLineSymbol();

            return new StatementTranslationData(statement, str, string.Empty);
        }

        public override StatementTranslationData GetTranslation(ISetToolStatement statement)
        {
            return new StatementTranslationData(statement, string.Format(statement.IsRelative ? "$TOOL=$TOOL:{0}" : "$TOOL={0}", GetFrame(statement.Position)) + GetNewLineSymbol(), string.Empty);
        }

        public override StatementTranslationData GetTranslation(IWaitDigitalInputStatement statement)
        {
            string str = string.Format("WAIT FOR $IN[{0}]=={1}", statement.InputPort, statement.InputValue ? "TRUE" : "FALSE") + GetNewLineSymbol();

            return new StatementTranslationData(statement, str, string.Empty);
        }

        public override StatementTranslationData GetTranslation(IWhileStatement statement)
        {
            return new StatementTranslationData(statement, string.Format("WHILE {0}", statement.Condition) + GetNewLineSymbol(), string.Empty);
        }

        /// <summary>
        /// KUKAInterpreter writes the file wrappers itself, so the program wrappers are empty.
        /// </summary>
        public override string GetProgramHeader(string programName)
        {
            return string.Empty;
        }

        public override string GetProgramFooter(string programName)
        {
            return string.Empty;
        }

        /// <summary>
        /// The module name that KUKAInterpreter writes after DEF and DEFDAT; KRL requires the name of the files,
        /// PROG1.
        /// </summary>
        public override string GetMainRoutineHeader()
        {
            return "PROG1";
        }

        public override string GetMainRoutineFooter()
        {
            return "END" + GetNewLineSymbol();
        }

        public override string GetRoutineHeader(string routineName)
        {
            return string.Format("DEF {0}()", routineName) + GetNewLineSymbol();
        }

        public override string GetRoutineFooter(string routineName)
        {
            return "END" + GetNewLineSymbol();
        }

        public override string GetEndWhile()
        {
            return "ENDWHILE" + GetNewLineSymbol();
        }

        public override string GetEndIf()
        {
            return "ENDIF" + GetNewLineSymbol();
        }

        public override string GetElse()
        {
            return "ELSE" + GetNewLineSymbol();
        }

        /// <summary>
        /// KUKAInterpreter writes its own lines with "\n", so every line ends the same way.
        /// </summary>
        public override string GetNewLineSymbol()
        {
            return "\n";
        }
    }
}
