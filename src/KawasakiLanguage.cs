/*
 * Translates each kind of program statement into text for a Kawasaki-style controller, returning a
 * program line and, for motions and frames, a separate declaration line. Joint, linear and path
 * translations share the previousSpeed and previousAccuracy fields. A speed or accuracy line is
 * therefore emitted only when the value differs from the last motion translated by the same
 * instance, which makes translation order matter. Header, footer and block methods supply the
 * surrounding program structure, and most lines end with the carriage return and line feed from
 * GetNewLineSymbol.
 */
using System;
using System.Globalization;
using System.Windows;
using VisualComponents.Create3D;
using PostProcessorAddon.Model;

namespace PostProcessorAddon.RobotLanguages
{
    class KawasakiLanguage : RobotLanguageAbstract
    {
        /// <summary>
        /// Each nesting level is indented by two IndentationSign characters, that is, two spaces.
        /// </summary>
        public override int IndentationSpace
        {
            get { return 2; }
        }

        public override char IndentationSign
        {
            get { return ' '; }
        }

        /// <summary>
        /// These hold the last speed and accuracy written, as invariant-culture strings. "init"
        /// never equals a formatted number, so the first motion an instance translates emits both
        /// lines. Joint motions store their unscaled joint speed here, while linear and path
        /// motions store their maximum speed in the same field. Comparisons are therefore made on
        /// the formatted text regardless of statement kind.
        /// </summary>
        private string previousSpeed = "init";
        private string previousAccuracy = "init";

        /// <summary>
        /// Returns turn indices for joints 1, 4 and 6, followed by the frame's configuration value,
        /// reading only the statement's first position. Each index is the angle divided by 90 and
        /// truncated toward zero, then lowered by one for negative angles. For example, 100 gives 1
        /// and -45 gives 0 - 1 = -1.
        /// </summary>
        private int[] GetConfiguration(IPositionStatement positionStatement)
        {
            IPositionFrame positionFrame = positionStatement.Positions[0];
            var j = positionFrame.InternalJointValues;
            int configs = positionFrame.Configuration;
            int c1 = (int)(j[0] / 90);
            if (j[0] < 0)
                c1 -= 1;

            int c4 = (int)(j[3] / 90);
            if (j[3] < 0)
                c4 -= 1;

            int c6 = (int)(j[5] / 90);
            if (j[5] < 0)
                c6 -= 1;

            return new[] { c1, c4, c6, configs };
        }

        /// <summary>
        /// Fills six slots with 9E9 and copies the external joint values over the first of them;
        /// values past the sixth are ignored. For example, the values 10 and 20 give {10, 20, 9E9,
        /// 9E9, 9E9, 9E9}.
        /// </summary>
        private double[] GetExternalJointValues(IPositionStatement positionStatement)
        {
            IPositionFrame positionFrame = positionStatement.Positions[0];
            var result = new double[] { 9E9, 9E9, 9E9, 9E9, 9E9, 9E9 };
            for (int i = 0; i < positionFrame.ExternalJointValues.Count; i++)
            {
                if (i >= 6)
                    break;
                result[i] = positionFrame.ExternalJointValues[i];
            }
            return result;
        }

        /// <summary>
        /// Same padding as bracketed text: two values give "[10,20,9E9,9E9,9E9,9E9]", and none give
        /// six 9E9 entries. With more than six, the first loop closes the bracket at index 5 and
        /// the second loop does not run. The decimal separator is always a point.
        /// </summary>
        private string GetExternalJointValuesAsString(IPositionStatement positionStatement)
        {
            IPositionFrame positionFrame = positionStatement.Positions[0];
            var result = "[";
            for (int i = 0; i < positionFrame.ExternalJointValues.Count; i++)
            {
                if (i == 5)
                {
                    result += positionFrame.ExternalJointValues[i].ToString(CultureInfo.InvariantCulture) + "]";
                    break;
                }
                result += positionFrame.ExternalJointValues[i].ToString(CultureInfo.InvariantCulture) + ",";
            }
            // Starting at the count of real values means this loop only pads the slots the first
            // loop left open.
            for (int i = positionFrame.ExternalJointValues.Count; i < 6; i++)
            {
                if (i == 5)
                {
                    result += "9E9]";
                    break;
                }
                result += "9E9,";
            }
            return result;
        }

