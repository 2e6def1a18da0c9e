/*
 * Turns simulation statements into URScript lines, with one GetTranslation overload for each
 * statement kind; RobotProgramDataCollector picks the overload at run time for each statement, in
 * program order. Poses go inline in the motion lines through GetPose, so every translation here
 * carries an empty declaration. RobotProgrammDataHelpers.AddToText later indents these lines and
 * closes IF and WHILE blocks with GetElse, GetEndIf and GetEndWhile. Poses, joints, speeds and
 * delays are formatted with the invariant culture, so decimals use a point whatever the machine's
 * locale.
 */
using System;
using System.Globalization;
using System.Linq;
using PostProcessorAddon.Model;
using VisualComponents.Create3D;

namespace PostProcessorAddon.RobotLanguages
{
    /// <summary>
    /// Translates simulation statements into URScript for URInterpreter. Positions are poses p[x, y, z, rx, ry, rz]
    /// in metres with the rotation as a rotation vector; joint values are in radians.
    /// </summary>
    internal class URLanguage : RobotLanguageAbstract
    {
        /// <summary>
        /// The rotation vector is the rotation's axis scaled by its angle, taken from the quaternion with a
        /// non-negative scalar part, so the angle is at most pi.
        /// </summary>
        private string GetPose(Matrix matrix)
        {
            // q.X is used as the quaternion's scalar part and Y, Z, W as its vector part.
            Vector3 q = matrix.GetQuaternion();
            // This is sin(angle/2). Max guards against rounding pushing 1 - X² slightly below
            // zero, which would make Sqrt return NaN.
            double sin = Math.Sqrt(Math.Max(0, 1 - q.X * q.X));
            // scale = angle / sin(angle/2), with angle = 2·acos(|X|). A negative X flips the sign,
            // which is the same as negating the quaternion. Example, 90° about Z: q = (0.7071, 0,
            // 0, 0.7071), sin = 0.7071, angle = 1.5708, scale = 2.2214, so rz = 1.5708. With no
            // rotation (X = 1), sin is 0 and scale is 0, which avoids a division by zero and gives
            // [0, 0, 0].
            double scale = sin < 1e-12 ? 0 : (q.X < 0 ? -1 : 1) * 2 * Math.Acos(Math.Min(1, Math.Abs(q.X))) / sin;
            // Positions are divided by 1000, so a Px of 250 becomes 0.25.
            double[] values = { matrix.Px / 1000, matrix.Py / 1000, matrix.Pz / 1000, q.Y * scale, q.Z * scale, q.W * scale };
            // At most five decimals are written, and trailing zeros are dropped.
            return "p[" + string.Join(", ", values.Select(v => v.ToString("0.#####", CultureInfo.InvariantCulture))) + "]";
        }

        public override StatementTranslationData GetTranslation(IBreakStatement statement)
        {
            return new StatementTranslationData(statement, "break" + GetNewLineSymbol(), string.Empty);
        }

        public override StatementTranslationData GetTranslation(ICallStatement statement)
        {
            // A call without a routine writes a placeholder comment instead of a call.
            string str = "# Call of unknown Subroutine" + GetNewLineSymbol();
            // Spaces become underscores, matching the routine names that RobotProgramDataCollector
            // builds; "Pick Part" becomes "Pick_Part()".
            if (statement.CallRoutine != null)
                str = string.Format("{0}()", statement.CallRoutine.ToString().Replace(" ", "_")) + GetNewLineSymbol();

            return new StatementTranslationData(statement, str, string.Empty);
        }

        public override StatementTranslationData GetTranslation(ICommentStatement statement)
        {
            return new StatementTranslationData(statement, string.Format("# {0}", statement.Comment) + GetNewLineSymbol(), string.Empty);
        }

        public override StatementTranslationData GetTranslation(IDelayStatement statement)
        {
            return new StatementTranslationData(statement, string.Format(CultureInfo.InvariantCulture, "sleep({0})", statement.Delay) + GetNewLineSymbol(), string.Empty);
        }

        public override StatementTranslationData GetTranslation(IHaltStatement statement)
        {
            return new StatementTranslationData(statement, "halt" + GetNewLineSymbol(), string.Empty);
        }

        public override StatementTranslationData GetTranslation(IIfStatement statement)
        {
            // The colon opens the block; AddToText writes the nested statements one level deeper
            // and then the closing "end".
            return new StatementTranslationData(statement, string.Format("if {0}:", statement.Condition) + GetNewLineSymbol(), string.Empty);
        }

        /// <summary>
        /// A movej to the statement's joint values at its joint speed.
        /// </summary>
        public override StatementTranslationData GetTranslation(IJointMotionStatement statement)
        {
            // Degrees become radians: 90 is written as 1.5708.
            string joints = string.Join(", ", statement.JointValues.Select(v => (v * Math.PI / 180).ToString("0.#####", CultureInfo.InvariantCulture)));
            string str = string.Format(CultureInfo.InvariantCulture, "movej([{0}], v={1})", joints, statement.JointSpeed) + GetNewLineSymbol();

            return new StatementTranslationData(statement, str, string.Empty);
        }

        /// <summary>
        /// A movel to the first position at the statement's Cartesian speed in m/s.
        /// </summary>
        public override StatementTranslationData GetTranslation(ILinearMotionStatement statement)
        {
            // MaxSpeed is divided by 1000, so 500 becomes v=0.5.
            string str = string.Format(CultureInfo.InvariantCulture, "movel({0}, v={1})", GetPose(statement.Positions[0].Position), statement.MaxSpeed / 1000) + GetNewLineSymbol();

            return new StatementTranslationData(statement, str, string.Empty);
        }

