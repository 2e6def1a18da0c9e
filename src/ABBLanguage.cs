/*
 * Turns program statements into lines of a robot language. Each GetTranslation override returns a
 * body text and a second text for declarations, wrapped together in StatementTranslationData.
 * Joint and linear motions follow one path: the first position frame supplies the target name,
 * GetSpeedName and GetZoneName fill a fresh motion target from that frame and round its speed and
 * accuracy onto fixed named levels, GetConfiguration derives four configuration integers, and the
 * external axes are padded to six values. The body gets a move instruction naming the target, and
 * the second text gets a PERS robtarget declaration with pose, quaternion, configuration and
 * external axes. Header, footer and block-closing methods supply the surrounding structure, and
 * every line ends with GetNewLineSymbol.
 */
using PostProcessorAddon.Model;
using System;
using System.Globalization;
using VisualComponents.Create3D;

namespace PostProcessorAddon.RobotLanguages
{
    public class ABBLanguage : RobotLanguageAbstract
    {
        /// <summary>
        /// Nesting is shown with one tab, replacing the base class default of four spaces.
        /// </summary>
        public override int IndentationSpace { get { return 1; } }
        public override char IndentationSign { get { return '\t'; } }


        /// <summary>
        /// Reads the first position's internal joint values, so that frame must carry at least six
        /// of them. Joints 1, 4 and 6 are each turned into a 90-degree quadrant count, and the
        /// frame's own Configuration index is passed through unchanged.
        /// </summary>
        private int[] GetConfiguration(IPositionStatement positionStatement)
        {
            IPositionFrame pF = positionStatement.Positions[0];
            System.Collections.ObjectModel.ReadOnlyCollection<double> values = pF.InternalJointValues;
            int iConfig = pF.Configuration;
            // Truncation goes toward zero, so negative angles short of a multiple of 90 are moved down
            // one. Examples: 135 gives 1, 45 gives 0, -45 gives -1, -90 gives -1.
            int cf1 = (int)(values[0] / (90f));
            if (values[0] % 90 < 0) cf1--;
            int cf4 = (int)(values[3] / (90f));
            if (values[3] % 90 < 0) cf4--;
            int cf6 = (int)(values[5] / (90f));
            if (values[5] % 90 < 0) cf6--;

            // Order matters: the four entries fill the four configuration fields of the robtarget
            // declarations, first to last.
            int[] configurations = new int[] { cf1, cf4, cf6, iConfig };

            return configurations;
        }

        /// <summary>
        /// Same quadrant rule as the overload above, but on joint values the caller supplies; the
        /// path translation passes values solved from each schema position. Example: joints of 200,
        /// -, -, -30, -, 90 give 2, -1 and 1.
        /// </summary>
        private int[] GetConfiguration(IPositionFrame positionFrame, double[] jointValues)
        {
            int iConfig = positionFrame.Configuration;
            int cf1 = (int)(jointValues[0] / (90f));
            if (jointValues[0] % 90 < 0) cf1--;
            int cf4 = (int)(jointValues[3] / (90f));
            if (jointValues[3] % 90 < 0) cf4--;
            int cf6 = (int)(jointValues[5] / (90f));
            if (jointValues[5] % 90 < 0) cf6--;

            int[] configurations = new int[] { cf1, cf4, cf6, iConfig };

            return configurations;
        }
        /// <summary>
        /// Builds the bracketed list of six external axis values in invariant culture. Values past
        /// the sixth are dropped and missing ones are filled with 9E9. Example: axes 100 and 45.5
        /// give [100,45.5,9E9,9E9,9E9,9E9]; with no axes all six slots are 9E9.
        /// </summary>
        private string GetExternalJointValuesAsString(IPositionStatement positionStatement)
        {
            IPositionFrame pF = positionStatement.Positions[0];            
            string sExtAxis = "[";
            for (int i = 0; i < pF.ExternalJointValues.Count; i++)
            {
                // The sixth value closes the bracket and leaves the loop, which is what caps the
                // list at six.
                if (i == 5) { sExtAxis += pF.ExternalJointValues[i].ToString(CultureInfo.InvariantCulture) + "]"; break; }
                sExtAxis += pF.ExternalJointValues[i].ToString(CultureInfo.InvariantCulture) + ",";
            }
            // Runs only when fewer than six values exist; with six or more it starts at or past 6
            // and does nothing, so the bracket closed above stands.
            for (int i = pF.ExternalJointValues.Count; i < 6; i++)
            {
                if (i == 5) { sExtAxis += "9E9]"; break; }
                sExtAxis += "9E9,";
            }
            return sExtAxis;
        }