        /// <summary>
        /// Fills a fresh controller target from the statement's first position, then maps its
        /// Cartesian speed to the name of the largest threshold it reaches. For motion types other
        /// than jointed or linear, the speed stays 0 and gives "v5". For example, 1200 gives
        /// "v1000", 5500 gives "vmax" and 9 gives "v5".
        /// </summary>
        private string GetSpeedName(IPositionStatement positionStatement)
        {
            IPositionFrame positionFrame = positionStatement.Positions[0];
            IMotionTarget target = positionFrame.Controller.CreateTarget();
            PositionFrameHelper.FillTargetFromPosition(target, positionStatement, positionFrame);
            double speed = 0;
            if (target.MotionType == MotionType.JointedMotion)
                speed = target.CartesianSpeed;

            if (target.MotionType == MotionType.LinearMotion)
                speed = target.CartesianSpeed;

            if (speed >= 7000)
                return "v7000";

            if (speed >= 6000)
                return "v6000";

            if (speed >= 5000)
                return "vmax";

            if (speed >= 4000)
                return "v4000";

            if (speed >= 3000)
                return "v3000";

            if (speed >= 2500)
                return "v2500";

            if (speed >= 2000)
                return "v2000";

            if (speed >= 1500)
                return "v1500";

            if (speed >= 1000)
                return "v1000";

            if (speed >= 800)
                return "v800";

            if (speed >= 600)
                return "v600";

            if (speed >= 500)
                return "v500";

            if (speed >= 400)
                return "v400";

            if (speed >= 300)
                return "v300";

            if (speed >= 200)
                return "v200";

            if (speed >= 100)
                return "v100";

            if (speed >= 80)
                return "v80";

            if (speed >= 60)
                return "v60";

            if (speed >= 50)
                return "v50";

            if (speed >= 40)
                return "v40";

            if (speed >= 30)
                return "v30";

            if (speed >= 20)
                return "v20";

            if (speed >= 10)
                return "v10";

            return "v5";
        }

        /// <summary>
        /// Derives a zone size from the target's accuracy. Digital units and absolute millimetres
        /// are used as they are, while relative-to-speed multiplies the value by the Cartesian
        /// speed: 0.1 at 500 gives 50, so "z50". Below 1, or for any other accuracy method, the
        /// result is "fine".
        /// </summary>
        private string GetZoneName(IPositionStatement positionStatement)
        {
            IPositionFrame positionFrame = positionStatement.Positions[0];
            IMotionTarget target = positionFrame.Controller.CreateTarget();
            PositionFrameHelper.FillTargetFromPosition(target, positionStatement, positionFrame);
            double zone = 0;
            if (target.AccuracyMethod == AccuracyMethod.DigitalUnits)
                zone = target.AccuracyValue;

            if (target.AccuracyMethod == AccuracyMethod.RelativeToSpeed)
                zone = target.AccuracyValue * target.CartesianSpeed;

            if (target.AccuracyMethod == AccuracyMethod.AbsoluteMillimeters)
                zone = target.AccuracyValue;

            if (zone >= 200)
                return "z200";

            if (zone >= 150)
                return "z150";

            if (zone >= 100)
                return "z100";

            if (zone >= 80)
                return "z80";

            if (zone >= 60)
                return "z60";

            if (zone >= 50)
                return "z50";

            if (zone >= 40)
                return "z40";

            if (zone >= 30)
                return "z30";

            if (zone >= 20)
                return "z20";

            if (zone >= 15)
                return "z15";

            if (zone >= 10)
                return "z10";

            if (zone >= 5)
                return "z5";

            if (zone >= 1)
                return "z1";


            return "fine";
        }

        /// <summary>
        /// Break, halt and return carry no data, so each writes one fixed keyword line and an empty
        /// declaration.
        /// </summary>
        public override StatementTranslationData GetTranslation(IBreakStatement statement)
        {
            string translatedProgramText = $"BREAK{GetNewLineSymbol()}";
            string translatedDeclarationText = string.Empty;

            return new StatementTranslationData(statement, translatedProgramText, translatedDeclarationText);
        }