        /// <summary>
        /// One movel per schema position, at that row's MaxSpeed.
        /// </summary>
        public override StatementTranslationData GetTranslation(IPathStatement statement)
        {
            string str = string.Empty;
            for (int i = 0; i < statement.SchemaPositions.Count; i++)
            {
                double speed = Convert.ToDouble(statement.GetSchemaValue(i, "MaxSpeed")) / 1000;
                str += string.Format(CultureInfo.InvariantCulture, "movel({0}, v={1})", GetPose(statement.SchemaPositions[i].Position), speed) + GetNewLineSymbol();
            }

            return new StatementTranslationData(statement, str, string.Empty);
        }

        public override StatementTranslationData GetTranslation(IPrintStatement statement)
        {
            return new StatementTranslationData(statement, string.Format("textmsg(\"{0}\")", statement.Message) + GetNewLineSymbol(), string.Empty);
        }

        public override StatementTranslationData GetTranslation(IReturnStatement statement)
        {
            return new StatementTranslationData(statement, "return" + GetNewLineSymbol(), string.Empty);
        }

        /// <summary>
        /// The base becomes a pose variable named after it; a relative pose is applied to its current value.
        /// </summary>
        public override StatementTranslationData GetTranslation(ISetBaseStatement statement)
        {
            string baseName = "base";
            // Without a base object, the variable is named "base".
            if (statement.Base != null)
                baseName = statement.Base.Name;

            // A relative move composes the current pose with the new one through pose_trans.
            return new StatementTranslationData(statement, string.Format(statement.IsRelative ? "{0} = pose_trans({0}, {1})" : "{0} = {1}", baseName, GetPose(statement.Position)) + GetNewLineSymbol(), string.Empty);
        }

        public override StatementTranslationData GetTranslation(ISetDigitalOutputStatement statement)
        {
            // URScript booleans are capitalised, so the value is written as True or False.
            string str = string.Format("set_digital_out({0}, {1})", statement.OutputPort, statement.OutputValue ? "True" : "False") + GetNewLineSymbol();

            return new StatementTranslationData(statement, str, string.Empty);
        }

        public override StatementTranslationData GetTranslation(ISetPropertyStatement statement)
        {
            string str = string.Format("{0} = {1}", statement.TargetPropertyName, statement.TargetValueExpression) + GetNewLineSymbol();

            return new StatementTranslationData(statement, str, string.Empty);
        }

        public override StatementTranslationData GetTranslation(ISetToolStatement statement)
        {
            // A relative tool offset is composed onto the current TCP offset.
            return new StatementTranslationData(statement, string.Format(statement.IsRelative ? "set_tcp(pose_trans(get_tcp_offset(), {0}))" : "set_tcp({0})", GetPose(statement.Position)) + GetNewLineSymbol(), string.Empty);
        }

        /// <summary>
        /// Loops until the input has the value.
        /// </summary>
        public override StatementTranslationData GetTranslation(IWaitDigitalInputStatement statement)
        {
            // These three lines form one translation, and AddToText adds the indentation prefix
            // only once, so the sync() and end lines get no indentation. sync() makes each check
            // wait one control cycle.
            string str = string.Format("while get_digital_in({0}) != {1}:", statement.InputPort, statement.InputValue ? "True" : "False") + GetNewLineSymbol() +
                "sync()" + GetNewLineSymbol() + "end" + GetNewLineSymbol();

            return new StatementTranslationData(statement, str, string.Empty);
        }

        public override StatementTranslationData GetTranslation(IWhileStatement statement)
        {
            return new StatementTranslationData(statement, string.Format("while {0}:", statement.Condition) + GetNewLineSymbol(), string.Empty);
        }

        /// <summary>
        /// URInterpreter writes its own def and end lines; these are URScript's plain forms.
        /// </summary>
        public override string GetProgramHeader(string programName)
        {
            return string.Format("def {0}():", programName) + GetNewLineSymbol();
        }

        public override string GetProgramFooter(string programName)
        {
            return "end" + GetNewLineSymbol();
        }

        public override string GetMainRoutineHeader()
        {
            // RobotProgramDataCollector stores this as the main routine's Header, whatever the
            // routine's own name is.
            return "def main():" + GetNewLineSymbol();
        }

        public override string GetMainRoutineFooter()
        {
            return "end" + GetNewLineSymbol();
        }

        public override string GetRoutineHeader(string routineName)
        {
            // routineName arrives with its spaces already replaced by underscores.
            return string.Format("def {0}():", routineName) + GetNewLineSymbol();
        }

        public override string GetRoutineFooter(string routineName)
        {
            return "end" + GetNewLineSymbol();
        }

        public override string GetEndWhile()
        {
            // WHILE, IF and the main routine all close with the same "end"; AddToText places it at
            // the block's own indentation.
            return "end" + GetNewLineSymbol();
        }

        public override string GetEndIf()
        {
            return "end" + GetNewLineSymbol();
        }

        public override string GetElse()
        {
            // AddToText writes this after every IF, even when the ELSE block is empty, so each
            // translated IF contains an "else:" line.
            return "else:" + GetNewLineSymbol();
        }

        public override string GetNewLineSymbol()
        {
            // Each translated line ends with a bare line feed.
            return "\n";
        }
    }
}