        /// <summary>
        /// Same six slots as numbers: each slot without an axis value keeps 9E9, and values past
        /// the sixth are ignored.
        /// </summary>
        private double[] GetExternalJointValues(IPositionStatement positionStatement)
        {
            IPositionFrame pF = positionStatement.Positions[0];
            double[] extAxisValues = new double[6] { 9E9, 9E9, 9E9, 9E9, 9E9, 9E9 };
            for (int i = 0; i < pF.ExternalJointValues.Count; i++)
            {
                if (i >= 6) break;
                extAxisValues[i] = pF.ExternalJointValues[i];
            }
            return extAxisValues;
        }

        /// <summary>
        /// Fills a new motion target from the frame so the speed reflects the statement's settings,
        /// then rounds it down onto a named level. Joint and linear moves both read CartesianSpeed;
        /// any other motion type keeps speed 0 and yields v5. Example: 750 is below 800 and at
        /// least 600, so it gives v600.
        /// </summary>
        private string GetSpeedName(IPositionFrame positionFrame)
        {
            IMotionTarget target = positionFrame.Controller.CreateTarget();
            PositionFrameHelper.FillTargetFromPosition(target, positionFrame.Statement, positionFrame);
            double speed = 0.0;
            if (target.MotionType == MotionType.JointMove)
                speed = target.CartesianSpeed;
            else if (target.MotionType == MotionType.LinearMove)
                speed = target.CartesianSpeed;

            // Checks run from highest to lowest, so the first threshold met wins; speeds below 10,
            // negative ones included, land on v5.
            if (speed >= 7000) return "v7000";
            else if (speed >= 6000) return "v6000";
            else if (speed >= 5000) return "vmax";
            else if (speed >= 4000) return "v4000";
            else if (speed >= 3000) return "v3000";
            else if (speed >= 2500) return "v2500";
            else if (speed >= 2000) return "v2000";
            else if (speed >= 1500) return "v1500";
            else if (speed >= 1000) return "v1000";
            else if (speed >= 800) return "v800";
            else if (speed >= 600) return "v600";
            else if (speed >= 500) return "v500";
            else if (speed >= 400) return "v400";
            else if (speed >= 300) return "v300";
            else if (speed >= 200) return "v200";
            else if (speed >= 100) return "v100";
            else if (speed >= 80) return "v80";
            else if (speed >= 60) return "v60";
            else if (speed >= 50) return "v50";
            else if (speed >= 40) return "v40";
            else if (speed >= 30) return "v30";
            else if (speed >= 20) return "v20";
            else if (speed >= 10) return "v10";
            else return "v5";
        }
        /// <summary>
        /// Same ladder as above for a speed already in hand, with no target to fill.
        /// </summary>
        private string GetSpeedName(double speed)
        {
            if (speed >= 7000) return "v7000";
            else if (speed >= 6000) return "v6000";
            else if (speed >= 5000) return "vmax";
            else if (speed >= 4000) return "v4000";
            else if (speed >= 3000) return "v3000";
            else if (speed >= 2500) return "v2500";
            else if (speed >= 2000) return "v2000";
            else if (speed >= 1500) return "v1500";
            else if (speed >= 1000) return "v1000";
            else if (speed >= 800) return "v800";
            else if (speed >= 600) return "v600";
            else if (speed >= 500) return "v500";
            else if (speed >= 400) return "v400";
            else if (speed >= 300) return "v300";
            else if (speed >= 200) return "v200";
            else if (speed >= 100) return "v100";
            else if (speed >= 80) return "v80";
            else if (speed >= 60) return "v60";
            else if (speed >= 50) return "v50";
            else if (speed >= 40) return "v40";
            else if (speed >= 30) return "v30";
            else if (speed >= 20) return "v20";
            else if (speed >= 10) return "v10";
            else return "v5";
        }