        /// <summary>
        /// The routine's ToString text has its spaces replaced by underscores and is upper-cased,
        /// so "pick part" becomes "CALL PICK_PART". With no routine set, a placeholder line is
        /// written instead, still with no declaration.
        /// </summary>
        public override StatementTranslationData GetTranslation(ICallStatement statement)
        {
            string translatedProgramText = string.Empty;
            string translatedDeclarationText = string.Empty;
            if (statement.CallRoutine != null)
            {
                translatedProgramText = $"CALL {statement.CallRoutine.ToString().Replace(" ", "_").ToUpper()}{GetNewLineSymbol()}";
                translatedDeclarationText = string.Empty;
            }
            else
            {
                translatedProgramText = $"CALL of unknown Subroutine{GetNewLineSymbol()}";
            }
            
            return new StatementTranslationData(statement, translatedProgramText, translatedDeclarationText);
        }

        /// <summary>
        /// The comment text follows the semicolon exactly as given.
        /// </summary>
        public override StatementTranslationData GetTranslation(ICommentStatement statement)
        {
            string translatedProgramText = $";{statement.Comment}{GetNewLineSymbol()}";
            string translatedDeclarationText = string.Empty;

            return new StatementTranslationData(statement, translatedProgramText, translatedDeclarationText);
        }

        /// <summary>
        /// Invariant formatting keeps a point as the decimal separator, so a delay of 1.5 is
        /// written as "DELAY 1.5" whatever the machine's culture.
        /// </summary>
        public override StatementTranslationData GetTranslation(IDelayStatement statement)
        {
            string translatedProgramText = FormattableString.Invariant($"DELAY {statement.Delay}{GetNewLineSymbol()}");
            string translatedDeclarationText = string.Empty;

            return new StatementTranslationData(statement, translatedProgramText, translatedDeclarationText);
        }

        public override StatementTranslationData GetTranslation(IHaltStatement statement)
        {
            string translatedProgramText = $"HALT{GetNewLineSymbol()}";
            string translatedDeclarationText = string.Empty;

            return new StatementTranslationData(statement, translatedProgramText, translatedDeclarationText);
        }

        /// <summary>
        /// The condition text is inserted as given, with no translation of its operators.
        /// </summary>
        public override StatementTranslationData GetTranslation(IIfStatement statement)
        {
            string translatedProgramText = $"IF {statement.Condition} THEN {GetNewLineSymbol()}";
            string translatedDeclarationText = string.Empty;

            return new StatementTranslationData(statement, translatedProgramText, translatedDeclarationText);
        }

        /// <summary>
        /// A speed or accuracy line comes before the move only when its value differs from the
        /// shared previous value. The joint speed is compared unscaled but written multiplied by
        /// 100, so 0.5 gives "speed 50 always". Each emitted line ends with a newline plus two
        /// spaces, so the next line starts indented.
        /// </summary>
        public override StatementTranslationData GetTranslation(IJointMotionStatement statement)
        {
            string name = statement.Positions[0].Name;
            string speed = string.Empty;
            string accuracy = string.Empty;
            string translatedProgramText = string.Empty;
            string translatedDeclarationText = string.Empty;

            if (previousSpeed != statement.JointSpeed.ToString(CultureInfo.InvariantCulture))
            {
                speed = statement.JointSpeed.ToString(CultureInfo.InvariantCulture);
                string newSpeed = (statement.JointSpeed * 100.0).ToString(CultureInfo.InvariantCulture);
                translatedProgramText += "speed " + newSpeed + " always" + GetNewLineSymbol() + "  ";
                previousSpeed = speed;
            }

            if (previousAccuracy != statement.AccuracyValue.ToString(CultureInfo.InvariantCulture))
            {
                accuracy = statement.AccuracyValue.ToString(CultureInfo.InvariantCulture);
                translatedProgramText += "accuracy " + accuracy + " always" + GetNewLineSymbol() + "  ";
                previousAccuracy = accuracy;
            }

            var values = statement.JointValues;

            translatedProgramText += $"JMOVE #p{name}" + GetNewLineSymbol();
            // The point is named "#p" plus the first position's name. The declaration lists the
            // statement's first six joint values with invariant formatting, while the move line
            // carries only the point name.
            translatedDeclarationText = FormattableString.Invariant($"#p{name} {values[0]} {values[1]} {values[2]} {values[3]} {values[4]} {values[5]}") + GetNewLineSymbol();

            return new StatementTranslationData(statement, translatedProgramText, translatedDeclarationText);
        }

        /// <summary>
        /// Works like the joint translation, but the maximum speed is written unscaled with an
        /// "MM/MIN" unit and the move uses LMOVE. Both translations write the same previous-value
        /// fields, so a linear speed whose text equals the last joint speed text produces no new
        /// speed line.
        /// </summary>
        public override StatementTranslationData GetTranslation(ILinearMotionStatement statement)
        {
            string name = statement.Positions[0].Name;
            string speed = string.Empty;
            string accuracy = string.Empty;
            string translatedProgramText = string.Empty;
            string translatedDeclarationText = string.Empty;

            if (previousSpeed != statement.MaxSpeed.ToString(CultureInfo.InvariantCulture))
            {
                speed = statement.MaxSpeed.ToString(CultureInfo.InvariantCulture);
                translatedProgramText += "speed " + speed + " MM/MIN always" + GetNewLineSymbol() + "  ";
                previousSpeed = speed;
            }

            if (previousAccuracy != statement.AccuracyValue.ToString(CultureInfo.InvariantCulture))
            {
                accuracy = statement.AccuracyValue.ToString(CultureInfo.InvariantCulture);
                translatedProgramText += "accuracy " + accuracy + " always" + GetNewLineSymbol() + "  ";
                previousAccuracy = accuracy;
            }

            var values = statement.JointValues;
            translatedProgramText += $"LMOVE #p{name}" + GetNewLineSymbol();
            translatedDeclarationText = FormattableString.Invariant($"#p{name} {values[0]} {values[1]} {values[2]} {values[3]} {values[4]} {values[5]}") + GetNewLineSymbol();

            return new StatementTranslationData(statement, translatedProgramText, translatedDeclarationText);
        }

        /// <summary>
        /// Emits one LMOVE per schema position, in order, and accumulates one declaration per
        /// position. Joint values come from a fresh target whose matrix is set to the frame's
        /// transformation in its reference. Each point name joins the statement name with the frame
        /// name.
        /// </summary>
        public override StatementTranslationData GetTranslation(IPathStatement statement)
        {
            string translatedProgramText = string.Empty;
            string translatedDeclarationText = string.Empty;
            string speed = string.Empty;
            string accuracy = string.Empty;
            int i = 0;
            foreach (IPositionFrame positionFrame in statement.SchemaPositions)
            {
                IMotionTarget target = positionFrame.Controller.CreateTarget();
                statement.GetSchemaValue(i, "Position");
                target.TargetMatrix = positionFrame.TransformationInReference;

                var values = target.GetAllJointValues();
                // Speed and accuracy come from the schema row at the same index. A value that does
                // not implement IFormattable throws InvalidCastException at the cast, and a null
                // value throws NullReferenceException at ToString.
                object element_Speed = statement.GetSchemaValue(i, "MaxSpeed");
                object element_AccValue = statement.GetSchemaValue(i, "AccuracyValue");

                // The index advances after its last use in this pass, so it stays aligned with the
                // order of SchemaPositions.
                i++;

                string name = statement.Name + positionFrame.Name;
                if (previousSpeed != ((IFormattable)element_Speed).ToString(null, CultureInfo.InvariantCulture))
                {
                    speed = ((IFormattable)element_Speed).ToString(null, CultureInfo.InvariantCulture);
                    // Unlike the joint and linear translations, these lines get no trailing
                    // two-space indentation.
                    translatedProgramText += "speed " + speed + " MM/MIN always" + GetNewLineSymbol();
                    previousSpeed = speed;
                }

                if (previousAccuracy != ((IFormattable)element_AccValue).ToString(null, CultureInfo.InvariantCulture))
                {
                    accuracy = ((IFormattable)element_AccValue).ToString(null, CultureInfo.InvariantCulture);
                    translatedProgramText += "accuracy " + accuracy + " always" + GetNewLineSymbol();
                    previousAccuracy = accuracy;
                }

                translatedProgramText += $"LMOVE #p{name}" + GetNewLineSymbol();
                translatedDeclarationText += FormattableString.Invariant($"#p{name} {values[0]} {values[1]} {values[2]} {values[3]} {values[4]} {values[5]}") + GetNewLineSymbol();
            }

            return new StatementTranslationData(statement, translatedProgramText, translatedDeclarationText);
        }