        /// <summary>
        /// Fills a motion target as GetSpeedName does and turns its accuracy into a zone name.
        /// Distance and Angle values are taken as they are, a Time value is multiplied by
        /// CartesianSpeed, and any other method leaves 0, which gives fine. Example: 0.1 with Time
        /// at speed 500 gives 50, so z50.
        /// </summary>
        private string GetZoneName(IPositionFrame positionFrame)
        {
            IMotionTarget target = positionFrame.Controller.CreateTarget();
            PositionFrameHelper.FillTargetFromPosition(target, positionFrame.Statement, positionFrame);
            double distance = 0.0;
            if (target.AccuracyMethod == AccuracyMethod.Distance)
                distance = target.AccuracyValue;
            else if (target.AccuracyMethod == AccuracyMethod.Time)
                distance = target.AccuracyValue * target.CartesianSpeed;
            else if (target.AccuracyMethod == AccuracyMethod.Angle)
                distance = target.AccuracyValue;

            // Rounds down onto the listed zones; anything below 1 becomes fine, and 200 or more
            // stays z200.
            if (distance >= 200) return "z200";
            else if (distance >= 150) return "z150";
            else if (distance >= 100) return "z100";
            else if (distance >= 80) return "z80";
            else if (distance >= 60) return "z60";
            else if (distance >= 50) return "z50";
            else if (distance >= 40) return "z40";
            else if (distance >= 30) return "z30";
            else if (distance >= 20) return "z20";
            else if (distance >= 15) return "z15";
            else if (distance >= 10) return "z10";
            else if (distance >= 5) return "z5";
            else if (distance >= 1) return "z1";
            else return "fine";
        }


        public override StatementTranslationData GetTranslation(IBreakStatement statement)
        {
            string str = "Break;" + GetNewLineSymbol();

            // Statements that declare nothing leave the second text empty; only motions, paths and
            // absolute base or tool settings fill it.
            string adds = string.Empty;

            return new StatementTranslationData(statement, str, adds);
        }

        public override StatementTranslationData GetTranslation(ICallStatement statement)
        {
            string str = string.Empty;
            string adds = string.Empty;
            // Without a routine the body gets a line starting with a semicolon that names an
            // unknown subroutine instead of a call.
            if (statement.CallRoutine != null)
            {
                // Spaces in the routine's string form become underscores so the call is one
                // identifier, e.g. Pick Part becomes Pick_Part;.
                string routineName = (statement.CallRoutine).ToString().Replace(" ", "_");
                str = string.Format("{0};", routineName) + GetNewLineSymbol();
                adds = string.Empty;
            }
            else
                str = string.Format(";Call of unknown Subroutine{0}", GetNewLineSymbol());

            return new StatementTranslationData(statement, str, adds);
        }

        public override StatementTranslationData GetTranslation(ICommentStatement statement)
        {
            // The exclamation mark opens the comment line; the comment text is copied as given.
            string str = string.Format("!{0}", statement.Comment) + GetNewLineSymbol();

            string adds = string.Empty;

            return new StatementTranslationData(statement, str, adds);
        }

        public override StatementTranslationData GetTranslation(IDelayStatement statement)
        {
            // Invariant culture keeps a dot as decimal separator whatever the machine locale, e.g.
            // a delay of 0.5 becomes WaitTime 0.5;.
            string str = string.Format(CultureInfo.InvariantCulture, "WaitTime {0};", statement.Delay) + GetNewLineSymbol();

            string adds = string.Empty;

            return new StatementTranslationData(statement, str, adds);
        }

        public override StatementTranslationData GetTranslation(IHaltStatement statement)
        {
            string str = "Stop;" + GetNewLineSymbol();

            string adds = string.Empty;

            return new StatementTranslationData(statement, str, adds);
        }

        public override StatementTranslationData GetTranslation(IIfStatement statement)
        {
            // Only the opening line is written; ELSE and ENDIF come from GetElse and GetEndIf. The
            // condition is copied in its string form.
            string str = string.Format("IF {0} THEN", statement.Condition) + GetNewLineSymbol();

            string adds = string.Empty;

            return new StatementTranslationData(statement, str, adds);
        }

        public override StatementTranslationData GetTranslation(IJointMotionStatement statement)
        {
            // Only the first position frame is used; its name is both the MoveJ target and the
            // declared robtarget, so the two always match.
            IPositionFrame positionFrame = statement.Positions[0];
            string strPositionName = positionFrame.Name;
            // wobj0 and tool0 are kept when the statement has no base or no tool.
            string wObject = "wobj0";
            string tool = "tool0";
            if (statement.Tool != null)
                tool = statement.Tool.Name;
            if (statement.Base != null)
                wObject = statement.Base.Name;
            string strSpeed = GetSpeedName(positionFrame);
            string strZone = GetZoneName(positionFrame);

            Matrix pos = positionFrame.Position;
            Vector3 quat = positionFrame.Position.GetQuaternion();
            int[] config = GetConfiguration(statement);
            string sExtAxis = GetExternalJointValuesAsString(statement);
            // The doubled backslash in the C# literal writes a single backslash before WObj:=.
            string str = string.Format("MoveJ {0},{1},{2},{3}\\WObj:={4};", strPositionName, strSpeed, strZone, tool, wObject) + GetNewLineSymbol();
            // Invariant culture keeps decimal dots in the pose; the quaternion goes out as X, Y,
            // Z, W, followed by the four configuration integers and the external axis list.
            string adds = string.Format(CultureInfo.InvariantCulture, "PERS robtarget {0}:=[[{1},{2},{3}],[{4},{5},{6},{7}],[{8},{9},{10},{11}],{12}];", strPositionName, pos.Px, pos.Py, pos.Pz, quat.X, quat.Y, quat.Z, quat.W, config[0], config[1], config[2], config[3], sExtAxis) + GetNewLineSymbol();

            return new StatementTranslationData(statement, str, adds);
        }

        /// <summary>
        /// Same as the joint motion translation except that the instruction is MoveL.
        /// </summary>
        public override StatementTranslationData GetTranslation(ILinearMotionStatement statement)
        {
            IPositionFrame positionFrame = statement.Positions[0];
            string strPositionName = positionFrame.Name;
            string wObject = "wobj0";
            string tool = "tool0";
            if (statement.Tool != null)
                tool = statement.Tool.Name;
            if (statement.Base != null)
                wObject = statement.Base.Name;
            string strSpeed = GetSpeedName(positionFrame);
            string strZone = GetZoneName(positionFrame);

            Matrix pos = positionFrame.Position;
            Vector3 quat = positionFrame.Position.GetQuaternion();
            int[] config = GetConfiguration(statement);
            string sExtAxis = GetExternalJointValuesAsString(statement);
            string str = string.Format("MoveL {0},{1},{2},{3}\\WObj:={4};", strPositionName, strSpeed, strZone, tool, wObject) + GetNewLineSymbol();
            string adds = string.Format(CultureInfo.InvariantCulture, "PERS robtarget {0}:=[[{1},{2},{3}],[{4},{5},{6},{7}],[{8},{9},{10},{11}],{12}];", strPositionName, pos.Px, pos.Py, pos.Pz, quat.X, quat.Y, quat.Z, quat.W, config[0], config[1], config[2], config[3], sExtAxis) + GetNewLineSymbol();

            return new StatementTranslationData(statement, str, adds);
        }

        public override StatementTranslationData GetTranslation(IPathStatement statement)
        {
            string str = string.Empty;
            string adds = string.Empty;

            // Counts schema positions in step with the loop, so each index matches the child being
            // read.
            int iSchema = 0;
            foreach (IPositionFrame child in statement.SchemaPositions)
            {
                // A fresh target is given the child's transformation and joint values are solved
                // from it; GetConfiguration uses these instead of stored joint values.
                IMotionTarget target = child.Controller.CreateTarget();
                statement.GetSchemaValue(iSchema, "Position");
                target.TargetMatrix = child.TransformationInReference;
                double[] values = target.GetAllJointValues();
                statement.GetSchemaValue(iSchema, "MaxSpeed");
                iSchema += 1;

                // Names join statement and position names, e.g. Path1 and P3 give Path1P3, so one
                // position name under two paths yields two names.
                string strPositionName = statement.Name + child.Name;
                string wObject = "wobj0";
                string tool = "tool0";
                if (statement.Tool != null)
                    tool = statement.Tool.Name;
                if (statement.Base != null)
                    wObject = statement.Base.Name;
                string strSpeed = GetSpeedName(child);
                string strZone = GetZoneName(child);

                Matrix pos = child.Position;
                Vector3 quat = child.Position.GetQuaternion();
                int[] config = GetConfiguration(child, values);
                // External axes come from the statement's first position for every point, not from
                // the child.
                string sExtAxis = GetExternalJointValuesAsString(statement);

                // Body and declarations grow with +=, so one statement yields one MoveL per schema
                // position; with no positions both stay empty.
                str += string.Format("MoveL {0},{1},{2},{3}\\WObj:={4};", strPositionName, strSpeed, strZone, tool, wObject) + GetNewLineSymbol();
                adds += string.Format(CultureInfo.InvariantCulture, "PERS robtarget {0}:=[[{1},{2},{3}],[{4},{5},{6},{7}],[{8},{9},{10},{11}],{12}];", strPositionName, pos.Px, pos.Py, pos.Pz, quat.X, quat.Y, quat.Z, quat.W, config[0], config[1], config[2], config[3], sExtAxis) + GetNewLineSymbol();
            }

            return new StatementTranslationData(statement, str, adds);
        }