        public override StatementTranslationData GetTranslation(IPrintStatement statement)
        {
            // The message is placed between double quotes exactly as given.
            string translatedProgramText = $"PRINT \"{statement.Message}\"{GetNewLineSymbol()}";
            string translatedDeclarationText = string.Empty;

            return new StatementTranslationData(statement, translatedProgramText, translatedDeclarationText);
        }

        public override StatementTranslationData GetTranslation(IReturnStatement statement)
        {
            string translatedProgramText = $"RETURN;{GetNewLineSymbol()}";
            string translatedDeclarationText = string.Empty;

            return new StatementTranslationData(statement, translatedProgramText, translatedDeclarationText);
        }

        public override StatementTranslationData GetTranslation(ISetBaseStatement statement)
        {
            // Without a base, "wobj0" is used. The program line assigns the frame and the
            // declaration declares it PERS with the same value. The quaternion is written X, Y, Z,
            // W.
            // A relative pose is instead multiplied onto the current user frame, with no declaration.
            string baseName = "wobj0";
            if (statement.Base != null)
                baseName = statement.Base.Name;

            Matrix m = statement.Position;
            Vector3 quaternion = m.GetQuaternion();
            string translatedProgramText = FormattableString.Invariant($"{baseName}:=[FALSE,TRUE,\"\",[[{m.Px},{m.Py},{m.Pz}],[{quaternion.X},{quaternion.Y},{quaternion.Z},{quaternion.W}]],[[0,0,0],[1,0,0,0]]];") + GetNewLineSymbol();
            string translatedDeclarationText = FormattableString.Invariant($"PERS wobjdata {baseName}:=[FALSE,TRUE,\"\",[[{m.Px},{m.Py},{m.Pz}],[{quaternion.X},{quaternion.Y},{quaternion.Z},{quaternion.W}]],[[0,0,0],[1,0,0,0]]];") + GetNewLineSymbol();
            if (statement.IsRelative)
            {
                translatedProgramText = FormattableString.Invariant($"{baseName}.uframe:=PoseMult({baseName}.uframe,[[{m.Px},{m.Py},{m.Pz}],[{quaternion.X},{quaternion.Y},{quaternion.Z},{quaternion.W}]]);") + GetNewLineSymbol();
                translatedDeclarationText = string.Empty;
            }

            return new StatementTranslationData(statement, translatedProgramText, translatedDeclarationText);
        }

        public override StatementTranslationData GetTranslation(ISetToolStatement statement)
        {
            // Without a tool, "tool0" is used. The fixed tail after the frame is the same for
            // every tool.
            // A relative pose is instead multiplied onto the current tool frame, with no declaration.
            string toolName = "tool0";
            if (statement.Tool != null)
                toolName = statement.Tool.Name;

            Matrix m = statement.Position;
            Vector3 quaternion = m.GetQuaternion();
            string translatedProgramText = FormattableString.Invariant($"{toolName}:=[TRUE,[[{m.Px},{m.Py},{m.Pz}],[{quaternion.X},{quaternion.Y},{quaternion.Z},{quaternion.W}]],[5,[0,0,0.001],[1,0,0,0],0,0,0]];") + GetNewLineSymbol();
            string translatedDeclarationText = FormattableString.Invariant($"PERS tooldata {toolName}:=[TRUE,[[{m.Px},{m.Py},{m.Pz}],[{quaternion.X},{quaternion.Y},{quaternion.Z},{quaternion.W}]],[5,[0,0,0.001],[1,0,0,0],0,0,0]];") + GetNewLineSymbol();
            if (statement.IsRelative)
            {
                translatedProgramText = FormattableString.Invariant($"{toolName}.tframe:=PoseMult({toolName}.tframe,[[{m.Px},{m.Py},{m.Pz}],[{quaternion.X},{quaternion.Y},{quaternion.Z},{quaternion.W}]]);") + GetNewLineSymbol();
                translatedDeclarationText = string.Empty;
            }

            return new StatementTranslationData(statement, translatedProgramText, translatedDeclarationText);
        }