        public override StatementTranslationData GetTranslation(IPrintStatement statement)
        {
            // The message is placed inside double quotes as given.
            string str = string.Format("TPWrite \"{0}\";", statement.Message) + GetNewLineSymbol();

            string adds = string.Empty;

            return new StatementTranslationData(statement, str, adds);
        }

        public override StatementTranslationData GetTranslation(IReturnStatement statement)
        {
            string str = "RETURN;" + GetNewLineSymbol();

            string adds = string.Empty;

            return new StatementTranslationData(statement, str, adds);
        }

        /// <summary>
        /// Writes an assignment to the work object in the body and a PERS wobjdata declaration with
        /// the same values. The pose goes into the user frame, and the object frame stays at
        /// identity.
        /// A relative pose is instead multiplied onto the current user frame, with no declaration.
        /// </summary>
        public override StatementTranslationData GetTranslation(ISetBaseStatement statement)
        {
            string wobj = "wobj0";
            if (statement.Base != null)
                wobj = statement.Base.Name;
            Matrix pos = statement.Position;
            Vector3 quat = pos.GetQuaternion();
            // After the name come the flags FALSE and TRUE, an empty string, the user frame pose,
            // then an identity object frame.
            string str = string.Format(CultureInfo.InvariantCulture, "{0}:=[FALSE,TRUE,\"\",[[{1},{2},{3}],[{4},{5},{6},{7}]],[[0,0,0],[1,0,0,0]]];", wobj, pos.Px, pos.Py, pos.Pz, quat.X, quat.Y, quat.Z, quat.W) + GetNewLineSymbol();
            string adds = string.Format(CultureInfo.InvariantCulture, "PERS wobjdata {0}:=[FALSE,TRUE,\"\",[[{1},{2},{3}],[{4},{5},{6},{7}]],[[0,0,0],[1,0,0,0]]];", wobj, pos.Px, pos.Py, pos.Pz, quat.X, quat.Y, quat.Z, quat.W) + GetNewLineSymbol();
            // The relative branch replaces both strings after they are built, so the absolute
            // texts above are discarded.
            if (statement.IsRelative)
            {
                str = string.Format(CultureInfo.InvariantCulture, "{0}.uframe:=PoseMult({0}.uframe,[[{1},{2},{3}],[{4},{5},{6},{7}]]);", wobj, pos.Px, pos.Py, pos.Pz, quat.X, quat.Y, quat.Z, quat.W) + GetNewLineSymbol();
                adds = string.Empty;
            }


            return new StatementTranslationData(statement, str, adds);
        }

        /// <summary>
        /// Writes a tooldata assignment and a matching PERS declaration. The pose becomes the tool
        /// frame with robhold TRUE. The load data is always the fixed
        /// [5,[0,0,0.001],[1,0,0,0],0,0,0].
        /// A relative pose is instead multiplied onto the current tool frame, with no declaration.
        /// </summary>
        public override StatementTranslationData GetTranslation(ISetToolStatement statement)
        {
            string tool = "tool0";
            if (statement.Tool != null)
                tool = statement.Tool.Name;
            Matrix pos = statement.Position;
            Vector3 quat = pos.GetQuaternion();
            string str = string.Format(CultureInfo.InvariantCulture, "{0}:=[TRUE,[[{1},{2},{3}],[{4},{5},{6},{7}]],[5,[0,0,0.001],[1,0,0,0],0,0,0]];", tool, pos.Px, pos.Py, pos.Pz, quat.X, quat.Y, quat.Z, quat.W) + GetNewLineSymbol();
            string adds = string.Format(CultureInfo.InvariantCulture, "PERS tooldata {0}:=[TRUE,[[{1},{2},{3}],[{4},{5},{6},{7}]],[5,[0,0,0.001],[1,0,0,0],0,0,0]];", tool, pos.Px, pos.Py, pos.Pz, quat.X, quat.Y, quat.Z, quat.W) + GetNewLineSymbol();
            // As with the base, the relative branch overwrites both strings built just above.
            if (statement.IsRelative)
            {
                str = string.Format(CultureInfo.InvariantCulture, "{0}.tframe:=PoseMult({0}.tframe,[[{1},{2},{3}],[{4},{5},{6},{7}]]);", tool, pos.Px, pos.Py, pos.Pz, quat.X, quat.Y, quat.Z, quat.W) + GetNewLineSymbol();
                adds = string.Empty;
            }


            return new StatementTranslationData(statement, str, adds);
        }