        /// <summary>
        /// The port number is appended to "do", so port 3 gives do3, and the value is written as
        /// the integer that Convert.ToInt32 returns for it.
        /// </summary>
        public override StatementTranslationData GetTranslation(ISetDigitalOutputStatement statement)
        {
            string translatedProgramText = $"SetDO do{statement.OutputPort},{Convert.ToInt32(statement.OutputValue)};{GetNewLineSymbol()}";
            string translatedDeclarationText = string.Empty;

            return new StatementTranslationData(statement, translatedProgramText, translatedDeclarationText);
        }

        /// <summary>
        /// The property name and the value expression are both inserted as given, with a dot before
        /// the name.
        /// </summary>
        public override StatementTranslationData GetTranslation(ISetPropertyStatement statement)
        {
            string translatedProgramText = $".{statement.TargetPropertyName} := {statement.TargetValueExpression};{GetNewLineSymbol()}";
            string translatedDeclarationText = string.Empty;

            return new StatementTranslationData(statement, translatedProgramText, translatedDeclarationText);
        }

        /// <summary>
        /// Mirrors the digital output line: the port becomes "di" plus its number, and the awaited
        /// value goes through Convert.ToInt32.
        /// </summary>
        public override StatementTranslationData GetTranslation(IWaitDigitalInputStatement statement)
        {
            string translatedProgramText = $"WaitDI di{statement.InputPort},{Convert.ToInt32(statement.InputValue)};{GetNewLineSymbol()}";
            string translatedDeclarationText = string.Empty;

            return new StatementTranslationData(statement, translatedProgramText, translatedDeclarationText);
        }

        public override StatementTranslationData GetTranslation(IWhileStatement statement)
        {
            string translatedProgramText = $"WHILE {statement.Condition} DO{GetNewLineSymbol()}";
            string translatedDeclarationText = string.Empty;

            return new StatementTranslationData(statement, translatedProgramText, translatedDeclarationText);
        }

        /// <summary>
        /// A fixed block comes first, followed by a MODULE line carrying the given program name.
        /// </summary>
        public override string GetProgramHeader(string programName)
        {
            return
                "%%%" + GetNewLineSymbol() +
                "   VERSION: 1" + GetNewLineSymbol() +
                "   LANGUAGE: ENGLISH" + GetNewLineSymbol() +
                "%%%" + GetNewLineSymbol() + GetNewLineSymbol() +
                $"MODULE {programName}" + GetNewLineSymbol();
        }

        /// <summary>
        /// The program name is not used, so every program ends with the same ".END" line.
        /// </summary>
        public override string GetProgramFooter(string programName)
        {
            return $".END" + GetNewLineSymbol();
        }

        /// <summary>
        /// The main routine is always named main, whatever the program name.
        /// </summary>
        public override string GetMainRoutineHeader()
        {
            return $"PROC main()" + GetNewLineSymbol();
        }
        
        public override string GetMainRoutineFooter()
        {
            return $"ENDPROC" + GetNewLineSymbol();
        }

        public override string GetRoutineHeader(string routineName)
        {
            return $"PROC {routineName}()\n";
        }

        public override string GetRoutineFooter(string routineName)
        {
            return $"ENDPROC" + GetNewLineSymbol();
        }

        /// <summary>
        /// Loops and conditionals are both closed by the same END line, so the caller's structure
        /// decides which block it ends.
        /// </summary>
        public override string GetEndWhile()
        {
            return $"END" + GetNewLineSymbol();
        }

        public override string GetEndIf()
        {
            return $"END" + GetNewLineSymbol();
        }

        public override string GetElse()
        {
            return $"ELSE" + GetNewLineSymbol();
        }

        /// <summary>
        /// Windows-style carriage return plus line feed, appended by nearly every translation and
        /// structure method above.
        /// </summary>
        public override string GetNewLineSymbol()
        {
            return "\r\n";
        }
    }
}