        public override StatementTranslationData GetTranslation(ISetDigitalOutputStatement statement)
        {
            // Convert.ToInt32 writes the boolean as 1 or 0 after the port number prefixed with do;
            // port 3 set true gives SetDO do3,1;.
            string str = string.Format("SetDO do{0},{1};", statement.OutputPort, Convert.ToInt32(statement.OutputValue)) + GetNewLineSymbol();

            string adds = string.Empty;

            return new StatementTranslationData(statement, str, adds);
        }

        public override StatementTranslationData GetTranslation(ISetPropertyStatement statement)
        {
            // Property name and value expression are copied as given with := between them.
            string str = string.Format("{0} := {1};", statement.TargetPropertyName, statement.TargetValueExpression) + GetNewLineSymbol();

            string adds = string.Empty;

            return new StatementTranslationData(statement, str, adds);
        }

        public override StatementTranslationData GetTranslation(IWaitDigitalInputStatement statement)
        {
            // Port number is prefixed with di and the awaited value written as 1 or 0, e.g. port 2
            // waiting for false gives WaitDI di2,0;.
            string str = string.Format("WaitDI di{0},{1};", statement.InputPort, Convert.ToInt32(statement.InputValue)) + GetNewLineSymbol();

            string adds = string.Empty;

            return new StatementTranslationData(statement, str, adds);
        }

        public override StatementTranslationData GetTranslation(IWhileStatement statement)
        {
            // Opening line only; GetEndWhile supplies the closing ENDWHILE.
            string str = string.Format("WHILE {0} DO", statement.Condition) + GetNewLineSymbol();

            string adds = string.Empty;

            return new StatementTranslationData(statement, str, adds);
        }

        public override string GetProgramHeader(string programName)
        {
            // Two header lines between %%% markers, a blank line, then MODULE with the program
            // name.
            return "%%%" + GetNewLineSymbol() +
                "   VERSION: 1" + GetNewLineSymbol() +
                "   LANGUAGE: ENGLISH" + GetNewLineSymbol() +
                "%%%" +
                GetNewLineSymbol() + GetNewLineSymbol() +
                string.Format("MODULE {0}", programName) +
                GetNewLineSymbol();

        }
        /// <summary>
        /// Closes the module and leaves a blank line after it.
        /// </summary>
        public override string GetProgramFooter(string programName)
        {
            return "ENDMODULE" +
                GetNewLineSymbol() +
                GetNewLineSymbol();
        }

        /// <summary>
        /// The main routine always gets the fixed name main with no parameters.
        /// </summary>
        public override string GetMainRoutineHeader()
        {
            return "PROC main()" + GetNewLineSymbol();
        }

        public override string GetMainRoutineFooter()
        {
            return "ENDPROC" +
                GetNewLineSymbol();
        }
        /// <summary>
        /// Opens PROC with the given name and an empty parameter list.
        /// </summary>
        public override string GetRoutineHeader(string routineName)
        {
            return string.Format("PROC {0}()", routineName) + GetNewLineSymbol();
        }
        public override string GetRoutineFooter(string routineName)
        {
            return "ENDPROC" +
                GetNewLineSymbol();
        }
        /// <summary>
        /// The text holds no braces, so string.Format returns it unchanged.
        /// </summary>
        public override string GetEndWhile()
        {
            return string.Format("ENDWHILE" + GetNewLineSymbol());
        }
        public override string GetEndIf()
        {
            return string.Format("ENDIF" + GetNewLineSymbol());
        }
        public override string GetElse()
        {
            return "ELSE" + GetNewLineSymbol();
        }
        /// <summary>
        /// Every generated line ends with this; changing it changes the line endings of all output
        /// from this class.
        /// </summary>
        public override string GetNewLineSymbol()
        {
            return "\r\n";
        }
    }
}
